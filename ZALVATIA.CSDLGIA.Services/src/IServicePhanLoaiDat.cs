/*
 * Extends the generic service over C_PHAN_LOAI_DAT_KG keyed by Int32. GetAllCauHinhLoaiDat takes a
 * list of PhanLoaiDatDTO and returns an IList of that DTO type.
 */
using System;
using System.Collections.Generic;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.Utils.Service.Base;

namespace ZALVATIA.CSDLGIA.Services
{
    public interface IServicePhanLoaiDat : IGenericService<C_PHAN_LOAI_DAT_KG, Int32>
    {
        IList<PhanLoaiDatDTO> GetAllCauHinhLoaiDat(List<PhanLoaiDatDTO> list);
    }
}
