/*
 * Builds a list of filter expressions over TrungThauHHDVDTO from whichever search properties are
 * set, adding one predicate for each set criterion and none for unset ones. Name-like text fields
 * match when the trimmed, lowercased search value is a substring of the row's trimmed, lowercased
 * value. Code fields and HINH_THUC_THAU must match exactly. Each range is split into a lower and
 * an upper bound, both inclusive and added independently, so either end may be given alone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using ZALVATIA.CSDLGIA.Data.Dto;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Models
{
    public class TrungThauHHDVAdvanceSearch : IAdvanceSearch<TrungThauHHDVDTO>
    {
        public int ID { get; set; }
        public string MA_DIA_BAN { get; set; }
        public string MA_TINH { get; set; }
        public string MA_HUYEN { get; set; }
        public string MA_XA { get; set; }
        public string TEN_DU_AN { get; set; }
        public string TEN_NHA_THAU { get; set; }
        public decimal? GIA_GOI_THAU_TU { get; set; }
        public decimal? GIA_GOI_THAU_DEN { get; set; }
        public decimal? GIA_TRUNG_THAU_TU { get; set; }
        public string MA_LINHVUC_CHUYENNGANH { get; set; }
        public decimal? GIA_TRUNG_THAU_DEN { get; set; }
        public DateTime? NGAY_DAU_THAU_TU { get; set; }
        public DateTime? NGAY_DAU_THAU_DEN { get; set; }
        public DateTime? NGAY_DUYET_KQ_TU { get; set; }
        public DateTime? NGAY_DUYET_KQ_DEN { get; set; }
        public string DON_VI_MOI_THAU { get; set; }
        public string TEN_GOI_THAU { get; set; }
        public int? HINH_THUC_THAU { get; set; }
        public string LOAI_HANG_HOA_ID { get; set; }
        public List<System.Linq.Expressions.Expression<Func<TrungThauHHDVDTO, bool>>> GetPredicates()
        {
            List<System.Linq.Expressions.Expression<Func<TrungThauHHDVDTO, bool>>> list = new List<Expression<Func<TrungThauHHDVDTO, bool>>>();
            // An ID of 0, the int default, adds no filter; any other value must equal
            // BANGGIA_QUYETDINH_ID.
            if ((ID.ToString() ?? "") != "")
            {
                if ((ID.ToString() ?? "") != "0")
                {
                    list.Add((x) => x.BANGGIA_QUYETDINH_ID == ID);
                }
                
            }
            
            if (!string.IsNullOrWhiteSpace(MA_LINHVUC_CHUYENNGANH))
            {
                list.Add((x) => x.MA_LINHVUC_CHUYENNGANH == MA_LINHVUC_CHUYENNGANH);
            }
            if (!string.IsNullOrWhiteSpace(MA_DIA_BAN))
            {
                // Both sides are trimmed and lowercased, so a search for " AB " matches a stored
                // "xAbY".
                list.Add((x) => x.MA_DIA_BAN.Trim().ToLower().Contains(MA_DIA_BAN.Trim().ToLower()));
            }
            // These fields are checked with IsNullOrEmpty rather than IsNullOrWhiteSpace. A
            // whitespace-only value is therefore kept and trims to an empty string, and
            // string.Contains with an empty string is true for any value.
            if (!string.IsNullOrEmpty(TEN_DU_AN))
            {
                list.Add((x) => x.TEN_DU_AN.Trim().ToLower().Contains(TEN_DU_AN.Trim().ToLower()));
            }
            if (!string.IsNullOrEmpty(TEN_NHA_THAU))
            {
                list.Add((x) => x.TEN_NHA_THAU.Trim().ToLower().Contains(TEN_NHA_THAU.Trim().ToLower()));
            }
            if (!string.IsNullOrEmpty(DON_VI_MOI_THAU))
            {
                list.Add((x) => x.DON_VI_MOI_THAU.Trim().ToLower().Contains(DON_VI_MOI_THAU.Trim().ToLower()));
            }
            
            if (!string.IsNullOrEmpty(TEN_GOI_THAU))
            {
                list.Add((x) => x.TEN_GOI_THAU.Trim().ToLower().Contains(TEN_GOI_THAU.Trim().ToLower()));
            }
            // A value of 0 still filters; only null is skipped.
            if (HINH_THUC_THAU.HasValue)
            {
                list.Add((x) => x.HINH_THUC_THAU == HINH_THUC_THAU);
            }
            if (!string.IsNullOrEmpty(LOAI_HANG_HOA_ID))
            {
                list.Add((x) => x.LOAI_HANG_HOA_ID == LOAI_HANG_HOA_ID);
            }
            // Date bounds compare full DateTime values including time of day, so an upper bound at
            // midnight leaves out rows later on that same day.
            if (NGAY_DAU_THAU_TU.HasValue)
            {
                list.Add((x) => x.NGAY_DAU_THAU >= NGAY_DAU_THAU_TU);
            }
            if (NGAY_DAU_THAU_DEN.HasValue)
            {
                list.Add((x) => x.NGAY_DAU_THAU <= NGAY_DAU_THAU_DEN);
            }
            if (NGAY_DUYET_KQ_TU.HasValue)
            {
                list.Add((x) => x.NGAY_DUYET_KQ >= NGAY_DUYET_KQ_TU);
            }
            if (NGAY_DUYET_KQ_DEN.HasValue)
            {
                list.Add((x) => x.NGAY_DUYET_KQ <= NGAY_DUYET_KQ_DEN);
            }
            // Example: GIA_GOI_THAU_TU 100 with GIA_GOI_THAU_DEN 500 adds GIA_GOI_THAU >= 100 and
            // GIA_GOI_THAU <= 500. Giving only the first leaves the range open above.
            if (GIA_GOI_THAU_TU.HasValue)
            {
                list.Add((x) => x.GIA_GOI_THAU >= GIA_GOI_THAU_TU);
            }
            if (GIA_GOI_THAU_DEN.HasValue)
            {
                list.Add((x) => x.GIA_GOI_THAU <= GIA_GOI_THAU_DEN);
            }
            if (GIA_TRUNG_THAU_TU.HasValue)
            {
                list.Add((x) => x.GIA_TRUNG_THAU >= GIA_TRUNG_THAU_TU);
            }
            if (GIA_TRUNG_THAU_DEN.HasValue)
            {
                list.Add((x) => x.GIA_TRUNG_THAU <= GIA_TRUNG_THAU_DEN);
            }
            // MA_TINH, MA_HUYEN and MA_XA each match exactly and are added independently, so
            // setting one does not require the others.
            if (!string.IsNullOrWhiteSpace(MA_TINH))
            {
                list.Add((x) => x.MA_TINH == MA_TINH);
            }
            if (!string.IsNullOrWhiteSpace(MA_HUYEN))
            {
                list.Add((x) => x.MA_HUYEN == MA_HUYEN);
            }
            if (!string.IsNullOrWhiteSpace(MA_XA))
            {
                list.Add((x) => x.MA_XA == MA_XA);
            }

            return list;
        }
    }
}
