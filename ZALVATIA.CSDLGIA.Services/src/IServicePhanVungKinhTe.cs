/*
 * Declares the service contract for C_PHANVUNG_KINHTE keyed by Int32. It has three lookups that
 * return IList of LoaiDoThiDTO and take a nullable int id, along with CheckDublicate on a string
 * ma.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.Utils.Service.Base;
using System;
using System.Collections.Generic;

namespace ZALVATIA.CSDLGIA.Services
{
    public interface IServicePhanVungKinhTe : IGenericService<C_PHANVUNG_KINHTE, Int32>
    {
        IList<LoaiDoThiDTO> GetAllLoaiDoThiByPhanVungId(int? id);
        /// <summary>
        /// This lookup also takes idLoaiDat and idBangGia as non-nullable ints, and only idPVKT is
        /// nullable.
        /// </summary>
        IList<LoaiDoThiDTO> GetAllValueLoaiDoThiByPhanVungId(int? idPVKT, int idLoaiDat, int idBangGia);
        IList<LoaiDoThiDTO> GetAllLoaiXaByPhanVungId(int? id);
        bool CheckDublicate(string ma);
    }
}
