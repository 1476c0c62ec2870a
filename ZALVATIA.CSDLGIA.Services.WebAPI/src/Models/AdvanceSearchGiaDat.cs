/*
 * Builds filter expressions over GiaDatDTO from a search request, adding one for each field that
 * holds a value. It turns NGAY_TAO_TU and NGAY_TAO_DEN into an inclusive range on the record's
 * NGAY_TAO. Several fields test HasValue or != 0 directly rather than going through text, so for
 * NHOM_DAT_ID and NGUOI_TAO a value of 0 still filters.
 */
using ZALVATIA.CSDLGIA.Data.Dto;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Web;


namespace ZALVATIA.CSDLGIA.Services.WebAPI.Models
{
    public class AdvanceSearchGiaDat : IAdvanceSearch<GiaDatDTO>
    {

		public int ID { get; set; }
		public int? NHOM_DAT_ID { get; set; }
		public string MA_GIA_DAT { get; set; }
		public string TEN_GIA_DAT { get; set; }
		public string MO_TA { get; set; }
		public int? TRANG_THAI { get; set; }
		public int? NGUOI_TAO { get; set; }
		public DateTime? NGAY_TAO { get; set; }

		public DateTime? NGAY_TAO_TU { get; set; }
		public DateTime? NGAY_TAO_DEN { get; set; }

        public List<Expression<Func<GiaDatDTO, bool>>> GetPredicates()
        {
            var predicates = new List<Expression<Func<GiaDatDTO, bool>>>();

            if (ID != 0)
                predicates.Add(x => x.Id == ID);
           
            if (NHOM_DAT_ID.HasValue)
                predicates.Add(x => x.NHOM_DAT_ID == NHOM_DAT_ID);

            if ((MA_GIA_DAT + "") != "")
            {
                if ((MA_GIA_DAT + "") != "0")
                    predicates.Add(x => (x.MA_GIA_DAT + "").ToLower().IndexOf(MA_GIA_DAT.ToLower()) >= 0);
            }
            if ((TEN_GIA_DAT + "") != "")
            {
                if ((TEN_GIA_DAT + "") != "0")
                    predicates.Add(x => (x.TEN_GIA_DAT + "").ToLower().IndexOf(TEN_GIA_DAT.ToLower()) >= 0);
            }            
            // TRANG_THAI still uses the text check, so both null and 0 add nothing here.
            if ((TRANG_THAI + "") != "")
            {
                if ((TRANG_THAI + "") != "0")
                    predicates.Add(x => x.TRANG_THAI == TRANG_THAI);
            }
            if (NGUOI_TAO.HasValue)
                predicates.Add(x => x.NGUOI_TAO == NGUOI_TAO);
            
            if (NGAY_TAO_TU.HasValue)
                predicates.Add(x => x.NGAY_TAO >= NGAY_TAO_TU);

            if (NGAY_TAO_DEN.HasValue)
            {
                // Moves the bound to the last millisecond of its day: a time of 15:30 becomes
                // 23:59:59.999 on the same day, so every record from that day passes the <= test.
                // ngayDen is fixed now, so later changes to NGAY_TAO_DEN do not affect this
                // filter, and a value on the last day DateTime can hold makes AddDays(1) throw.
                var ngayDen = NGAY_TAO_DEN.Value.AddDays(1).Date.AddMilliseconds(-1);
                predicates.Add(x => x.NGAY_TAO <= ngayDen);
            }


            return predicates;
        }
    }
}
