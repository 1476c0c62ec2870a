/*
 * Builds queryable price-table cell data for one service type and serves it either as a filtered,
 * paged lookup or as one decision's full cell list. Both readers start from GetAllBangGiaQD, which
 * joins each cell to its column's value type and position and to its decision's number, validity,
 * status and area codes. The lookup only composes a query that runs when the caller enumerates it,
 * while the per-decision reader runs it at once.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.Utils.Common;
using ZALVATIA.Utils.Service.Base;
using ZALVATIA.Utils.Service.Implementation;
using System.Collections.Generic;
using System.Linq;

namespace ZALVATIA.CSDLGIA.Services
{
    public partial class CauHinhBangGiaQuyetDinhService : GenericService<CH_BANG_GIA, int>, ICauHinhBangGiaQuyetDinhService
    {

        /// <summary>
        /// Predicates are applied before ordering and paging, so paging counts only matching cells.
        /// </summary>
        public IQueryable<DuLieuBangGiaDTO> traCuuBangGiaDuLieuDatUBNN(PagingParams<D_DULIEU_BANGGIA_CAUHINH, DuLieuBangGiaDTO> pagingParams, string loaiDichVu)
        {
            IQueryable<DuLieuBangGiaDTO> query = GetAllBangGiaQD(loaiDichVu);

            if (pagingParams.Predicates != null && pagingParams.Predicates.Any())
            {
                query = query.WhereMany(pagingParams.Predicates);
            }

            // When a sort is requested, the fixed order of column type then position is used, not
            // the supplied expression; ordering is also forced whenever rows are skipped so that
            // Skip works over a stable order.
            if (pagingParams.SortExpression != null || pagingParams.StartingIndex > 0)
            {
                query = query.OrderBy(x => x.KIEU_GIA_TRI).ThenBy(x => x.VI_TRI);
                if (pagingParams.StartingIndex > 0)
                {
                    // For example, StartingIndex 20 with PageSize 10 yields the 21st to 30th
                    // matching cells.
                    query = query.Skip(pagingParams.StartingIndex);
                }
            }

            // A PageSize of zero or less leaves the result unbounded.
            if (pagingParams.PageSize > 0)
            {
                query = query.Take(pagingParams.PageSize);
            }

            return query;
        }

        /// <summary>
        /// Every stored cell of this service type, flattened with its decision and its column.
        /// </summary>
        public IQueryable<DuLieuBangGiaDTO> GetAllBangGiaQD(string loaiDichVu)
        {
            // LA_COT_GIA_TRI is 0 for cells whose column type is "label" and 1 for any other
            // column type.
            return _repository.Filter<D_DULIEU_BANGGIA_CAUHINH>(x => x.LOAI_DICH_VU == loaiDichVu).Select(x => new DuLieuBangGiaDTO
            {
                Id = x.ID,
                TEN_DV_KV_HC = x.TEN_KV_DV_HC,
                GIA_TRI = x.GIA_TRI,
                LOAI_DICH_VU = x.LOAI_DICH_VU,
                LOAI_DAT_ID = x.LOAI_DAT_ID,
                NGAY_TAO = x.NGAY_TAO,
                NGUOI_TAO = x.NGUOI_TAO,
                BANGGIA_QUYETDINH_ID = x.BANGGIA_QUYETDINH_ID,
                BANG_GIA_DAT_ID = x.CH_BANG_GIA_ID,
                KIEU_GIA_TRI = x.CH_COT.KIEU_GIA_TRI,
                VI_TRI = x.CH_COT.VI_TRI,
                LA_COT_GIA_TRI = x.CH_COT.KIEU_GIA_TRI == "label" ? 0 : 1,
                SO_QUYET_DINH = x.D_BANGGIA_QUYETDINH.SO_QUYET_DINH,
                HIEU_LUC_TU = x.D_BANGGIA_QUYETDINH.HIEU_LUC_TU,
                HIEU_LUC_DEN = x.D_BANGGIA_QUYETDINH.HIEU_LUC_DEN,
                DON_VI_ID = x.D_BANGGIA_QUYETDINH.DON_VI_ID,
                TRANG_THAI = x.D_BANGGIA_QUYETDINH.TRANG_THAI,
                TrangThaiCongKhai = x.D_BANGGIA_QUYETDINH.TRANG_THAI_CONG_KHAI,
                MA_TINH = x.D_BANGGIA_QUYETDINH.C_DIA_BAN.MA_TINH,
                MA_HUYEN = x.D_BANGGIA_QUYETDINH.C_DIA_BAN.MA_HUYEN,
                MA_XA = x.D_BANGGIA_QUYETDINH.C_DIA_BAN.MA_XA
            });
        }

        /// <summary>
        /// The cells of one decision, in the same order traCuuBangGiaDuLieuDatUBNN sorts by.
        /// </summary>
        public List<DuLieuBangGiaDTO> getNhomBangGiaDuLieuUBNN(int QuyetDinhId, string loaiDichVu)
        {
            // Unlike the lookup, this always sorts and runs the query, returning an empty list
            // when the decision has no cells.
            return GetAllBangGiaQD(loaiDichVu).Where(x => x.BANGGIA_QUYETDINH_ID == QuyetDinhId).OrderBy(x => x.KIEU_GIA_TRI).ThenBy(x => x.VI_TRI).ToList();
        }
    }


}
