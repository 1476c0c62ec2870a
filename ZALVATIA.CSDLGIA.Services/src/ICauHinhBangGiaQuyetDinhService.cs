/*
 * Extends the generic CH_BANG_GIA service with list, edit-form, search, create, update and delete
 * operations, mostly keyed by LoaiDichVu and MaDiaBan or by a QuyetDinhId.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.Utils.Service.Base;
using ZALVATIA.Utils.Service.Implementation;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic;

namespace ZALVATIA.CSDLGIA.Services
{
    public interface ICauHinhBangGiaQuyetDinhService : IGenericService<CH_BANG_GIA, int>
    {
        List<BangGiaDuLieuDTO> getBangGiaDuLieu(string LoaiDichVu, string MaDiaBan);
        List<NhomDatBangGiaDTO> getNhomDatBangGiaDuLieu(string LoaiDichVu, string MaDiaBan);
        BangGiaQuyetDinhFormDTO<BangGiaDuLieuDTO> getBangGiaDuLieuEdit(int QuyetDinhId);
        /// <summary>
        /// Unlike getBangGiaDuLieuEdit, this form load also takes a page string.
        /// </summary>
        BangGiaQuyetDinhFormDTO<NhomDatBangGiaDTO> getNhomBangGiaDuLieuEdit(int QuyetDinhId, string page);
        List<DuLieuBangGiaDTO> getNhomBangGiaDuLieuUBNN(int QuyetDinhId, string loaiDichVu);
        /// <summary>
        /// Unlike the other lookups, this one takes the caller's UserId, so its results can depend
        /// on who asks.
        /// </summary>
        List<BangGiaDuLieuDTO> traCuuBangGiaDuLieu(BangGiaDuLieuSearchDTO advanceSearch, int UserId);
        /// <summary>
        /// Returns IQueryable, so callers can add further query operators before it is enumerated.
        /// </summary>
        IQueryable<DuLieuBangGiaDTO> traCuuBangGiaDuLieuDatUBNN(PagingParams<D_DULIEU_BANGGIA_CAUHINH, DuLieuBangGiaDTO> pagingParams, string loaiDichVu);
        IQueryable<DuLieuBangGiaDTO> GetAllBangGiaQD(string loaiDichVu);
        int CreateDuLieuBangGia(BangGiaQuyetDinhFormDTO<BangGiaDuLieuDTO> model, int UserId);
        int UpdateDuLieuBangGia(int QuyetDinhId, BangGiaQuyetDinhFormDTO<BangGiaDuLieuDTO> model, int UserId);
        void DeleteByQuyetDinhId(int id, int userId);
    }
}
