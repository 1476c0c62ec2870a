/*
 * Extends the generic service over C_PHAN_LOAI_DAT keyed by Int32. CreateorUpdateCH_COT returns a
 * Guid and takes isCreate as an int.
 */
using System;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.Utils.Service.Base;

namespace ZALVATIA.CSDLGIA.Services
{
    public interface IServiceLoaiDat : IGenericService<C_PHAN_LOAI_DAT, Int32>
    {
        bool CheckDublicate(string ma);
        Guid CreateorUpdateCH_COT(LoaiDatDTO loaiDatDTO, int userId, int isCreate);
    }
}
