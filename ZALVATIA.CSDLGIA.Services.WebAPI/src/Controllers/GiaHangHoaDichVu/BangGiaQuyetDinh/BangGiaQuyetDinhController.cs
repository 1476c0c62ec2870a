/*
 * Web API endpoints that list, count, approve, reject, cancel and delete price decision records
 * (D_BANGGIA_QUYETDINH) for the signed-in user. Most list actions follow the same path. They read
 * CurrentUser, resolve the user's unit through _donViService, and collect the ids of units whose
 * MaPhanCap starts with that unit's code. They then pass a predicate built from those ids to
 * ToDtoPagingParams and GetPagedAsync. Finally they enrich each returned row with lookups through
 * Repository and the decision service. Write actions only forward ids and the caller's unit or
 * user id to the service, and two of them run inside a transaction they commit.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.CSDLGIA.Data.Dto.HeThong;
using ZALVATIA.CSDLGIA.Services.BangGiaQuyetDinh;
using ZALVATIA.CSDLGIA.Services.WebAPI.Authorization;
using ZALVATIA.CSDLGIA.Services.WebAPI.Base;
using ZALVATIA.CSDLGIA.Services.WebAPI.Models;
using ZALVATIA.Utils.Common;
using ZALVATIA.Utils.Repository;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Http;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Controllers.GiaHangHoaDichVu.BangGiaQuyetDinh
{
    /// <summary>
    /// Applies CustomAuthorize to every action of the controller; CurrentUser is read by almost
    /// every action below to decide which units' records are visible.
    /// </summary>
    [CustomAuthorize()]

    public class BangGiaQuyetDinhController : BaseController
    {
        /// <summary>
        /// Decision service: paged and filtered queries, approval, rejection, cancellation,
        /// deletion, transactions and the replacement check used for validity flags.
        /// </summary>
        private readonly IBangGiaQuyetDinhService _BangGiaQuyetDinhService;
        /// <summary>
        /// Unit service used only to read unit rows (Id, MaPhanCap, DonViCha, Cap) when building
        /// the set of unit ids a user may see.
        /// </summary>
        private readonly IDonViService _donViService;

        /// <summary>
        /// The repository goes to the base class and comes back as Repository, which the actions
        /// use for lookups in other tables such as C_LOAI_DICHVU and D_QUYETDINH_CONGBO.
        /// </summary>
        public BangGiaQuyetDinhController(IBangGiaQuyetDinhService BangGiaQuyetDinhService, IDonViService DonViService, IRepository<int> repository) : base(repository)
        {
            _BangGiaQuyetDinhService = BangGiaQuyetDinhService;
            _donViService = DonViService;
        }

        [HttpPost]
        public async Task<PagingResult<BangGiaQuyetDinhDTO>> GetPageBangGiaQuyetDinh(PagingParams<BangGiaQuyetDinhAdvanceSearch, D_BANGGIA_QUYETDINH, BangGiaQuyetDinhDTO> pagingParams)
        {
            //default enmpty json
            pagingParams.Predicate.AdvanceSearchInfo.MA_DIA_BAN = null;
            // Both area fields are cleared before the predicate is built, so a client value for
            // MA_DIA_BAN or MA_HUYEN never narrows this list.
            pagingParams.Predicate.AdvanceSearchInfo.MA_HUYEN = null;

            try
            {
                var result = new PagingResult<BangGiaQuyetDinhDTO>();
                // A non-zero DonViId marks a unit user, who is scoped by unit hierarchy. Zero
                // sends the user to the else branch, which is scoped by DoanhNghiepId with no
                // status filter.
                if (CurrentUser.DonViId != 0)
                {
                    int donViId = CurrentUser.DonViId;
                    // The unit row is read twice, once for its code and once for its parent id;
                    // both values come from the same Id match.
                    string maPhanCap = _donViService.Find<DonViDTO>(x => x.Id == donViId).MaPhanCap;
                    int? DonViChaId = _donViService.Find<DonViDTO>(x => x.Id == donViId).DonViCha;

                    // With a parent, the visible set is the user's subtree plus every unit sharing
                    // the same parent. Example: the user's unit has code "01" and parent P; then
                    // units with code "01" or "0105" match, and so does sibling "02" if its
                    // DonViCha is P.
                    if (DonViChaId.HasValue)
                    {
                        var listDonViId = _donViService.Filter<DonViDTO>(x => x.MaPhanCap.StartsWith(maPhanCap) || x.DonViCha == DonViChaId).Select(x => x.Id);
                        listDonViId.ToList();
                        // Records with a null TRANG_THAI are excluded; the (int) cast assumes
                        // DON_VI_ID has a value for rows the query reaches.
                        result = await _BangGiaQuyetDinhService.GetPagedAsync(pagingParams.ToDtoPagingParams(x => listDonViId.Contains((int)x.DON_VI_ID) && x.TRANG_THAI != null));
                    }
                    else
                    {
                        var listDonViId = _donViService.Filter<DonViDTO>(x => x.MaPhanCap.StartsWith(maPhanCap)).Select(x => x.Id);
                        listDonViId.ToList();
                        result = await _BangGiaQuyetDinhService.GetPagedAsync(pagingParams.ToDtoPagingParams(x => listDonViId.Contains((int)x.DON_VI_ID) && x.TRANG_THAI != null));
                    }
                }
                else
                {
                    result = await _BangGiaQuyetDinhService.GetPagedAsync(pagingParams.ToDtoPagingParams(x => x.DOANH_NGHIEP_ID == CurrentUser.DoanhNghiepId));
                }
                // The service type from the search form is passed to the replacement check, so the
                // same record can be flagged differently depending on the filter used.
                string loaiDichVu = pagingParams.Predicate.AdvanceSearchInfo.LOAI_DICH_VU;
                foreach (var item in result.Items)
                {
                    // Each page row costs one awaited replacement check and one synchronous lookup
                    // of the service-type name, so the work grows with page size.
                    var isXoa = await this._BangGiaQuyetDinhService.checkQuyetDinhDuocThayThe(item.BANGGIA_QUYETDINH_ID, loaiDichVu);
                    item.TEN_LOAI_GIA = Repository.Find<C_LOAI_DICHVU>(x => x.ID == item.LOAI_DICH_VU).TEN_LOAI_DICHVU;
                    if (isXoa)
                    {
                        item.CON_HIEU_LUC = false;
                    }
                    else
                    {
                        item.CON_HIEU_LUC = true;
                        // A record that has not been replaced stays valid when it has no end date,
                        // or through the whole day after its end date. Example: an end date stored
                        // as midnight of day D keeps it valid until midnight of D+1. Because &&
                        // binds tighter than ||, the condition reads as (has end date and end+1
                        // day >= now) or no end date.
                        if (item.HIEU_LUC_DEN.HasValue && item.HIEU_LUC_DEN.Value.AddDays(1) >= DateTime.Now || !item.HIEU_LUC_DEN.HasValue)
                        {
                            item.CON_HIEU_LUC = true;
                        }
                        else
                        {
                            item.CON_HIEU_LUC = false;
                        }
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        [HttpPost]
        public async Task<PagingResult<BangGiaQuyetDinhDTO>> GetPageBangGiaQuyetDinhNew(PagingParams<BangGiaQuyetDinhAdvanceSearch, D_BANGGIA_QUYETDINH, BangGiaQuyetDinhDTO> pagingParams)
        {
            //default enmpty json
            pagingParams.Predicate.AdvanceSearchInfo.MA_DIA_BAN = null;
            pagingParams.Predicate.AdvanceSearchInfo.MA_HUYEN = null;

            try
            {
                var result = new PagingResult<BangGiaQuyetDinhDTO>();
                // Holds the editable unit ids, not the visible ones; visibility uses listDonViIds
                // inside the branches.
                var listDonViId = new List<int>();
                if (CurrentUser.DonViId != 0)
                {
                    int donViId = CurrentUser.DonViId;
                    var donVi = this._donViService.Find<DonViDTO>(x => x.Id == donViId);
                    string maPhanCap = donVi.MaPhanCap;
                    var DonViChaId = donVi.DonViCha;
                    var cap = donVi.Cap;

                    // The visible set is built as in GetPageBangGiaQuyetDinh: subtree plus
                    // siblings when a parent exists, subtree only otherwise.
                    if (DonViChaId.HasValue)
                    {
                        var listDonViIds = _donViService.Filter<DonViDTO>(x => x.MaPhanCap.StartsWith(maPhanCap) || x.DonViCha == DonViChaId).Select(x => x.Id);
                        listDonViIds.ToList();
                        // Editable units are those in the subtree whose Cap is strictly greater
                        // than the user's unit's Cap, so the user's own unit is not editable.
                        // Example: a user at Cap 1 can edit rows of subtree units at Cap 2 or 3.
                        listDonViId = _donViService.Filter<DonViDTO>(x => x.MaPhanCap.StartsWith(maPhanCap) && x.Cap > cap).Select(x => x.Id).ToList();
                        result = await _BangGiaQuyetDinhService.GetPagedAsync(pagingParams.ToDtoPagingParams(x => listDonViIds.Contains((int)x.DON_VI_ID) && x.TRANG_THAI != null));
                    }
                    else
                    {
                        var listDonViIds = _donViService.Filter<DonViDTO>(x => x.MaPhanCap.StartsWith(maPhanCap)).Select(x => x.Id);
                        listDonViIds.ToList();
                        listDonViId = _donViService.Filter<DonViDTO>(x => x.MaPhanCap.StartsWith(maPhanCap) && x.Cap > cap).Select(x => x.Id).ToList();
                        result = await _BangGiaQuyetDinhService.GetPagedAsync(pagingParams.ToDtoPagingParams(x => listDonViIds.Contains((int)x.DON_VI_ID) && x.TRANG_THAI != null));
                    }
                }
                else
                {
                    // With DonViId zero, every unit id is loaded, so every record with a non-null
                    // status is visible and hasEdit is left untouched.
                    listDonViId = _donViService.Filter<DonViDTO>(x => true).Select(x => x.Id).ToList();
                    result = await _BangGiaQuyetDinhService.GetPagedAsync(pagingParams.ToDtoPagingParams(x => listDonViId.Contains(x.DON_VI_ID.Value) && x.TRANG_THAI != null));
                }
                string loaiDichVu = pagingParams.Predicate.AdvanceSearchInfo.LOAI_DICH_VU;
                foreach (var item in result.Items)
                {
                    if (CurrentUser.DonViId != 0)
                    {
                        // Edit rights need both an editable unit and TRANG_THAI equal to 1; any
                        // other status or unit sets hasEdit to false.
                        if (listDonViId.Contains((int)item.DON_VI_ID) && item.TRANG_THAI == 1)
                        {
                            item.hasEdit = true;
                        }
                        else
                        {
                            item.hasEdit = false;
                        }
                    }

                    var isXoa = await this._BangGiaQuyetDinhService.checkQuyetDinhDuocThayThe(item.BANGGIA_QUYETDINH_ID, loaiDichVu);
                    item.TEN_LOAI_GIA = Repository.Find<C_LOAI_DICHVU>(x => x.ID == item.LOAI_DICH_VU).TEN_LOAI_DICHVU;
                    if (isXoa)
                    {
                        item.CON_HIEU_LUC = false;
                    }
                    else
                    {
                        item.CON_HIEU_LUC = true;
                        // Same validity rule as GetPageBangGiaQuyetDinh: one day of grace after
                        // HIEU_LUC_DEN, unlimited when it is null, and always false once replaced.
                        if (item.HIEU_LUC_DEN.HasValue && item.HIEU_LUC_DEN.Value.AddDays(1) >= DateTime.Now || !item.HIEU_LUC_DEN.HasValue)
                        {
                            item.CON_HIEU_LUC = true;
                        }
                        else
                        {
                            item.CON_HIEU_LUC = false;
                        }
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        [HttpPost]
        public async Task<PagingResult<BangGiaQuyetDinhDTO>> GetPageBangGiaQuyetDinhThamDinh(PagingParams<BangGiaQuyetDinhAdvanceSearch, D_BANGGIA_QUYETDINH, BangGiaQuyetDinhDTO> pagingParams)
        {
            try
            {
                //default enmpty json

                var result = new PagingResult<BangGiaQuyetDinhDTO>();
                if (CurrentUser.DonViId != 0)
                {
                    // Without a chosen unit, the list covers the user's whole subtree; a missing
                    // unit row falls back to an empty prefix, which StartsWith matches for every
                    // unit code.
                    if (!pagingParams.Predicate.AdvanceSearchInfo.donvi.HasValue)
                    {
                        pagingParams.Predicate.AdvanceSearchInfo.MA_DIA_BAN = null;
                        int donViId = CurrentUser.DonViId;
                        var donVi = _donViService.Find<DonViDTO>(x => x.Id == donViId);
                        string maPC = donVi != null ? donVi.MaPhanCap : "";
                        var listDonViId = _donViService.Filter<DonViDTO>(x => x.MaPhanCap.StartsWith(maPC)).Select(x => x.Id);
                        listDonViId.ToList();
                        result = await _BangGiaQuyetDinhService.GetPagedAsync(pagingParams.ToDtoPagingParams(x => x.TRANG_THAI != 0 && listDonViId.Contains((int)x.DON_VI_ID)));
                    }
                    else
                    {
                        pagingParams.Predicate.AdvanceSearchInfo.MA_DIA_BAN = null;
                        // A chosen unit must also lie inside the user's subtree, so choosing a
                        // unit outside it returns an empty page rather than that unit's records.
                        var donViId = pagingParams.Predicate.AdvanceSearchInfo.donvi;
                        int userDonViId = CurrentUser.DonViId;
                        var userDonVi = _donViService.Find<DonViDTO>(x => x.Id == userDonViId);
                        string userMaPC = userDonVi != null ? userDonVi.MaPhanCap : "";
                        var listUserDonViId = _donViService.Filter<DonViDTO>(x => x.MaPhanCap.StartsWith(userMaPC)).Select(x => x.Id);
                        result = await _BangGiaQuyetDinhService.GetPagedAsync(pagingParams.ToDtoPagingParams(x => x.TRANG_THAI != 0 && x.DON_VI_ID == donViId && listUserDonViId.Contains((int)x.DON_VI_ID)));
                    }

                }
                else
                {
                    pagingParams.Predicate.AdvanceSearchInfo.MA_DIA_BAN = null;
                    // Enterprise users see their own enterprise's records; in all three branches
                    // rows with TRANG_THAI 0 are left out.
                    result = await _BangGiaQuyetDinhService.GetPagedAsync(pagingParams.ToDtoPagingParams(x => x.TRANG_THAI != 0 && x.DOANH_NGHIEP_ID == CurrentUser.DoanhNghiepId));
                }
                foreach (var item in result.Items)
                {
                    // isThuHoiBangGia becomes 1 when no TTMS row exists for the decision or that
                    // row's TRANG_THAI is 0, and 0 for any other TTMS status.
                    var bangGiaTTMS = await Repository.FindAsync<D_BANGGIA_QUYETDINH_TTMS>(x => x.BANGGIA_QUYETDINH_ID == item.BANGGIA_QUYETDINH_ID);
                    if (bangGiaTTMS != null)
                    {
                        if (bangGiaTTMS.TRANG_THAI == 0)
                        {
                            item.isThuHoiBangGia = 1;
                        }
                        else
                        {
                            item.isThuHoiBangGia = 0;
                        }
                    }
                    else
                    {
                        item.isThuHoiBangGia = 1;
                    }
                    // The combined status label is chosen in order: the pending label only for
                    // TRANG_THAI 1 with no TRANG_THAI_TDG, then TRANG_THAI_TDG 0, 1 or 2 overwrite
                    // it with their own labels. Any other combination leaves TRANG_THAI_MEGER as
                    // the service returned it.
                    if (item.TRANG_THAI == 1)
                    {
                        if (item.TRANG_THAI_TDG == null)
                        {
                            item.TRANG_THAI_MEGER = "Chờ thẩm định";
                        }
                    }
                    if (item.TRANG_THAI_TDG == 0)
                    {
                        item.TRANG_THAI_MEGER = "Đang thẩm định";
                    }
                    if (item.TRANG_THAI_TDG == 1)
                    {
                        item.TRANG_THAI_MEGER = "Đã thẩm định";
                    }
                    if (item.TRANG_THAI_TDG == 2)
                    {
                        item.TRANG_THAI_MEGER = "Từ chối";
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        [HttpPost]
        public async Task<PagingResult<BangGiaQuyetDinhDTO>> GetPageBangGiaQuyetDinhForSTC(PagingParams<BangGiaQuyetDinhAdvanceSearch, D_BANGGIA_QUYETDINH, BangGiaQuyetDinhDTO> pagingParams)
        {
            try
            {
                //default enmpty json
                var result = new PagingResult<BangGiaQuyetDinhDTO>();
                // Users without a unit get an empty PagingResult; only statuses 1 and 2 within the
                // user's subtree are listed.
                if (CurrentUser.DonViId != 0)
                {
                    int donViId = CurrentUser.DonViId;
                    var donVi = _donViService.Find<DonViDTO>(x => x.Id == donViId);
                    string maPhanCap = donVi.MaPhanCap;
                    var listDonViId = _donViService.Filter<DonViDTO>(x => x.MaPhanCap.StartsWith(maPhanCap)).Select(x => x.Id);
                    listDonViId.ToList();
                    // A search by published number reads every row and pages after the filter below.
                    var pageSize = pagingParams.PageSize;
                    // The original page size is kept in pageSize, so the page can be cut by hand
                    // after filtering.
                    if (!string.IsNullOrEmpty(pagingParams.Predicate.AdvanceSearchInfo.SO_CONG_BO)) pagingParams.PageSize = 0;
                    result = await _BangGiaQuyetDinhService.GetPagedAsync(pagingParams.ToDtoPagingParams(x => listDonViId.Contains((int)x.DON_VI_ID) && (x.TRANG_THAI == 1 || x.TRANG_THAI == 2)));

                    foreach (var item in result.Items)
                    {
                        // For status 2 rows, the publishing link D_QUYETDINH_CONGBO is followed
                        // back to the decision it points to, and that decision's SO_QUYET_DINH
                        // replaces the row's own.
                        if (item.TRANG_THAI == 2)
                        {
                            var itemBangGiaCongBo = await Repository.FindAsync<D_QUYETDINH_CONGBO>(x => x.QUYETDINH_DUOC_CONGBO_ID == item.BANGGIA_QUYETDINH_ID);
                            if (itemBangGiaCongBo != null)
                            {
                                var itemBangGiaQuyetDinh = await Repository.FindAsync<D_BANGGIA_QUYETDINH>(x => x.BANGGIA_QUYETDINH_ID == itemBangGiaCongBo.QUYETDINH_ID);
                                item.SO_QUYET_DINH = itemBangGiaQuyetDinh.SO_QUYET_DINH;
                            }
                        }
                        item.TEN_LOAI_GIA = Repository.Find<C_LOAI_DICHVU>(x => x.ID == item.LOAI_DICH_VU).TEN_LOAI_DICHVU;
                    }
                    // The published-number search is a substring match on SO_QUYET_DINH after the
                    // lookup above, so it also matches the numbers copied from linked decisions.
                    if (!string.IsNullOrEmpty(pagingParams.Predicate.AdvanceSearchInfo.SO_CONG_BO))
                    {
                        result.Items = result.Items.Where(x => x.SO_QUYET_DINH != null && x.SO_QUYET_DINH.Contains(pagingParams.Predicate.AdvanceSearchInfo.SO_CONG_BO)).ToList();
                        // Count is reset to the filtered total before paging, so the client sees
                        // the number of matches, not the number of rows read.
                        result.Count = result.Items.Count();
                        // Page is zero-based here. Example: 23 matches, Page 1 and pageSize 10
                        // skip 10 and take 10, which returns matches 11 to 20 with Count 23. A
                        // page size of 0 takes all matches.
                        result.Items = result.Items.Skip(pagingParams.Page * pageSize).Take(pageSize > 0 ? pageSize : result.Count).ToList();
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        [HttpPost]
        public async Task<PagingResult<BangGiaQuyetDinhDTO>> GetPageBangGiaQuyetDinhCongBoForSTC(PagingParams<BangGiaQuyetDinhAdvanceSearch, D_BANGGIA_QUYETDINH, BangGiaQuyetDinhDTO> pagingParams)
        {
            try
            {
                //default enmpty json
                var result = new PagingResult<BangGiaQuyetDinhDTO>();
                // Only TRANG_THAI 1 records within the user's subtree are listed; users without a
                // unit get an empty PagingResult.
                if (CurrentUser.DonViId != 0)
                {
                    int donViId = CurrentUser.DonViId;
                    var donVi = _donViService.Find<DonViDTO>(x => x.Id == donViId);
                    string maPhanCap = donVi.MaPhanCap;
                    var listDonViId = _donViService.Filter<DonViDTO>(x => x.MaPhanCap.StartsWith(maPhanCap)).Select(x => x.Id);
                    listDonViId.ToList();
                    result = await _BangGiaQuyetDinhService.GetPagedAsync(pagingParams.ToDtoPagingParams(x => listDonViId.Contains((int)x.DON_VI_ID) && x.TRANG_THAI == 1));
                }

                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        [HttpPost]
        public async Task<PagingResult<BangGiaQuyetDinhDTO>> GetPageQuantri(int trangthai, PagingParams<BangGiaQuyetDinhAdvanceSearch, D_BANGGIA_QUYETDINH, BangGiaQuyetDinhDTO> pagingParams)
        {
            try
            {
                var result = new PagingResult<BangGiaQuyetDinhDTO>();

                int donViId = CurrentUser.DonViId;
                var maPhanCap = _donViService.Find<DonViDTO>(x => x.Id == donViId).MaPhanCap;
                // This action has no zero-unit branch; the unit found for DonViId supplies the
                // prefix for the subtree list.
                var listDonViId = _donViService.Filter<DonViDTO>(x => x.MaPhanCap.StartsWith(maPhanCap)).Select(x => x.Id).ToList();

                // For trangthai 1, && binds before ||, so the page holds status 0 records from the
                // user's subtree plus status 1 records from any unit. Any other trangthai lists
                // status 2 records from all units.
                if (trangthai == 1)
                {
                    result = await _BangGiaQuyetDinhService.GetPagedAsync(pagingParams.ToDtoPagingParams(x => (x.DON_VI_ID.HasValue && listDonViId.Contains(x.DON_VI_ID.Value) && x.TRANG_THAI == 0 || x.TRANG_THAI == 1)));
                }
                else
                {
                    result = await _BangGiaQuyetDinhService.GetPagedAsync(pagingParams.ToDtoPagingParams(x => x.TRANG_THAI == 2));
                }
                string loaiDichVu = pagingParams.Predicate.AdvanceSearchInfo.LOAI_DICH_VU;

                foreach (var item in result.Items)
                {
                    var isXoa = await this._BangGiaQuyetDinhService.checkQuyetDinhDuocThayThe(item.BANGGIA_QUYETDINH_ID, loaiDichVu);
                    if (isXoa)
                    {
                        item.CON_HIEU_LUC = false;
                    }
                    else
                    {
                        item.CON_HIEU_LUC = true;
                        // Unlike the other lists, there is no extra day here: a record expires as
                        // soon as the current time passes HIEU_LUC_DEN.
                        if (item.HIEU_LUC_DEN.HasValue && item.HIEU_LUC_DEN.Value >= DateTime.Now || !item.HIEU_LUC_DEN.HasValue)
                        {
                            item.CON_HIEU_LUC = true;
                        }
                        else
                        {
                            item.CON_HIEU_LUC = false;
                        }
                    }
                    // Edit rights are only granted, never revoked here: status 0 rows of subtree
                    // units get hasEdit true, and all others keep whatever the service returned.
                    if (item.DON_VI_ID.HasValue && listDonViId.Contains((int)item.DON_VI_ID) && item.TRANG_THAI == 0)
                    {
                        item.hasEdit = true;
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Turns each row into a dictionary from column name to cell value and serializes the list
        /// with JavaScriptSerializer. Example: columns A and B with one row yield a one-element
        /// JSON array holding an object with keys A and B. An empty table yields "[]".
        /// </summary>
        public string ConvertDataTabletoString(DataTable dt)
        {
            System.Web.Script.Serialization.JavaScriptSerializer serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
            List<Dictionary<string, object>> rows = new List<Dictionary<string, object>>();
            Dictionary<string, object> row;
            foreach (DataRow dr in dt.Rows)
            {
                row = new Dictionary<string, object>();
                foreach (DataColumn col in dt.Columns)
                {
                    row.Add(col.ColumnName, dr[col]);
                }
                rows.Add(row);
            }
            return serializer.Serialize(rows);
        }


        [HttpPost]
        public async Task<PagingResult<LichSuQuyetDinhDTO>> GetPageLichSuQuyetDinh(PagingParams<LichSuQuyetDinhAdvanceSearch, HI_BANGGIA_QUYETDINH, LichSuQuyetDinhDTO> pagingParams, int id)
        {
            // Returns the paged history rows (HI_BANGGIA_QUYETDINH) that belong to the decision
            // with the given id.
            var result = await _BangGiaQuyetDinhService.GetPagedAsync(pagingParams.ToDtoPagingParams(x => x.BANGGIA_QUYETDINH_ID == id));
            return result;
        }

        [HttpPost]
        public int GetTotalBQDQT(int trangthai, Predicate<BangGiaQuyetDinhAdvanceSearch, BangGiaQuyetDinhDTO> predicate)
        {
            // The search predicate is turned into lambda expressions that WhereMany applies
            // together, and then the status filter is added. The count covers all units, with no
            // hierarchy scope.
            var expressions = predicate.GetLambdaExpressions().ToList();
            var result = _BangGiaQuyetDinhService.GetAll().WhereMany(expressions.ToArray()).Where(x => x.TRANG_THAI == trangthai).Count();
            return result;
        }
        [HttpPut]
        public async Task ApproveBangGiaQuyetDinh(List<int> IDs)
        {
            // Two overloads share this name: one approves a list of ids in a single service call,
            // the other a single id.
            await _BangGiaQuyetDinhService.ApproveBangGiaQuyetDinh(IDs);
        }
        [HttpPut]
        public async Task ApproveBangGiaQuyetDinh(int ID)
        {
            await _BangGiaQuyetDinhService.ApproveBangGiaQuyetDinh(ID);
        }
        [HttpDelete]
        public async Task UpdateHuyDuyetByQuyetDinhId(int ID)
        {
            // If the cancellation throws, Commit is skipped and the transaction is disposed
            // uncommitted.
            using (var tran = _BangGiaQuyetDinhService.BeginTransaction())
            {
                await _BangGiaQuyetDinhService.UpdateTrangThaiHuyDuyet(ID);
                tran.Commit();
            }
        }
        [HttpGet]
        public async Task<List<BangGiaQuyetDinhSelect>> GetAllQuyetDinhBangGia(string maDiaBan, string dichVuId, string linhVuc = null)
        {
            int donViId = CurrentUser.DonViId;
            var donVi = this._donViService.Find<DonViDTO>(x => x.Id == donViId);
            string maPhanCap = donVi.MaPhanCap;
            var cap = donVi.Cap;
            int? DonViChaId = donVi.DonViCha;
            var listDonViId = new List<int>();
            // The unit scope matches GetPageBangGiaQuyetDinh: subtree plus siblings when the unit
            // has a parent.
            if (DonViChaId.HasValue)
            {
                listDonViId = _donViService.Filter<DonViDTO>(x => x.MaPhanCap.StartsWith(maPhanCap) || x.DonViCha == DonViChaId).Select(x => x.Id).ToList();
            }
            else
            {
                listDonViId = _donViService.Filter<DonViDTO>(x => x.MaPhanCap.StartsWith(maPhanCap)).Select(x => x.Id).ToList();
            }
            // Only approved (TRANG_THAI 1) decisions of the requested service type with a
            // non-empty text are returned; a non-empty linhVuc further restricts them to that
            // MA_LINHVUC_CHUYENNGANH.
            if (string.IsNullOrEmpty(linhVuc))
            {
                return _BangGiaQuyetDinhService
                .Filter<D_BANGGIA_QUYETDINH, BangGiaQuyetDinhSelect>(x => listDonViId.Contains(x.DON_VI_ID) && x.LOAI_DICH_VU == dichVuId && x.TRANG_THAI == 1 && !string.IsNullOrEmpty(x.text))
                .OrderBy(x => true)
                .ToList();
            }
            else
            {
                return _BangGiaQuyetDinhService
                .Filter<D_BANGGIA_QUYETDINH, BangGiaQuyetDinhSelect>(x => listDonViId.Contains(x.DON_VI_ID) && x.MA_LINHVUC_CHUYENNGANH == linhVuc && x.LOAI_DICH_VU == dichVuId && x.TRANG_THAI == 1 && !string.IsNullOrEmpty(x.text))
                .OrderBy(x => true)
                .ToList();
            }
        }
        [HttpGet]
        public async Task<BangGiaQuyetDinhSelect> GetSoVanBanById(int id)
        {
            // Returns the select-item projection of the decision whose id matches, for reading its
            // document number.
            return await _BangGiaQuyetDinhService.FindAsync<D_BANGGIA_QUYETDINH, BangGiaQuyetDinhSelect>(x => x.id == id);
        }
        [HttpDelete]
        public void DeleteByQuyetDinhId(int id)
        {
            using (var tran = _BangGiaQuyetDinhService.BeginTransaction())
            {
                // The acting user's id is passed with the decision id so the service can record
                // who deleted it; the deletion commits only if the call returns.
                var userId = CurrentUser.UserId;
                this._BangGiaQuyetDinhService.DeleteByQuyetDinhId(id, userId);
                tran.Commit();
            }
        }

        /// <summary>
        /// Marked AllowAnonymous, unlike the rest of the controller; it lists every information
        /// source as Select2 items with no filter.
        /// </summary>
        [HttpGet]
        [AllowAnonymous]
        public async Task<IList<Select2ItemData>> GetAllNguonThongTin4Select()
        {
            return _BangGiaQuyetDinhService.Filter<C_NGUON_THONG_TIN, Select2ItemData>().OrderBy(x => true).ToList();
        }

        [HttpPut]
        public async Task PheDuyetAll(List<int> IDs)
        {
            // Bulk approval and rejection pass the caller's unit id along with the ids.
            await _BangGiaQuyetDinhService.DuyetAll(IDs, CurrentUser.DonViId);
        }
        [HttpPut]
        public async Task TuChoiAll(List<int> IDs)
        {
            await _BangGiaQuyetDinhService.TuChoiAll(IDs, CurrentUser.DonViId);
        }
        [HttpPut]
        public async Task PheDuyet(int id, int donViID)
        {
            // The service receives the caller's DonViId; the donViID argument from the request is
            // not passed on.
            await _BangGiaQuyetDinhService.Duyet(id, CurrentUser.DonViId);
        }

        [HttpPut]
        public async Task TuChoi(int id, int donViID)
        {
            await _BangGiaQuyetDinhService.TuChoi(id, CurrentUser.DonViId);
        }

        [HttpPost]
        public async Task<PagingResult<BangGiaQuyetDinhDTO>> GetPageBangGiaQuyetDinhCauHinhCongKhai(PagingParams<BangGiaQuyetDinhAdvanceSearch, D_BANGGIA_QUYETDINH, BangGiaQuyetDinhDTO> pagingParams)
        {
            try
            {
                //default enmpty json
                var result = new PagingResult<BangGiaQuyetDinhDTO>();
                // Users without a unit get an empty PagingResult; others see approved records of
                // their subtree.
                if (CurrentUser.DonViId != 0)
                {
                    int donViId = CurrentUser.DonViId;
                    var donVi = _donViService.Find<DonViDTO>(x => x.Id == donViId);
                    string maPhanCap = donVi.MaPhanCap;
                    var listDonViId = _donViService.Filter<DonViDTO>(x => x.MaPhanCap.StartsWith(maPhanCap)).Select(x => x.Id).ToList();
                    result = await _BangGiaQuyetDinhService.GetPagedAsync(pagingParams.ToDtoPagingParams(x => listDonViId.Contains((int)x.DON_VI_ID) && x.TRANG_THAI == 1));
                    // The sort by LOAI_DICH_VU runs after paging, so it orders rows within the
                    // current page only, not across pages.
                    result.Items = result.Items.OrderByDescending(x => x.LOAI_DICH_VU).ToList();
                }
                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
