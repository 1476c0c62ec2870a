/*
 * Extends the generic service over C_TRANGTHAI_RUNG keyed by Int32 with CheckDublicate on a string
 * ma.
 */
using System;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.Utils.Service.Base;

namespace ZALVATIA.CSDLGIA.Services
{
    public interface IServiceTrangThaiRung : IGenericService<C_TRANGTHAI_RUNG, Int32>
    {
        bool CheckDublicate(string ma);
    }
}
