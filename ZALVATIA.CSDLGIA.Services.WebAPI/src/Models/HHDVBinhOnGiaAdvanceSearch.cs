/*
 * Turns a search form's filled-in fields into a list of LINQ expression predicates over
 * HHDVBinhOnGiaDTO, one per criterion given. The service-type predicate is added first and
 * unconditionally, so the list is never empty. Every other field adds a condition only when it
 * holds a usable value. Text fields become substring matches, ids and status become equality
 * tests, and each _TU/_DEN pair becomes inclusive lower and upper bounds.
 */
using ZALVATIA.CSDLGIA.Data.Dto;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Models
{
    public class HHDVBinhOnGiaAdvanceSearch  :IAdvanceSearch<HHDVBinhOnGiaDTO>
    {
        public int ID { get; set; }
        public string LOAI_DICH_VU { get; set; }
        public System.Nullable<int> TEN_DOANH_NGHIEP { get; set; }
        public System.Nullable<int> HANG_HOA_ID { get; set; }
        public string LOAI_HANGHOA_ID { get; set; }
        public System.Nullable<int> TRANG_THAI { get; set; }
        public System.Nullable<DateTime> NGAYTAO { get; set; }
        public string MA_DIA_BAN { get; set; }
        public Nullable<decimal> GIA_HIEN_HANH_TU { get; set; }
        public Nullable<decimal> GIA_HIEN_HANH_DEN { get; set; }
        public Nullable<decimal> GIA_MOI_TU { get; set; }
        public Nullable<decimal> GIA_MOI_DEN { get; set; }
        public Nullable<decimal> GIA_TANG_GIAM_TU { get; set; }
        public Nullable<decimal> GIA_TANG_GIAM_DEN { get; set; }
        public Nullable<decimal> TY_LE_TANG_GIAM_TU { get; set; }
        public Nullable<decimal> TY_LE_TANG_GIAM_DEN { get; set; }
        public string SO_QUYET_DINH { get; set; }
        public System.Nullable<DateTime> AP_DUNG_TU { get; set; }
        public System.Nullable<DateTime> AP_DUNG_DEN { get; set; }
        public string MA_LOAI_HANGHOA { get; set; }
        public string TEN_HANG_HOA { get; set; }
        public List<Expression<Func<HHDVBinhOnGiaDTO, bool>>> GetPredicates()
        {
            List<Expression<Func<HHDVBinhOnGiaDTO, bool>>> lstCondition = new List<Expression<Func<HHDVBinhOnGiaDTO, bool>>>();
            // Added before any field is checked, so even a search with no fields set is limited to
            // records with this service-type code.
            lstCondition.Add(x => (x.LOAI_DICH_VU == "HHDVBOG"));

            if(!string.IsNullOrEmpty(this.MA_LOAI_HANGHOA))
            {
                // Only these three keys are translated to a goods-type code, and the lookup is
                // case-sensitive because the dictionary uses the default string comparer.
                var dicTrans = new Dictionary<string, string>
                {
                    {"khamchuabenhnn", "0016"},
                    {"khamchuabenhtn", "0010"},
                    {"khidaumo", "0013"}
                };

                // A key that is not in the table adds no condition.
                string maHangHoa;
                if (dicTrans.TryGetValue(MA_LOAI_HANGHOA, out maHangHoa))
                    lstCondition.Add(x => (x.MA_LOAI_HANGHOA == maHangHoa));
            }

            if (!string.IsNullOrEmpty(this.SO_QUYET_DINH))
            {
                // Both sides are lowered, so the decision-number match ignores case.
                lstCondition.Add(x => (x.SO_QUYET_DINH.ToLower().Contains(this.SO_QUYET_DINH.ToLower())));
            }

            // ID.ToString() is never empty, so this passes only for a nonzero ID. An ID of 0 gives
            // "0" and adds nothing, while an ID of 15 adds a match on BANGGIA_QUYETDINH_ID == 15.
            if (ID.ToString() != "" && ID.ToString() != "0")
            {
                lstCondition.Add(x => (x.BANGGIA_QUYETDINH_ID == ID));
            }

            if (AP_DUNG_DEN != null)
            {
                // Makes the upper bound cover the whole day. A value on day D at 14:00 steps to
                // D+1, is cut to midnight, then loses 1 ms, giving D at 23:59:59.999.
                var ngayDen = AP_DUNG_DEN.Value.AddDays(1).Date.AddMilliseconds(-1);
                lstCondition.Add(x => (x.AP_DUNG_DEN <= ngayDen));
            }
            if (AP_DUNG_TU != null)
            {
                // Cutting to midnight lets every record from the start of that day qualify,
                // whatever time was sent.
                var ngayTu = AP_DUNG_TU.Value.Date;
                lstCondition.Add(x => (x.AP_DUNG_TU >= ngayTu));
            }

            // IsNullOrWhiteSpace, unlike the IsNullOrEmpty checks above, means a blank area code
            // adds no condition.
            if (!string.IsNullOrWhiteSpace(this.MA_DIA_BAN))
            {
                lstCondition.Add(x => x.MA_DIA_BAN.Contains(this.MA_DIA_BAN));
            }

            if (TEN_DOANH_NGHIEP != null)
            {
                lstCondition.Add(x => (x.DOANH_NGHIEP_ID == TEN_DOANH_NGHIEP));
            }

            // Zero or negative ids are treated as unset.
            if (HANG_HOA_ID != null && HANG_HOA_ID > 0)
            {
                lstCondition.Add(x => x.HANG_HOA_ID == HANG_HOA_ID);
            }

            if (TRANG_THAI != null)
            {
                lstCondition.Add(x => (x.TRANG_THAI == TRANG_THAI));
            }

            if (!String.IsNullOrEmpty(LOAI_HANGHOA_ID))
            {
                lstCondition.Add(x => (x.LOAI_HANGHOA_ID.Contains(LOAI_HANGHOA_ID)));
            }
            
            // Either end of each pair may be set alone. These lambdas read the bound through this,
            // so the value used is the property's value when the expression is evaluated.
            if (GIA_HIEN_HANH_TU != null)
            {
                lstCondition.Add(x => (x.GIA_HIEN_HANH >= this.GIA_HIEN_HANH_TU));
            }
            if (GIA_HIEN_HANH_DEN != null)
            {
                lstCondition.Add(x => (x.GIA_HIEN_HANH <= this.GIA_HIEN_HANH_DEN));
            }
            if (GIA_MOI_TU != null)
            {
                lstCondition.Add(x => (x.GIA_MOI >= this.GIA_MOI_TU));
            }
            if (GIA_MOI_DEN != null)
            {
                lstCondition.Add(x => (x.GIA_MOI <= this.GIA_MOI_DEN));
            }
            if (GIA_TANG_GIAM_TU != null)
            {
                lstCondition.Add(x => (x.GIA_TANG_GIAM >= this.GIA_TANG_GIAM_TU));
            }
            if (GIA_TANG_GIAM_DEN != null)
            {
                lstCondition.Add(x => (x.GIA_TANG_GIAM <= this.GIA_TANG_GIAM_DEN));
            }
            if (TY_LE_TANG_GIAM_TU != null)
            {
                lstCondition.Add(x => (x.TY_LE_TANG_GIAM >= this.TY_LE_TANG_GIAM_TU));
            }
            if (TY_LE_TANG_GIAM_DEN != null)
            {
                lstCondition.Add(x => (x.TY_LE_TANG_GIAM <= this.TY_LE_TANG_GIAM_DEN));
            }
            if (!string.IsNullOrWhiteSpace(this.TEN_HANG_HOA))
            {
                // The stored name is trimmed and lowered, but the search text is only lowered. The
                // match therefore ignores case and spaces around the stored name, but not spaces
                // typed around the search text.
                lstCondition.Add(x => x.TEN_HANG_HOA.Trim().ToLower().Contains(this.TEN_HANG_HOA.ToLower()));
            }
            return lstCondition;
        }
    }
}
