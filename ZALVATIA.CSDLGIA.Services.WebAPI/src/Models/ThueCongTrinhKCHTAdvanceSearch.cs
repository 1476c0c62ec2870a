/*
 * Builds filter expressions over ThueCongTrinhKCHTDTO rows from the fields of a search request,
 * adding one predicate for each field that is set. Non-nullable int fields treat 0 as unset,
 * nullable fields treat null as unset, and string fields treat null or empty (or whitespace, for
 * some) as unset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.CSDLGIA.Services.WebAPI;
namespace ZALVATIA.CSDLGIA.Services.WebAPI.Models
{
    public class ThueCongTrinhKCHTAdvanceSearch : IAdvanceSearch<ThueCongTrinhKCHTDTO>
    {
        /// <summary>
        /// Compared against the rows' BANGGIA_QUYETDINH_ID, not a key of the row itself.
        /// </summary>
        public int ID { get; set; }
        // neu truyen ID == 0 thi không where theo ID
        public DateTime? NGAYTAO { get; set; }

        public string TEN_CONG_TRINH { get; set; }

        public DateTime? HIEU_LUC_TU { get; set; }

        public string MA_DIA_BAN { get; set; }

        public DateTime? HIEU_LUC_DEN { get; set; }

        // nguoi dung co the truyen chi tu hoac chi den 
        public decimal? GIA_CHO_THUE_TU { get; set; }
        public decimal? GIA_CHO_THUE_DEN { get; set; }

        /// <summary>
        /// These ids are non-nullable, so 0 means no filter and a row with id 0 cannot be selected
        /// by them.
        /// </summary>
        public int LINH_VUC_ID { get; set; }

        public int LOAI_CONG_TRINH_ID { get; set; }
        public string MA_TINH { get; set; }
        public string MA_HUYEN { get; set; }

        public string MA_XA { get; set; }

        public List<Expression<Func<ThueCongTrinhKCHTDTO, bool>>> GetPredicates()
        {

            var predicates = new List<Expression<Func<ThueCongTrinhKCHTDTO, bool>>>();
            // int.ToString never returns null or "", so only an ID of 0 skips the filter. For
            // example, ID=5 adds BANGGIA_QUYETDINH_ID == 5.
            if ((this.ID.ToString() ?? "") != "")
            {
                if ((this.ID.ToString() ?? "") != "0")
                {
                    predicates.Add(x => x.BANGGIA_QUYETDINH_ID == this.ID);
                }
            }


            if (!string.IsNullOrEmpty(this.TEN_CONG_TRINH))
            {
                predicates.Add(x => x.TEN_CONG_TRINH.Contains(this.TEN_CONG_TRINH));
            }


            // A row passes only if its own validity period lies inside the requested window. For a
            // request from 1 to 31, a row from 5 to 20 matches, and a row from 5 to 40 does not.
            if (this.HIEU_LUC_DEN.HasValue)
            {
                predicates.Add(x => x.HIEU_LUC_DEN <= HIEU_LUC_DEN);
            }
            if (this.HIEU_LUC_TU.HasValue)
            {
                predicates.Add(x => x.HIEU_LUC_TU >= HIEU_LUC_TU);

            }
            // Substring match on the area code, skipped for whitespace-only input.
            if (!string.IsNullOrWhiteSpace(this.MA_DIA_BAN))
            {
                predicates.Add(x => x.MA_DIA_BAN.Contains(this.MA_DIA_BAN));
            }
            // Inclusive price bounds, which may be set together or alone.
            if (this.GIA_CHO_THUE_TU.HasValue)
            {
                predicates.Add(x => x.GIA_CHO_THUE >= GIA_CHO_THUE_TU);

            }
            if (this.GIA_CHO_THUE_DEN.HasValue)
            {
                predicates.Add(x => x.GIA_CHO_THUE <= GIA_CHO_THUE_DEN);

            }

            if (this.LINH_VUC_ID != 0)
            {
                predicates.Add(x => x.LINH_VUC_ID == LINH_VUC_ID);
            }
            if (this.LOAI_CONG_TRINH_ID != 0)
            {
                predicates.Add(x => x.LOAI_CONG_TRINH_ID == LOAI_CONG_TRINH_ID);
            }


            // Exact code matches; whitespace-only codes are ignored.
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



            // Empty when no field is set.
            return predicates;
        }
    }
}
