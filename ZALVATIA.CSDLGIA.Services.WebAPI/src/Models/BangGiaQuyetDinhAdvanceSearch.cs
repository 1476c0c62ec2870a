/*
 * Turns optional criteria into a list of LINQ predicates over BangGiaQuyetDinhDTO. GetPredicates
 * adds at most one predicate per criterion and skips criteria that are unset: null, empty or blank
 * text, zero for most numeric ids, and -1 for TRANG_THAI. Several criteria are remapped rather
 * than compared directly, and LOAI_DICH_VU also changes how HIEU_LUC_DEN and TRANG_THAI are
 * applied. Most lambdas read properties through the captured instance, so changing a property
 * after the call but before the expressions are evaluated changes the filter.
 */
using ZALVATIA.CSDLGIA.Data.Dto;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Models
{
    public class BangGiaQuyetDinhAdvanceSearch : IAdvanceSearch<BangGiaQuyetDinhDTO>
    {
        public int ID { get; set; }
        public string LOAI_DICH_VU { get; set; }
        public string SO_QUYET_DINH { get; set; }
        public string SO_VAN_BAN_TDG { get; set; }
        public string MA_LINHVUC_CHUYENNGANH { get; set; }
        public string MA_LOAI_GIA { get; set; }
        public int? DOANH_NGHIEP_ID { get; set; }
        public int? NGUOI_TAO { get; set; }
        public string MA_TINH { get; set; }
        public string MA_HUYEN { get; set; }
        public string MA_XA { get; set; }
        public string MA_DIA_BAN { get; set; }
        public int? NGUOITAO_ID { get; set; }
        public DateTime? NGAYTAO { get; set; }
        public DateTime? NGAY_TAO_TU { get; set; }
        public DateTime? NGAY_TAO_DEN { get; set; }
        public DateTime? HIEU_LUC_TU { get; set; }
        public DateTime? HIEU_LUC_DEN { get; set; }
        public DateTime? NGAY_GUI_TU { get; set; }
        public DateTime? NGAY_GUI_DEN { get; set; }
        public int? TRANG_THAI { get; set; }
        public int? NGUON_THONG_TIN_ID { get; set; }
        public DateTime? NgayDuyetTu { get; set; }
        public DateTime? NgayDuyetDen { get; set; }
        public int? DOANH_NGHIEP_ID_DD { get; set; }
        public int? QUY { get; set; }
        public int? NAM { get; set; }
        public int? LOAI_TAI_SAN_ID { get; set; }
        public string SO_CONG_BO { get; set; }
        public int? TRANG_THAI_CONG_KHAI { get; set; }
        public int? TRANG_THAI_KQDT { get; set; }
        public int? donvi { get; set; }
        public int? TRANG_THAI_TRUYEN_NHAN { get; set; }
        public List<Expression<Func<BangGiaQuyetDinhDTO, bool>>> GetPredicates()
        {
            var predicates = new List<Expression<Func<BangGiaQuyetDinhDTO, bool>>>();
            // Adds the id filter only when ID is non-zero, so the int default of 0 means no id
            // filter.
            if (ID.ToString() != "" && ID.ToString() != "0")
            {
                predicates.Add(x => x.BANGGIA_QUYETDINH_ID == ID);
            }
            // For LOAI_DICH_VU KKGHHDV the upper bound is tested against the record's HIEU_LUC_TU,
            // while other types test HIEU_LUC_DEN. The bound is moved to the end of its day: 10:00
            // plus one day, truncated to midnight, minus 1 ms gives 23:59:59.999 of the original
            // day.
            if (HIEU_LUC_DEN != null && LOAI_DICH_VU == "KKGHHDV")
            {
                predicates.Add(x => x.HIEU_LUC_TU <= HIEU_LUC_DEN.Value.AddDays(1).Date.AddMilliseconds(-1));
            }
            else if (HIEU_LUC_DEN != null)
            {
                predicates.Add(x => x.HIEU_LUC_DEN <= HIEU_LUC_DEN.Value.AddDays(1).Date.AddMilliseconds(-1));
            }
            if (HIEU_LUC_TU != null)
            {
                // Dropping the time of day lets any record starting on that day match.
                predicates.Add(x => x.HIEU_LUC_TU >= HIEU_LUC_TU.Value.Date);
            }
            if (!string.IsNullOrWhiteSpace(MA_LINHVUC_CHUYENNGANH))
            {
                predicates.Add(x => x.MA_LINHVUC_CHUYENNGANH == this.MA_LINHVUC_CHUYENNGANH);
            }

            if (!string.IsNullOrWhiteSpace(MA_LOAI_GIA))
            {
                // Choosing khamchuabenhtn also matches records coded khamchuabenh; any other code
                // must match exactly.
                if ((MA_LOAI_GIA + "") == "khamchuabenhtn")
                {
                    predicates.Add(x => x.MA_LOAI_GIA == "khamchuabenh" || x.MA_LOAI_GIA == "khamchuabenhtn");
                }
                else
                {
                    predicates.Add(x => x.MA_LOAI_GIA == this.MA_LOAI_GIA);
                }
            }

            if (!string.IsNullOrWhiteSpace(SO_QUYET_DINH))
            {
                // Both number filters are substring matches, not exact ones.
                predicates.Add(x => x.SO_QUYET_DINH.Contains(this.SO_QUYET_DINH));
            }
            if (!string.IsNullOrWhiteSpace(SO_VAN_BAN_TDG))
            {
                predicates.Add(x => x.SO_VAN_BAN_TDG.Contains(this.SO_VAN_BAN_TDG));
            }
            if (!string.IsNullOrWhiteSpace(LOAI_DICH_VU))
            {
                // VLXD widens to the VLXD, VLXDTP and VLXDNSX types; other values match only
                // themselves.
                if ((LOAI_DICH_VU + "") == "VLXD")
                {
                    predicates.Add(x => x.LOAI_DICH_VU == "VLXD" || x.LOAI_DICH_VU == "VLXDTP" || x.LOAI_DICH_VU == "VLXDNSX");
                }
                else
                {
                    predicates.Add(x => x.LOAI_DICH_VU == this.LOAI_DICH_VU);
                }

            }
            if (!string.IsNullOrWhiteSpace(MA_TINH))
            {
                // Records with a null or empty MA_TINH never match; the MA_HUYEN and MA_XA filters
                // below behave the same way.
                predicates.Add(x => (!string.IsNullOrEmpty(x.MA_TINH))
                && x.MA_TINH == this.MA_TINH);
            }
            if (!string.IsNullOrWhiteSpace(MA_HUYEN))
            {
                predicates.Add(x => (!string.IsNullOrEmpty(x.MA_HUYEN))
                 && x.MA_HUYEN == this.MA_HUYEN);
            }
            if (!string.IsNullOrWhiteSpace(MA_XA))
            {
                predicates.Add(x => (!string.IsNullOrEmpty(x.MA_XA))
            && x.MA_XA == this.MA_XA);
            }
            if (NGUOI_TAO != null && NGUOI_TAO > 0)
            {
                predicates.Add(x => x.NGUOI_TAO == NGUOI_TAO);
            }
            if (DOANH_NGHIEP_ID != null && DOANH_NGHIEP_ID > 0)
            {
                predicates.Add(x => x.DOANH_NGHIEP_ID == DOANH_NGHIEP_ID);
            }
            if (NGAY_GUI_TU != null)
            {
                predicates.Add(x => x.NGAY_GUI >= NGAY_GUI_TU.Value.Date);
            }
            if (NGAY_GUI_DEN != null)
            {
                // The same end-of-day stretch as for HIEU_LUC_DEN, so the whole NGAY_GUI_DEN day
                // is included.
                predicates.Add(x => x.NGAY_GUI <= NGAY_GUI_DEN.Value.AddDays(1).Date.AddMilliseconds(-1));
            }
            // A value of -1 means no status filter. Outside TDG the value is compared with
            // TRANG_THAI directly; for TDG the next block maps it instead.
            if (TRANG_THAI != null && TRANG_THAI.Value != -1 && LOAI_DICH_VU != "TDG")
            {
                predicates.Add(x => x.TRANG_THAI == TRANG_THAI);
            }
            if (TRANG_THAI != null && TRANG_THAI.Value != -1 && LOAI_DICH_VU == "TDG")
            {
                // For TDG, 0 and 1 match TRANG_THAI with no TRANG_THAI_TDG set, while 2, 3 and 4
                // select TRANG_THAI_TDG 0, 1 and 2. For example, TRANG_THAI 3 keeps rows whose
                // TRANG_THAI_TDG is 1. Any other value adds no predicate.
                if (TRANG_THAI == 1 || TRANG_THAI == 0)
                {
                    predicates.Add(x => x.TRANG_THAI == TRANG_THAI && x.TRANG_THAI_TDG == null);
                } else if (TRANG_THAI == 2)
                {
                    predicates.Add(x => x.TRANG_THAI_TDG == 0);
                }
                else if (TRANG_THAI == 3)
                {
                    predicates.Add(x => x.TRANG_THAI_TDG == 1);
                }
                else if (TRANG_THAI == 4)
                {
                    predicates.Add(x => x.TRANG_THAI_TDG == 2);
                }
            }

            if (NgayDuyetTu != null)
            {
                predicates.Add(x => x.NGAY_DUYET >= NgayDuyetTu.Value.Date);
            }
            if (NgayDuyetDen != null)
            {
                predicates.Add(x => x.NGAY_DUYET <= NgayDuyetDen.Value.AddDays(1).Date.AddMilliseconds(-1));
            }
            // This tests the same DOANH_NGHIEP_ID column as DOANH_NGHIEP_ID does, so setting both
            // adds two equality tests on that column. Only zero counts as unset here, so negative
            // values still filter.
            if (DOANH_NGHIEP_ID_DD != null && DOANH_NGHIEP_ID_DD != 0)
            {
                predicates.Add(x => x.DOANH_NGHIEP_ID == DOANH_NGHIEP_ID_DD);
            }
            // QUY, LOAI_TAI_SAN_ID and NAM all treat 0 as unset.
            if (QUY != null && QUY != 0)
            {
                predicates.Add(x => x.QUY == QUY);
            }
            if (LOAI_TAI_SAN_ID != null && LOAI_TAI_SAN_ID != 0)
            {
                predicates.Add(x => x.LOAI_TAI_SAN_ID == LOAI_TAI_SAN_ID);
            }
            if (NAM != null && NAM != 0)
            {
                predicates.Add(x => x.NAM == NAM);
            }

            // This uses IsNullOrEmpty, so a whitespace-only MA_DIA_BAN still adds a filter, unlike
            // the other text criteria.
            if (!string.IsNullOrEmpty(MA_DIA_BAN))
            {
                predicates.Add(x => x.MA_DIA_BAN == this.MA_DIA_BAN);
            }
            // TRANG_THAI_CONG_KHAI maps 0 to false and 1 to true; any other value adds nothing.
            if (TRANG_THAI_CONG_KHAI != null && TRANG_THAI_CONG_KHAI == 0)
            {
                predicates.Add(x => x.TrangThaiCongKhai == false);
            }
            if (TRANG_THAI_CONG_KHAI != null && TRANG_THAI_CONG_KHAI == 1)
            {
                predicates.Add(x => x.TrangThaiCongKhai == true);
            }
            // TRANG_THAI_KQDT 3 selects rows whose TRANG_THAI_KQDT is null; any other non-null
            // value must match exactly.
            if (TRANG_THAI_KQDT != null && TRANG_THAI_KQDT == 3)
            {
                predicates.Add(x => x.TRANG_THAI_KQDT == null);
            }
            else if (TRANG_THAI_KQDT != null)
            {
                predicates.Add(x => x.TRANG_THAI_KQDT == TRANG_THAI_KQDT);

            }
            // Unlike the other lower bounds, NGAY_TAO_TU keeps its time of day.
            if (NGAY_TAO_TU != null)
            {
                predicates.Add(x => x.NGAY_TAO >= NGAY_TAO_TU);
            }
            if (NGAY_TAO_DEN != null)
            {
                // This adds one day minus one tick without truncating to midnight, so the bound
                // depends on the time passed in. A midnight value gives 23:59:59.9999999 of that
                // day, but 10:00 gives 09:59:59.9999999 of the next day. The local is computed
                // once and is not reread from the property.
                var ngayTaoDen = NGAY_TAO_DEN.Value.AddDays(1).AddTicks(-1);
                predicates.Add(x => x.NGAY_TAO <= ngayTaoDen);
            }
            // Every non-null value filters, including 0 and -1.
            if (TRANG_THAI_TRUYEN_NHAN != null)
            {
                predicates.Add(x => x.TRANG_THAI_TRUYEN_NHAN == TRANG_THAI_TRUYEN_NHAN);
            }    
            return predicates;
        }
    }
}
