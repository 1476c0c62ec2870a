using System;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.Utils.Service.Base;

namespace ZALVATIA.CSDLGIA.Services
{
    /// <summary>
    /// Service for C_PHAN_LOAI_DAT_KG rows, adding a duplicate-code check.
    /// </summary>
    public interface IServiceLoaiDatKG : IGenericService<C_PHAN_LOAI_DAT_KG, Int32>
    {
        bool CheckDublicate(string ma);
    }
}
