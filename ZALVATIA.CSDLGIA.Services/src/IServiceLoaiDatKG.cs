using System;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.Utils.Service.Base;

namespace ZALVATIA.CSDLGIA.Services
{
    /// <summary>
    /// Service for C_PHAN_LOAI_DAT rows, adding a duplicate-code check.
    /// </summary>
    public interface IServiceLoaiDatKG : IGenericService<C_PHAN_LOAI_DAT, Int32>
    {
        bool CheckDublicate(string ma);
    }
}
