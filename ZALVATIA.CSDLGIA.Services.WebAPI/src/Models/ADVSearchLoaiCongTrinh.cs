/*
 * Builds the list of filter expressions over LoaiCongTrinhDTO from the optional search fields,
 * adding one expression for each field that is set. Null, empty and "0" text values, null dates
 * and statuses, and a null or 0 creator add nothing. Code and name filters are case-insensitive
 * substring matches. Creation dates form an inclusive range.
 */
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.CSDLGIA.Services.WebAPI.Models;
using System;
using System.Collections.Generic;
using System.Web;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Models
{
    public class ADVSearchLoaiCongTrinh : IAdvanceSearch<LoaiCongTrinhDTO>
    {
        public string MA_CONG_TRINH { get; set; }
        public string TEN_CONG_TRINH { get; set; }
        public DateTime? NGAY_TAO_TU { get; set; }
        public DateTime? NGAY_TAO_DEN { get; set; }
        public int? NGUOI_TAO { get; set; }
        public int? TRANG_THAI { get; set; }
        public List<System.Linq.Expressions.Expression<Func<LoaiCongTrinhDTO, bool>>> GetPredicates()
        {
            var predicates = new List<System.Linq.Expressions.Expression<Func<LoaiCongTrinhDTO, bool>>>();
            if ((MA_CONG_TRINH + "") != "")
            {
                // "0" is treated as no filter. Otherwise the row's code, with null read as empty,
                // must contain the value in any case.
                if ((MA_CONG_TRINH + "") != "0")
                    predicates.Add(x => (x.MA_CONG_TRINH + "").ToLower().IndexOf(MA_CONG_TRINH.ToLower()) >= 0);
            }
            if ((TEN_CONG_TRINH + "") != "")
            {
                if ((TEN_CONG_TRINH + "") != "0")
                    predicates.Add(x => (x.TEN_CONG_TRINH + "").ToLower().IndexOf(TEN_CONG_TRINH.ToLower()) >= 0);
            }
            // The start bound keeps its time part, so rows created earlier that same day are
            // excluded.
            if (NGAY_TAO_TU != null)
                predicates.Add(x => x.NGAY_TAO >= NGAY_TAO_TU);
            if (NGAY_TAO_DEN != null)
            {
                // The end bound runs to 23:59:59.999 of its day, so a value of 09:00 still
                // includes rows created that evening.
                var ngayDen = NGAY_TAO_DEN.Value.AddDays(1).Date.AddMilliseconds(-1);
                predicates.Add(x => x.NGAY_TAO <= ngayDen);
            }
            if (TRANG_THAI != null)
                predicates.Add(x => x.TRANG_THAI == TRANG_THAI);
            if (NGUOI_TAO != null)
            {
                // Creator 0 adds no filter, just like null.
                if (NGUOI_TAO != 0)
                    predicates.Add(x => x.NGUOI_TAO == NGUOI_TAO);
            }
            return predicates;
        }
    }
}
