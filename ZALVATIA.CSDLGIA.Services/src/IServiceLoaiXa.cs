/*
 * Extends the generic service over C_LOAI_DOTHI, the same entity that IServiceLoaiDoThi uses,
 * adding CheckDublicate.
 */
using System;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.Utils.Service.Base;

namespace ZALVATIA.CSDLGIA.Services
{
    public interface IServiceLoaiXa : IGenericService<C_LOAI_DOTHI, Int32>
    {
        bool CheckDublicate(string ma);
    }
}
