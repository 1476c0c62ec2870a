/*
 * Searches the price tables of one service type and returns them with their columns, rows and
 * per-decision cell data filled in. The single method first narrows the tables by an optional
 * table id and by area, including every sub-area. For each remaining table it builds the column
 * tree and collects the decisions the caller may see. For each of those decisions it loads the
 * table's rows with that decision's cells, narrows them by the per-column search parameters, and
 * appends what is left to the table. A "Bậc hàng" category parameter multiplies number cells by a
 * tier coefficient taken from the table coded "TB04" instead of filtering rows. Tables that end up
 * with no rows are left out of the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZALVATIA.Utils.Service.Implementation;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;

namespace ZALVATIA.CSDLGIA.Services
{
    public partial class CauHinhBangGiaQuyetDinhService : GenericService<CH_BANG_GIA, int>, ICauHinhBangGiaQuyetDinhService
    {
        /// <summary>
        /// UserId above zero is treated as a logged-in user whose unit may also see its own
        /// non-public decisions; zero or less sees public decisions only. ListParams is read with
        /// Count, so it must be a list, though it may be empty.
        /// </summary>
        public List<BangGiaDuLieuDTO> traCuuBangGiaDuLieu(BangGiaDuLieuSearchDTO advanceSearch,int UserId)
        {
            var bangGiaBacHang = _repository.Filter<D_DULIEU_BANGGIA_CAUHINH>(x => x.LOAI_DICH_VU == advanceSearch.LoaiDichVu).ToList();
            // These DTOs are the result list: every later step either narrows this list or fills
            // in its items.
            var bangGiaBacHang2 = Filter<CH_BANG_GIA, BangGiaDuLieuDTO>(x => x.LOAI_DICH_VU == advanceSearch.LoaiDichVu).ToList();
            int bangGiaBacHangId = _repository.Find<CH_BANG_GIA>(x => x.MA_BANG_GIA.Equals("TB04") && x.LOAI_DICH_VU.Equals(advanceSearch.LoaiDichVu))?.CH_BANG_GIA_ID ?? -1;
            if (advanceSearch.CH_BANG_GIA_ID != null)
            {
                bangGiaBacHang2 = bangGiaBacHang2.Where(x => x.CH_BANG_GIA_ID == advanceSearch.CH_BANG_GIA_ID).ToList();
            }
            // The most specific area code wins because each later check overwrites the earlier
            // one: province "T1", district empty and commune "X9" gives "X9".
            string MaDiaBan = string.Empty;
            if (!string.IsNullOrEmpty(advanceSearch.MA_TINH))
            {
                MaDiaBan = advanceSearch.MA_TINH;
            }
            if (!string.IsNullOrEmpty(advanceSearch.MA_HUYEN))
            {
                MaDiaBan = advanceSearch.MA_HUYEN;
            }
            if (!string.IsNullOrEmpty(advanceSearch.MA_XA))
            {
                MaDiaBan = advanceSearch.MA_XA;
            }
            if (!string.IsNullOrEmpty(MaDiaBan))
            {
                var DiaBan = _repository.Find<C_DIA_BAN>(x => x.MA_DIA_BAN == MaDiaBan);
                if (DiaBan != null)
                {
                    // Areas are matched by MA_PHAN_CAP prefix, so the chosen area itself and all
                    // areas below it in the hierarchy are kept; an unknown area code skips this
                    // filter entirely.
                    var allDiaBanCon = _repository
                        .Filter<C_DIA_BAN>(x => x.MA_PHAN_CAP.StartsWith(DiaBan.MA_PHAN_CAP))
                        .ToList().Select(c => c.MA_DIA_BAN);
                    bangGiaBacHang2 = bangGiaBacHang2
                        .Where(x => allDiaBanCon.Contains(x.MA_DIA_BAN))
                        .ToList();
                }
            }
            foreach (var item in bangGiaBacHang2)
            {
                if (item != null)
                {
                    //nếu phường,huyện,tỉnh là null thì show tên thôi //do quản trị dữ liệu nên cần thêm phần này gọi ORC DM tỉnh
                    item.FULL_TEN_DIA_BAN = !String.IsNullOrEmpty(item.TEN_HUYEN) ? (item.TEN_HUYEN + " - " + item.TEN_TINH) : item.TEN_TINH;

                    item.BangGiaCot = new List<BangGiaCotDTO>();
                    // Columns are loaded per table and flagged below, before any rows are built.
                    item.BangGiaCot.AddRange(Filter<CH_BANG_GIA_COT, BangGiaCotDTO>(x => x.CH_BANG_GIA_ID == item.CH_BANG_GIA_ID).ToList());
                    foreach (var bgCot in item.BangGiaCot)
                    {
                        // A column's child count and parent flag come only from columns of the
                        // same table.
                        bgCot.TONG_SO_CON = item.BangGiaCot.Count(x => x.COT_CHA_ID == bgCot.COT_ID);
                        bgCot.LA_CHA = item.BangGiaCot.Any(x => x.COT_CHA_ID== bgCot.COT_ID);
                        // Parents and top-level columns get level 1; only a non-parent column with
                        // a parent gets level 2. For example, column 3 with children gives 1, and
                        // its child column 5 with no children gives 2.
                        if (bgCot.LA_CHA==true || (bgCot.LA_CHA == false && bgCot.COT_CHA_ID == null))//là nhóm hoặc không có cột cha thì là bậc 1
                        {
                            bgCot.HANG = 1;
                        }
                        else
                        {
                            bgCot.HANG = 2;
                        }
                        if (bgCot.LA_CHA == true)//Nếu là nhóm thì cho Load cột mặt định
                        {
                            // GROUP_COT is set when at least one column has children and is not
                            // reset here.
                            item.GROUP_COT = true;
                        }
                    }
                    List<int> DanhSachQDcoTrangThaiCongKhai = new List<int>();
                    if (UserId > 0)//đăng nhập
                    {
                        var donViId = _repository.Find<ASPNETUSER>(x => x.Id == UserId).DON_VI_ID;

                        // A logged-in user sees a decision if it is public or if it belongs to the
                        // user's own unit (DON_VI_ID).
                        DanhSachQDcoTrangThaiCongKhai = _repository
                        .Filter<D_BANGGIA_QUYETDINH_CHBANGGIA>(x => (x.CH_BANG_GIA_ID == (int?)item.CH_BANG_GIA_ID)
                        && (x.D_BANGGIA_QUYETDINH.TRANG_THAI_CONG_KHAI == true ||
                        (x.D_BANGGIA_QUYETDINH.TRANG_THAI_CONG_KHAI != true && x.D_BANGGIA_QUYETDINH.DON_VI_ID == donViId)))
                        .Select(x => (int)x.BANGGIA_QUYETDINH_ID).ToList();
                    }
                    else//nếu không đăng nhập - trả về dd trạng thái công khai
                    {
                        DanhSachQDcoTrangThaiCongKhai = _repository
                        .Filter<D_BANGGIA_QUYETDINH_CHBANGGIA>(x => (x.CH_BANG_GIA_ID == (int?)item.CH_BANG_GIA_ID)
                        && (x.D_BANGGIA_QUYETDINH.TRANG_THAI_CONG_KHAI == true))
                        .Select(x => (int)x.BANGGIA_QUYETDINH_ID).ToList();
                    }
                    // These are the decision links of the "TB04" coefficient table. They do not
                    // depend on the current table, yet they are reloaded for each one.
                    var bgh = _repository.Filter<D_BANGGIA_QUYETDINH_CHBANGGIA>(x => x.CH_BANG_GIA_ID != null
                        && x.CH_BANG_GIA_ID == bangGiaBacHangId).ToList();

                    item.BangGiaHang = new List<BangGiaHangDTO>();
                    // bgqd is declared outside the decision loop and is only reassigned when a
                    // coefficient link is found, so for a decision without one it keeps the rows
                    // loaded for an earlier decision.
                    var bgqd= new List<CH_BANG_GIA_HANG>();
                    foreach (var QuyetDinh in DanhSachQDcoTrangThaiCongKhai)
                    {
                        var heSoBangGiaId = 0;
                        if (bgh.Count > 0)
                        {
                            // heSoBangGiaId ends up either as the "TB04" table id, when this
                            // decision is linked to it, or as 0. In the 0 case the tier scaling
                            // below is skipped.
                            heSoBangGiaId = bgh.FirstOrDefault(x => x.BANGGIA_QUYETDINH_ID == QuyetDinh)?.CH_BANG_GIA_ID ?? 0;
                            if (heSoBangGiaId != 0)
                            {
                                bgqd = _repository.Filter<CH_BANG_GIA_HANG>(x => x.CH_BANG_GIA_ID == heSoBangGiaId).OrderBy(x => x.STT).ToList();
                            }
                        }
                        List<BangGiaHangDTO> DanhSachBangGiaHangCoDuLieu = new List<BangGiaHangDTO>();
                        // Rows are queried again for every decision, so each decision works on its
                        // own row objects, which the filters and the tier scaling then change.
                        DanhSachBangGiaHangCoDuLieu.AddRange(Filter<CH_BANG_GIA_HANG, BangGiaHangDTO>
                            (x => x.CH_BANG_GIA_ID == item.CH_BANG_GIA_ID).OrderBy(x => x.STT).ToList());

                        foreach (var Hang in DanhSachBangGiaHangCoDuLieu)
                        {
                            Hang.DuLieuBangGia = new List<BangGiaDuLieuHang>();
                            // Only cells stored under the current decision are attached, ordered
                            // by VI_TRI; a row without such cells keeps an empty list.
                            Hang.DuLieuBangGia.AddRange(Filter<D_DULIEU_BANGGIA_CAUHINH, BangGiaDuLieuHang>
                                (x => x.BANG_GIA_HANG_ID == Hang.BANG_GIA_HANG_ID
                            && x.BANGGIA_QUYETDINH_ID== QuyetDinh).OrderBy(x => x.VI_TRI).ToList());
                            foreach (var dlbg in Hang.DuLieuBangGia)
                            {
                                // A cell is marked as a parent when another cell in the same row
                                // names its column as COT_CHA_ID.
                                dlbg.LA_COT_CHA = Hang.DuLieuBangGia.Any(x => x.COT_CHA_ID== dlbg.COT_ID);
                            }
                        }
                        List<BangGiaHangDTO> DanhSachBangGiaHangCoDuLieu2 = new List<BangGiaHangDTO>();
                        // Filtering works on this copy, so each parameter narrows the result of
                        // the one before it.
                        DanhSachBangGiaHangCoDuLieu2.AddRange(DanhSachBangGiaHangCoDuLieu);
                        if (advanceSearch.ListParams.Count > 0)
                        {
                            foreach (var Queryparams in advanceSearch.ListParams)
                            {
                                if (Queryparams.KIEU_GIA_TRI == "text" || Queryparams.KIEU_GIA_TRI == "label")
                                {
                                    if (!string.IsNullOrEmpty(Queryparams.GIA_TRI_SEARCH))
                                    {
                                        // Matching is a lowercase substring test on the cell of
                                        // the parameter's column. A row with no cell for that
                                        // column, or an empty value, is dropped.
                                        DanhSachBangGiaHangCoDuLieu2 = DanhSachBangGiaHangCoDuLieu2.Where(x => !string.IsNullOrEmpty(x.DuLieuBangGia.FirstOrDefault(d => d.COT_ID == Queryparams.COT_ID)?.GIA_TRI) && (x.DuLieuBangGia.FirstOrDefault(d => d.COT_ID == Queryparams.COT_ID)?.GIA_TRI ?? "").ToLower().Contains((Queryparams.GIA_TRI_SEARCH ?? "").ToLower())
                                        ).ToList();
                                    }
                                }
                                if (Queryparams.KIEU_GIA_TRI == "number")
                                {
                                    decimal nullableDecimal = 0;
                                    // A bound of "0" or empty is ignored. A cell that is not a
                                    // number counts as 0, while a bound that is not a number makes
                                    // decimal.Parse throw. With a lower bound of "100", a cell
                                    // "250" stays and a cell "abc" is dropped.
                                    if (Queryparams.GIA_TRI_SEARCH_TU != "0" && !string.IsNullOrEmpty(Queryparams.GIA_TRI_SEARCH_TU))
                                        DanhSachBangGiaHangCoDuLieu2 = DanhSachBangGiaHangCoDuLieu2.Where(x => !string.IsNullOrEmpty(x.DuLieuBangGia.FirstOrDefault(d => d.COT_ID == Queryparams.COT_ID)?.GIA_TRI)
                                        && (decimal.TryParse(x.DuLieuBangGia.FirstOrDefault(d => d.COT_ID == Queryparams.COT_ID)?.GIA_TRI, out nullableDecimal) ? nullableDecimal : 0) >= (Queryparams.GIA_TRI_SEARCH_TU != null ? decimal.Parse(Queryparams.GIA_TRI_SEARCH_TU) : (decimal?)0)
                                        ).ToList();
                                    // The upper bound works like the lower bound above, so with
                                    // both set a row must fall inside the closed range.
                                    if (Queryparams.GIA_TRI_SEARCH_DEN != "0" && !string.IsNullOrEmpty(Queryparams.GIA_TRI_SEARCH_DEN))
                                        DanhSachBangGiaHangCoDuLieu2 = DanhSachBangGiaHangCoDuLieu2.Where(x => !string.IsNullOrEmpty(x.DuLieuBangGia.FirstOrDefault(d => d.COT_ID == Queryparams.COT_ID)?.GIA_TRI)
                                        && (decimal.TryParse(x.DuLieuBangGia.FirstOrDefault(d => d.COT_ID == Queryparams.COT_ID)?.GIA_TRI, out nullableDecimal) ? nullableDecimal : 0) <= (Queryparams.GIA_TRI_SEARCH_DEN != null ? decimal.Parse(Queryparams.GIA_TRI_SEARCH_DEN) : (decimal?)0)
                                        ).ToList();
                                }
                                if (Queryparams.KIEU_GIA_TRI == "category")
                                {
                                    if (!String.IsNullOrEmpty(Queryparams.GIA_TRI_SEARCH))
                                    {
                                        // A category parameter with no table id and the column
                                        // name "Bậc hàng" does not filter rows. Instead it scales
                                        // this decision's number cells by the coefficient of the
                                        // chosen tier.
                                        if (Queryparams.CH_BANG_GIA_ID == null && Queryparams.TEN_COT == "Bậc hàng")
                                        {
                                            if (heSoBangGiaId > 0)
                                            {
                                                Guid giaTriHesoBacHang = new Guid();
                                                // The search value must parse as an integer tier
                                                // number, or Int32.Parse throws.
                                                int giaTriBacHang = Int32.Parse(Queryparams.GIA_TRI_SEARCH + "");

                                                foreach (var item2 in DanhSachBangGiaHangCoDuLieu2)
                                                {
                                                    if (item2.DuLieuBangGia.Count > 0)
                                                    {
                                                        if (bgqd.Count > 0)
                                                        {
                                                            for (int i = 0; i < bgqd.Count; i++)
                                                            {
                                                                // Tiers are numbered from 1 while STT counts from 0,
                                                                // so tier 2 selects the coefficient row whose STT is
                                                                // 1.
                                                                if (bgqd[i].STT.Value + 1 == giaTriBacHang)
                                                                {
                                                                    giaTriHesoBacHang = bgqd[i].BANG_GIA_HANG_ID;
                                                                    break;
                                                                }
                                                            }
                                                        }
                                                        string BangGiaHesoBacHang = String.Empty;
                                                        // The coefficient is the numberfloat cell of the
                                                        // selected tier row, stored under the same decision.
                                                        // The same lookup repeats for each row that has
                                                        // cells.
                                                        BangGiaHesoBacHang = _repository.Find<D_DULIEU_BANGGIA_CAUHINH>(k => k.BANG_GIA_HANG_ID != null
                                                    && k.BANG_GIA_HANG_ID == k.CH_BANG_GIA_HANG.BANG_GIA_HANG_ID
                                                    && k.BANG_GIA_HANG_ID == giaTriHesoBacHang && k.BANGGIA_QUYETDINH_ID != null
                                                    && k.BANGGIA_QUYETDINH_ID == QuyetDinh && k.COT_ID != null
                                                    && k.COT_ID == k.CH_COT.COT_ID
                                                    && k.CH_COT.KIEU_GIA_TRI.Equals("numberfloat")
                                                    )?.GIA_TRI;
                                                        if (BangGiaHesoBacHang != null)
                                                        {
                                                            double d = Convert.ToDouble(BangGiaHesoBacHang);
                                                            if (d > 0)
                                                            {
                                                                // Starting at index 1 leaves the first cell
                                                                // unscaled. With coefficient "1.2", a number cell
                                                                // "1000" becomes "1200", and only a positive
                                                                // coefficient is applied.
                                                                for (int j = 1; j < item2.DuLieuBangGia.Count; j++)
                                                                {
                                                                    if (item2.DuLieuBangGia[j].GIA_TRI != null && item2.DuLieuBangGia[j].KIEU_GIA_TRI == "number")
                                                                    {
                                                                        item2.DuLieuBangGia[j].GIA_TRI = (Convert.ToDouble(item2.DuLieuBangGia[j].GIA_TRI) * d).ToString();
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // Any other category parameter filters rows like text
                                            // does, with a lowercase substring match on the
                                            // column's cell.
                                            DanhSachBangGiaHangCoDuLieu2 = DanhSachBangGiaHangCoDuLieu2.Where(x => !string.IsNullOrEmpty(x.DuLieuBangGia.FirstOrDefault(d => d.COT_ID == Queryparams.COT_ID)?.GIA_TRI) && (x.DuLieuBangGia.FirstOrDefault(d => d.COT_ID == Queryparams.COT_ID)?.GIA_TRI ?? "").ToLower().Contains((Queryparams.GIA_TRI_SEARCH ?? "").ToLower())
                                        ).ToList();
                                        }
                                    }
                                }
                                if (Queryparams.KIEU_GIA_TRI == "numberfloat")
                                {
                                    float nullFloat = 0;
                                    // Same range rules as the number case but parsed as float: a
                                    // "0" or empty bound is ignored and a cell that is not a
                                    // number counts as 0.
                                    if (Queryparams.GIA_TRI_SEARCH_TU != "0" && !string.IsNullOrEmpty(Queryparams.GIA_TRI_SEARCH_TU))
                                        DanhSachBangGiaHangCoDuLieu2 = DanhSachBangGiaHangCoDuLieu2.Where(x => !string.IsNullOrEmpty(
                                        x.DuLieuBangGia.FirstOrDefault(d => d.COT_ID == Queryparams.COT_ID)?.GIA_TRI)
                                        && (float.TryParse(x.DuLieuBangGia.FirstOrDefault(d => d.COT_ID == Queryparams.COT_ID)?.GIA_TRI, out nullFloat) ? nullFloat : 0) >= (Queryparams.GIA_TRI_SEARCH_TU != null ? float.Parse(Queryparams.GIA_TRI_SEARCH_TU) : (float?)0)
                                        ).ToList();
                                    if (Queryparams.GIA_TRI_SEARCH_DEN != "0" && !string.IsNullOrEmpty(Queryparams.GIA_TRI_SEARCH_DEN))
                                        DanhSachBangGiaHangCoDuLieu2 = DanhSachBangGiaHangCoDuLieu2.Where(x => !string.IsNullOrEmpty(
                                        x.DuLieuBangGia.FirstOrDefault(d => d.COT_ID == Queryparams.COT_ID)?.GIA_TRI)
                                        && (float.TryParse(x.DuLieuBangGia.FirstOrDefault(d => d.COT_ID == Queryparams.COT_ID)?.GIA_TRI, out nullFloat) ? nullFloat : 0) <= (Queryparams.GIA_TRI_SEARCH_DEN != null ? float.Parse(Queryparams.GIA_TRI_SEARCH_DEN) : (float?)0)
                                        ).ToList();
                                }
                            }
                        }
                        // Rows from every visible decision are added to the same table, so one row
                        // can appear once for each decision.
                        item.BangGiaHang.AddRange(DanhSachBangGiaHangCoDuLieu2);
                    }
                }
            }

            // Only tables that kept at least one row under some decision are returned.
            return bangGiaBacHang2.Where(x => x.BangGiaHang.Count > 0).ToList();
        }
    }
}
