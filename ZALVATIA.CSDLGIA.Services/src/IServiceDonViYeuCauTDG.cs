/*
 * Extends the generic service over TDG_C_DONVI_YEUCAU keyed by Int32, adding CheckDublicate on a
 * string ma.
 */
using System;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.Utils.Service.Base;

namespace ZALVATIA.CSDLGIA.Services
{
    public interface IServiceDonViYeuCauTDG : IGenericService<TDG_C_DONVI_YEUCAU, Int32>
    {
        bool CheckDublicate(string ma);
    }
}
