/*
 * Turns a tender-result search form's filled-in fields into a list of LINQ expression predicates
 * over KetQuaDauThauDTO, adding one condition per field that holds a value. Text fields become
 * substring matches, while the two ids and MA_LINHVUC_CHUYENNGANH become equality tests. The two
 * date pairs become inclusive bounds. With no field set, the returned list is empty.
 */
using ZALVATIA.CSDLGIA.Data.Dto;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Models
{
    public class KetQuaDauThauAdvanceSearch : IAdvanceSearch<KetQuaDauThauDTO>
    {
        public int ID { get; set; }
        public string TEN_DU_AN { get; set; }
        public string TEN_NHA_THAU { get; set; }
        public string TEN_GOI_THAU { get; set; }
        public Nullable<int> DON_VI_MT { get; set; }
        public Nullable<int> HINH_THUC_LCNT { get; set; }
        public Nullable<DateTime> NGAY_DAU_THAU_TU { get; set; }
        public Nullable<DateTime> NGAY_DAU_THAU_DEN { get; set; }
        public Nullable<DateTime> NGAY_DUYET_KQ_TU { get; set; }
        public Nullable<DateTime> NGAY_DUYET_KQ_DEN { get; set; }
        public string MA_LINHVUC_CHUYENNGANH { get; set; }
        public string TEN_TAI_SAN { get; set; }
        public string THONG_SO_KY_THUAT { get; set; }
        public string XUAT_XU { get; set; }
        public List<Expression<Func<KetQuaDauThauDTO, bool>>> GetPredicates()
        {
            List<Expression<Func<KetQuaDauThauDTO, bool>>> lstCondition = new List<Expression<Func<KetQuaDauThauDTO, bool>>>();
            // Text fields are skipped when null or empty but not when whitespace-only, so a single
            // space still adds a Contains condition.
            if (!string.IsNullOrEmpty(this.TEN_DU_AN))
            {
                lstCondition.Add(x => x.TEN_DU_AN.Contains(this.TEN_DU_AN));
            }
            if (!string.IsNullOrEmpty(this.TEN_NHA_THAU))
            {
                lstCondition.Add(x => x.TEN_NHA_THAU.Contains(this.TEN_NHA_THAU));
            }
            if (!string.IsNullOrEmpty(this.TEN_GOI_THAU))
            {
                lstCondition.Add(x => x.TEN_GOI_THAU.Contains(this.TEN_GOI_THAU));
            }
            if (this.DON_VI_MT != null)
            {
                // The DON_VI_MT value is matched against the record's DON_VI_TTMS_ID.
                lstCondition.Add(x => (x.DON_VI_TTMS_ID == this.DON_VI_MT));
            }
            if (this.HINH_THUC_LCNT != null)
            {
                lstCondition.Add(x => (x.HINH_THUC_LCNT == this.HINH_THUC_LCNT));
            }
            // Each end of a date range may be set alone, and these lambdas read the bound through
            // this when the expression is evaluated.
            if (this.NGAY_DAU_THAU_TU.HasValue)
            {
                lstCondition.Add(x => (x.NGAY_DAU_THAU >= this.NGAY_DAU_THAU_TU));
            }
            if (this.NGAY_DAU_THAU_DEN.HasValue)
            {
                // Date bounds are used exactly as given, with no cut to the day, so a _DEN value
                // at midnight excludes records later that same day.
                lstCondition.Add(x => (x.NGAY_DAU_THAU <= this.NGAY_DAU_THAU_DEN));
            }
            if (this.NGAY_DUYET_KQ_TU.HasValue)
            {
                lstCondition.Add(x => (x.NGAY_DUYET_KQ >= this.NGAY_DUYET_KQ_TU));
            }
            if (this.NGAY_DUYET_KQ_DEN.HasValue)
            {
                lstCondition.Add(x => (x.NGAY_DUYET_KQ <= this.NGAY_DUYET_KQ_DEN));
            }
            if (!string.IsNullOrEmpty(this.MA_LINHVUC_CHUYENNGANH))
            {
                // The field code must match exactly, not as a substring.
                lstCondition.Add(x => (x.MA_LINHVUC_CHUYENNGANH == this.MA_LINHVUC_CHUYENNGANH));
            }
            if (!string.IsNullOrEmpty(this.TEN_TAI_SAN))
            {
                lstCondition.Add(x => (x.TEN_TAI_SAN.Contains(this.TEN_TAI_SAN)));
            }
            if (!string.IsNullOrEmpty(this.THONG_SO_KY_THUAT))
            {
                lstCondition.Add(x => (x.THONG_SO_KY_THUAT.Contains(this.THONG_SO_KY_THUAT)));
            }
            if (!string.IsNullOrEmpty(this.XUAT_XU))
            {
                // Conditions are returned in the order the fields were checked.
                lstCondition.Add(x => (x.XUAT_XU.Contains(this.XUAT_XU)));
            }
            return lstCondition;
        }
    }
}
