/*
 * Extends the generic service over C_LOAI_DUONG keyed by Int32 with CheckDublicate on a string ma.
 */
using System;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.Utils.Service.Base;

namespace ZALVATIA.CSDLGIA.Services
{
    public interface IServiceLoaiDuong : IGenericService<C_LOAI_DUONG, Int32>
    {
        bool CheckDublicate(string ma);
    }
}
