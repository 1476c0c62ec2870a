/*
 * Turns optional search fields into a list of LINQ expression predicates over GiaDatGDTTDTO. A
 * field adds a predicate only when set: nonzero for ID, non-null and non-empty for text, non-blank
 * for area codes, HasValue for nullable numbers and dates. Text matches as a case-insensitive
 * substring, codes by equality, and the date and price pairs as inclusive ranges. The lambdas read
 * properties through this, so the values the filter sees are the ones present when the query runs.
 */
using System;
using System.Collections.Generic;
using System.Web;
using ZALVATIA.CSDLGIA.Data.Dto;
using System.Linq.Expressions;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Models
{
    public class ADVSearchGiaDatGDTT : IAdvanceSearch<GiaDatGDTTDTO>
    {
        public int ID { get; set; }

        public int? LOAI_GIA { get; set; }

        public int? LOAI_BDS { get; set; }

        public decimal? GIA_GIAO_DICH_TU { get; set; }

        public decimal? GIA_GIAO_DICH_DEN { get; set; }

        public string TEN_TAI_SAN { get; set; }

        public string BEN_BAN_CHOTHUE { get; set; }

        public string BEN_MUA_THUE { get; set; }

        public string MA_TINH { get; set; }

        public string MA_HUYEN { get; set; }

        public string MA_XA { get; set; }

        public int? TRANGTHAI { get; set; }

        public int? NGUOITAO_ID { get; set; }

        public DateTime? NGAY_GIAO_DICH_TU { get; set; }

        public DateTime? NGAY_GIAO_DICH_DEN { get; set; }

        public List<Expression<Func<GiaDatGDTTDTO, bool>>> GetPredicates()
        {
            List<Expression<Func<GiaDatGDTTDTO, bool>>> predicates = new List<Expression<Func<GiaDatGDTTDTO, bool>>>();
            // ID is an int, so the concatenated string is never empty; only the "0" check matters,
            // and an ID of zero means no ID filter.
            if ((this.ID + "") != "")
            {
                if ((this.ID + "") != "0")
                {
                    predicates.Add(x => x.Id == this.ID);
                }
            }
            // Concatenating with "" turns null into "", so null, empty and the literal text "0"
            // are all skipped; the row value gets the same treatment so a null column counts as
            // empty text.
            if ((this.TEN_TAI_SAN + "") != "")
            {
                if ((this.TEN_TAI_SAN + "") != "0")
                {
                    // IndexOf >= 0 holds when the lowercased search text occurs anywhere in the
                    // lowercased column, e.g. "abc" matches "xABCy".
                    predicates.Add(x => (x.TEN_TAI_SAN + "").ToLower().IndexOf(this.TEN_TAI_SAN.ToLower()) >= 0);

                }
            }
            if ((this.BEN_BAN_CHOTHUE + "") != "")
            {
                if ((this.BEN_BAN_CHOTHUE + "") != "0")
                {
                    predicates.Add(x => (x.BEN_BAN_CHOTHUE + "").ToLower().IndexOf(this.BEN_BAN_CHOTHUE.ToLower()) >= 0);
                }
            }
            if ((this.BEN_MUA_THUE + "") != "")
            {
                if ((this.BEN_MUA_THUE + "") != "0")
                {
                    predicates.Add(x => (x.BEN_MUA_THUE + "").ToLower().IndexOf(this.BEN_MUA_THUE.ToLower()) >= 0);
                }
            }

            // IsNullOrWhiteSpace also skips codes made only of spaces.
            if (!string.IsNullOrWhiteSpace(this.MA_TINH))
            {
                predicates.Add(x => x.MA_TINH == this.MA_TINH);
            }
            if (!string.IsNullOrWhiteSpace(this.MA_HUYEN))
            {
                predicates.Add(x => x.MA_HUYEN == this.MA_HUYEN);
            }
            if (!string.IsNullOrWhiteSpace(this.MA_XA))
            {
                predicates.Add(x => x.MA_XA == this.MA_XA);
            }

            if (this.LOAI_GIA.HasValue)
            {
                predicates.Add(x => x.LOAI_GIA == this.LOAI_GIA);
            }
            if (this.LOAI_BDS.HasValue)
            {
                predicates.Add(x => x.LOAI_BDS == this.LOAI_BDS);
            }
            if (this.TRANGTHAI.HasValue)
            {
                predicates.Add(x => x.TRANG_THAI == this.TRANGTHAI);
            }
            if (this.NGUOITAO_ID.HasValue)
            {
                predicates.Add(x => x.NGUOI_TAO == this.NGUOITAO_ID);
            }

            if (this.NGAY_GIAO_DICH_TU.HasValue)
            {
                // The lower bound keeps its time of day, so a start value at noon excludes earlier
                // records on that day.
                predicates.Add(x => x.NGAY_GIAO_DICH >= this.NGAY_GIAO_DICH_TU);
            }
            if (this.NGAY_GIAO_DICH_DEN.HasValue)
            {
                // Moves the bound to the last millisecond of its day: day D at 14:00 plus one day
                // is D+1 at 14:00, Date gives D+1 at 00:00, minus 1 ms gives D at 23:59:59.999, so
                // the whole end day is included. The local is fixed now, unlike the this-based
                // bounds.
                var ngayDen = this.NGAY_GIAO_DICH_DEN.Value.AddDays(1).Date.AddMilliseconds(-1);
                predicates.Add(x => x.NGAY_GIAO_DICH <= ngayDen);
            }
            // Both price bounds are inclusive; setting only one leaves the other side open.
            if (this.GIA_GIAO_DICH_TU != null)
            {
                predicates.Add(x => x.GIA_GIAO_DICH >= this.GIA_GIAO_DICH_TU);
            }
            if (this.GIA_GIAO_DICH_DEN != null)
            {
                predicates.Add(x => x.GIA_GIAO_DICH <= this.GIA_GIAO_DICH_DEN);
            }
            return predicates;
        }
    }
}
