/*
 * Exposes Web API endpoints that page, list, count, read and update bid-result records tied to
 * price-decision tables. Paged and list endpoints build extra filter expressions, pass them to the
 * injected services with the caller's paging parameters, and then fill display fields item by item
 * through the unit of work or repository lookups. The two detail reads load the decision's price
 * rows from one of two tables, chosen by LOAI_TAI_SAN_ID, and compute a non-negative difference
 * per row by multiplying negative differences by -1. One unit of work is built from the injected
 * repository in the constructor, and every action shares it.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Context.Commons;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.CSDLGIA.Services.Base;
using ZALVATIA.CSDLGIA.Services.WebAPI.Base;
using ZALVATIA.CSDLGIA.Services.WebAPI.Models;
using ZALVATIA.Utils.Common;
using ZALVATIA.Utils.Repository;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Web.Http;
using ZALVATIA.CSDLGIA.Services.WebAPI.Authorization;
using ZALVATIA.CSDLGIA.Services.BangGiaQuyetDinh;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Controllers
{
    /// <summary>
    /// Controller-wide authorization attribute; the four actions marked AllowAnonymous below carry
    /// their own override.
    /// </summary>
    [CustomAuthorize]
    public class KetQuaDauThauController : BaseController
    {
        private readonly IThamDinhGiaService _thamDinhGiaService;
        /// <summary>
        /// Built in the constructor from the same repository instance held in _repository, so unit
        /// lookups and direct queries share that repository.
        /// </summary>
        private UnitOfWork _unitOfWork;
        private readonly IBangGiaQuyetDinhService _bangGiaQuyetDinhService;
        private readonly IRepository _repository;
        public KetQuaDauThauController(IThamDinhGiaService thamDinhGiaService, IBangGiaQuyetDinhService bangGiaQuyetDinhService, IRepository<int> repository)
        {
            _thamDinhGiaService = thamDinhGiaService;
            _bangGiaQuyetDinhService = bangGiaQuyetDinhService;
            _unitOfWork = new UnitOfWork(repository);
            _repository = repository;
        }

        [HttpPost]
        public async Task<PagingResult<BangGiaQuyetDinhDTO>> GetPageBangGiaQuyetDinhThamDinh(PagingParams<BangGiaQuyetDinhAdvanceSearch, D_BANGGIA_QUYETDINH, BangGiaQuyetDinhDTO> pagingParams)
        {
            try
            {
                var result = new PagingResult<BangGiaQuyetDinhDTO>();
                // A non-zero DonViId selects the unit branch. Otherwise the caller is filtered by
                // its DoanhNghiepId instead.
                if (CurrentUser.DonViId != 0)
                {
                    var donViId = CurrentUser.DonViId;
                    // Find is dereferenced directly, so the current user's unit must exist in the
                    // unit table.
                    string maPhanCap = _unitOfWork.dmDonViService.Find<ZALVATIA.CSDLGIA.Data.Dto.HeThong.DonViDTO>(x => x.Id == donViId).MaPhanCap;
                    // Collects the ids of every unit whose MaPhanCap begins with the user's own
                    // code, including the user's unit. For example, code "01" matches "01" and
                    // "0105" but not "02".
                    var dsDonVi = _unitOfWork.dmDonViService.Filter<ZALVATIA.CSDLGIA.Data.Dto.HeThong.DonViDTO>(x => x.MaPhanCap.StartsWith(maPhanCap)).Select(x => x.Id).ToList();
                    // The extra expression is combined with the caller's search, keeping rows from
                    // the collected units whose TRANG_THAI_TDG equals 1. The cast means a null
                    // DON_VI_ID cannot be matched here.
                    result = await _bangGiaQuyetDinhService.GetPagedAsync(pagingParams.ToDtoPagingParams(new Expression<Func<BangGiaQuyetDinhDTO, bool>>[]
                    {
                        x=>dsDonVi.Contains((int)x.DON_VI_ID) && x.TRANG_THAI_TDG == 1
                    }));
                }
                else
                {
                    result = await _bangGiaQuyetDinhService.GetPagedAsync(pagingParams.ToDtoPagingParams(new Expression<Func<BangGiaQuyetDinhDTO, bool>>[]
                    {
                        x=>x.DOANH_NGHIEP_ID== CurrentUser.DoanhNghiepId && x.TRANG_THAI_TDG == 1
                    }));
                }
                return result;

            }
            catch(Exception ex)
            {
                throw ex;
            }
        }

        [AllowAnonymous]
        [HttpPost]
        public async Task<PagingResult<KetQuaDauThauDTO>> GetPageKetQuaDauThau(PagingParams<KetQuaDauThauAdvanceSearch, D_BANGGIA_QUYETDINH_TTMS, KetQuaDauThauDTO> pagingParams)
        {
            try
            {
                var result = new PagingResult<KetQuaDauThauDTO>();
                // Only rows whose TRANG_THAI equals DaCapNhat are paged. The enrichment below then
                // runs on the returned page only.
                result = await _bangGiaQuyetDinhService.GetPagedAsync<D_BANGGIA_QUYETDINH_TTMS, KetQuaDauThauDTO>(pagingParams.ToDtoPagingParams(new Expression<Func<KetQuaDauThauDTO, bool>>[]
                {
                   x=>  x.TRANG_THAI == (int)TrangThaiKetQuaDauThau.DaCapNhat
                }));
                // Runs one unit-name lookup per item on the page, then maps HINH_THUC_LCNT codes 1
                // through 7 to fixed display names. Any other code leaves TEN_HINH_THUC_LCNT as
                // mapped.
                result.Items.ForEach(x =>
                {
                    x.TEN_DON_VI_MT = _unitOfWork.dmDonViService.getTenDonVi(x.DON_VI_TTMS_ID);
                    if (x.HINH_THUC_LCNT == 1)
                    {
                        x.TEN_HINH_THUC_LCNT = "Đấu thầu rộng rãi";
                    }

                    if (x.HINH_THUC_LCNT == 2)
                    {
                        x.TEN_HINH_THUC_LCNT = "Đấu thầu hạn chế";
                    }
                    if (x.HINH_THUC_LCNT == 3)
                    {
                        x.TEN_HINH_THUC_LCNT = "Chỉ định thầu";
                    }
                    if (x.HINH_THUC_LCNT == 4)
                    {
                        x.TEN_HINH_THUC_LCNT = "Chào hàng cạnh tranh";
                    }
                    if (x.HINH_THUC_LCNT == 5)
                    {
                        x.TEN_HINH_THUC_LCNT = "Mua sắm trực tiếp";
                    }
                    if (x.HINH_THUC_LCNT == 6)
                    {
                        x.TEN_HINH_THUC_LCNT = "Tự thực hiện";
                    }
                    if (x.HINH_THUC_LCNT == 7)
                    {
                        x.TEN_HINH_THUC_LCNT = "Lựa chọn nhà thầu, nhà đầu tư trong trường hợp đặc biệt";
                    }
                });
                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        [AllowAnonymous]
        [HttpPost]
        public List<KetQuaDauThauDTO> GetAllKetQuaTSDauThau(PagingParams<KetQuaDauThauAdvanceSearch, D_BANGGIA_QUYETDINH_TTMS, KetQuaDauThauDTO> pagingParams)
        {
            try
            {
                // Uses the same DaCapNhat condition as the paged endpoint, but returns every match
                // without a page limit.
                var result = _thamDinhGiaService.GetAllKetQuaTSDauThau(pagingParams.ToDtoPagingParams(new Expression<Func<KetQuaDauThauDTO, bool>>[]
                {
                     x=>  x.TRANG_THAI == (int)TrangThaiKetQuaDauThau.DaCapNhat
                })).ToList();
                result.ForEach(x =>
                {
                    x.TEN_DON_VI_MT = _unitOfWork.dmDonViService.getTenDonVi(x.DON_VI_TTMS_ID);
                    // The null-conditional leaves TEN_LINH_VUC null when no field row has that
                    // code.
                    x.TEN_LINH_VUC = Repository.Find<C_LINHVUC_CHUYENNGANH>(c=>c.MA_LINH_VUC==x.MA_LINHVUC_CHUYENNGANH)?.TEN_LINH_VUC;
                });
                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        [AllowAnonymous]
        [HttpPost]
        public int GetTotalKetQuaTSDauThau(Predicate<KetQuaDauThauAdvanceSearch, KetQuaDauThauDTO> predicate)
        {
            // The lambda expressions built from the search predicate are applied together through
            // WhereMany. No TRANG_THAI condition is added, so the count covers every row those
            // expressions match.
            var lst = predicate.GetLambdaExpressions().ToList();
            return _thamDinhGiaService.GetAll().WhereMany(lst.ToArray()).Count();
        }

        [HttpPut]
        public void Update(int id, BangGiaQuyetDinhTDGFormDTO<ThamDinhGiaDTO> model)
        {
            // The editing user's id is passed to the service along with the route id and the form
            // model.
            var createdBy = CurrentUser.UserId;
            _thamDinhGiaService.UpdateKetQuaDauThau(id, model, createdBy);
        }

        [HttpGet]
        public BangGiaQuyetDinhTDGFormDTO<ThamDinhGiaDTO> GetKetQuaDauThauByQDId(int id)
        {
            // Multiplier applied to non-positive differences so the stored difference is
            // non-negative. For example, TT 100 and TD 130 give -30, and -30 × -1 = 30.
            int soTienChenhLech = -1;
            // The decision form is looked up by BANGGIA_QUYETDINH_ID and then dereferenced without
            // a null check.
            var result = _bangGiaQuyetDinhService.Find<BangGiaQuyetDinhTDGFormDTO<ThamDinhGiaDTO>>(x=> x.BANGGIA_QUYETDINH_ID==id);
            result.TEN_LINHVUC_CHUYENNGANH = Repository.Find<C_LINHVUC_CHUYENNGANH>(x => x.MA_LINH_VUC == result.MA_LINHVUC_CHUYENNGANH)?.TEN_LINH_VUC;
            // The bid-result row is optional. When it is missing, its display fields stay unset
            // and TRANG_THAI is set to 3.
            var ketQua = Repository.Find<D_BANGGIA_QUYETDINH_TTMS>(x => x.BANGGIA_QUYETDINH_ID== id);
            if (ketQua != null)
            {
                result.TEN_NHA_THAU = ketQua.TEN_NHA_THAU;
                result.TEN_DU_AN = ketQua.TEN_DU_AN;
                result.NGAY_DAU_THAU = ketQua.NGAY_DAU_THAU;
                result.NGAY_DUYET_KQ = ketQua.NGAY_DUYET_KQ;
                result.HINH_THUC_LCNT = ketQua.HINH_THUC_LCNT;
                result.TEN_GOI_THAU = ketQua.TEN_GOI_THAU;
                result.TRANG_THAI = ketQua.TRANG_THAI;
            }
            else
            {
                result.TRANG_THAI = 3;
            }
            // The first attached file for the decision, if there is one, supplies the file data
            // and name.
            var file = _bangGiaQuyetDinhService.Find<D_BANGGIA_FILE, FileDTO>(x => x.BANGGIA_QUYETDINH_ID == id);
            if(file!=null)
            {
                result.DATA_FILE = file.DATA_FILE;
                result.TEN_FILE = file.TEN_FILE;
            }
           
            // LOAI_TAI_SAN_ID equal to 1 reads rows from D_DULIEU_BANGGIA_TDG_TAISAN and compares
            // THANH_TIEN values. Any other value reads D_DULIEU_BANGGIA_TDG_NDBDS and compares
            // DON_GIA values.
            if (result.LOAI_TAI_SAN_ID == 1)
            {
                var dbContext = _repository.GetDbContext<CSDLGIA2Entities>();
                result.ListBangGia = AutoMapper.Mapper.Map<ThamDinhGiaDTO[]>(dbContext.D_DULIEU_BANGGIA_TDG_TAISAN.Where(x => x.BANGGIA_QUYETDINH_ID == result.BANGGIA_QUYETDINH_ID).ToList()).ToList();
                foreach(var item in result.ListBangGia)
                {
                    // If either amount is null, the lifted subtraction yields null, the comparison
                    // is false, and the product stays null.
                    var tgToan = item.THANH_TIEN_TT - item.THANH_TIEN_TD;
                    decimal? soTienChenh;
                    if (tgToan > 0)
                    {
                        soTienChenh = tgToan;
                    }
                    else
                    {
                        soTienChenh = tgToan * soTienChenhLech;
                    }
                    item.SO_TIEN_CHENH_LECH = soTienChenh;
                }
                // The total adds the appraised THANH_TIEN_TD amounts. Sum over nullable decimals
                // skips nulls and gives 0 for an empty list.
                result.TongCong = result.ListBangGia.Sum(x => x.THANH_TIEN_TD);
            }
            else
            {
                var dbContext = _repository.GetDbContext<CSDLGIA2Entities>();
                result.ListBangGia = AutoMapper.Mapper.Map<ThamDinhGiaDTO[]>(dbContext.D_DULIEU_BANGGIA_TDG_NDBDS.Where(x => x.BANGGIA_QUYETDINH_ID == result.BANGGIA_QUYETDINH_ID).ToList()).ToList();
                foreach (var item in result.ListBangGia)
                {
                    // Same sign rule per unit price. For example, TT 50 and TD 40 give 10, which
                    // is kept as is.
                    var soTienChenh = (item.DON_GIA_TT - item.DON_GIA_TD);
                    if (soTienChenh > 0)
                    {
                        item.SO_TIEN_CHENH_LECH = soTienChenh;
                    }
                    else
                    {
                        item.SO_TIEN_CHENH_LECH = soTienChenh * soTienChenhLech;
                    }
                    if (!string.IsNullOrEmpty(item.QUAN_HUYEN))
                    {
                        // District and ward names are looked up by code together with CAP 1 or CAP
                        // 2 respectively, and the result is dereferenced directly.
                        item.TEN_QUAN_HUYEN = Repository.Find<C_DIA_BAN>(x => x.MA_HUYEN == item.QUAN_HUYEN && x.CAP == 1).TEN_DIA_BAN;
                    }
                    if (!string.IsNullOrEmpty(item.XA_PHUONG))
                    {
                        item.TEN_XA_PHUONG = Repository.Find<C_DIA_BAN>(x => x.MA_XA == item.XA_PHUONG && x.CAP == 2).TEN_DIA_BAN;
                    }
                }
                // In this branch the total adds unit prices DON_GIA_TD rather than amounts.
                result.TongCong = result.ListBangGia.Sum(x => x.DON_GIA_TD);
            }
            return result;
        }

        [AllowAnonymous]
        [HttpGet]
        public List<ThamDinhGiaDTO> GetBangGiaKetQuaDauThauByQDId(int id)
        {
            int soTienChenhLech = -1;
            var dbContext = _repository.GetDbContext<CSDLGIA2Entities>();
            var result = new List<ThamDinhGiaDTO>();
            // Find by primary key, with the result dereferenced on the next line to choose the
            // source table.
            var bangGia = dbContext.D_BANGGIA_QUYETDINH.Find(id);
            if (bangGia.LOAI_TAI_SAN_ID == 1)
            {
                result = AutoMapper.Mapper.Map<ThamDinhGiaDTO[]>(dbContext.D_DULIEU_BANGGIA_TDG_TAISAN.Where(x => x.BANGGIA_QUYETDINH_ID == id).ToList()).ToList();
                foreach (var item in result)
                {
                    // The difference uses THANH_TIEN_TT exactly as stored, because the
                    // recomputation of that field happens only after both branches finish.
                    var tgToan = item.THANH_TIEN_TT - item.THANH_TIEN_TD;
                    decimal? soTienChenh;
                    if (tgToan > 0)
                    {
                        soTienChenh = tgToan;
                    }
                    else
                    {
                        soTienChenh = tgToan * soTienChenhLech;
                    }
                    item.SO_TIEN_CHENH_LECH = soTienChenh;
                }
            }
            else
            {
                // In this branch no difference is computed, so SO_TIEN_CHENH_LECH keeps its mapped
                // value.
                result = AutoMapper.Mapper.Map<ThamDinhGiaDTO[]>(dbContext.D_DULIEU_BANGGIA_TDG_NDBDS.Where(x => x.BANGGIA_QUYETDINH_ID == id).ToList()).ToList();
                foreach (var item in result)
                {
                    if (!string.IsNullOrEmpty(item.QUAN_HUYEN))
                    {
                        // Unlike the detail endpoint, district and ward names are matched on
                        // MA_DIA_BAN alone, with no CAP condition.
                        item.TEN_QUAN_HUYEN = _repository.Find<C_DIA_BAN>(x => x.MA_DIA_BAN == item.QUAN_HUYEN).TEN_DIA_BAN;
                    }
                    if (!string.IsNullOrEmpty(item.XA_PHUONG))
                    {
                        item.TEN_XA_PHUONG = _repository.Find<C_DIA_BAN>(x => x.MA_DIA_BAN == item.XA_PHUONG).TEN_DIA_BAN;
                    }
                }
            }
            
            // Overwrites THANH_TIEN_TT for every row in both branches. For example, SO_LUONG_TT 2
            // and DON_GIA_TT 50 give 100, and a null operand gives null.
            result.ForEach(x =>
            {
                x.THANH_TIEN_TT = (x.SO_LUONG_TT * x.DON_GIA_TT);
            });
            return result;
        }
    }
}
