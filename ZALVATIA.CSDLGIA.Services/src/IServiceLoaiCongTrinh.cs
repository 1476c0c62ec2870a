/*
 * Extends the generic service over C_LOAI_CONG_TRINH keyed by Int32, adding CheckDublicate on a
 * string ma.
 */
using System;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.Utils.Service.Base;

namespace ZALVATIA.CSDLGIA.Services
{
    public interface IServiceLoaiCongTrinh : IGenericService<C_LOAI_CONG_TRINH, Int32>
    {
        bool CheckDublicate(string ma);
    }
}
