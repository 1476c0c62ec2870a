/*
 * Turns the PhuongPhapTDG search fields into expression-tree conditions on PhuongPhapTDGDTO. ID,
 * status and creator match exactly, and ID and creator are skipped when 0 or null. Code and name
 * match as lowercased substrings. Creation date is limited by an optional start and an inclusive
 * end day.
 */
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.CSDLGIA.Services.WebAPI.Models;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Models
{
    public class ADVSearchPhuongPhapTDG : IAdvanceSearch<PhuongPhapTDGDTO>
    {
        public int ID { get; set; }
        public string TEN_PHUONG_PHAP { get; set; }
        public string MA_PHUONG_PHAP { get; set; }
        public int? TRANG_THAI { get; set; }
        public int? NGUOI_TAO { get; set; }
        public DateTime? NGAY_TAO_TU { get; set; }
        public DateTime? NGAY_TAO_DEN { get; set; }
        public List<Expression<Func<PhuongPhapTDGDTO, bool>>> GetPredicates()
        {
            var predicates = new List<Expression<Func<PhuongPhapTDGDTO, bool>>>();

            // An ID of 0 prints as "0" and so applies no filter.
            if ((this.ID.ToString() ?? "") != "")
            {
                if ((this.ID.ToString() ?? "") != "0")
                {
                    predicates.Add(x => x.Id == this.ID);
                }
            }

            if ((this.MA_PHUONG_PHAP ?? "") != "")
            {
                if ((this.MA_PHUONG_PHAP ?? "") != "0")
                {
                    // A null code on a row becomes "" through + "" and so never matches a
                    // non-empty search term.
                    predicates.Add(x => (x.MA_PHUONG_PHAP + "").ToLower().IndexOf(this.MA_PHUONG_PHAP.ToLower()) >= 0);
                }
            }
            if ((this.TEN_PHUONG_PHAP ?? "") != "")
            {
                if ((this.TEN_PHUONG_PHAP ?? "") != "0")
                {
                    predicates.Add(x => (x.TEN_PHUONG_PHAP + "").ToLower().IndexOf(this.TEN_PHUONG_PHAP.ToLower()) >= 0);
                }
            }
            if (TRANG_THAI != null)
            {
                predicates.Add(x => x.TRANG_THAI == this.TRANG_THAI);
            }
            // Both null and 0 leave the creator unfiltered.
            if (NGUOI_TAO != null && NGUOI_TAO != 0)
            {
                predicates.Add(x => x.NGUOI_TAO == this.NGUOI_TAO);
            }

            if (NGAY_TAO_TU != null)
            {
                // The start keeps its time of day and is read from the property when the query
                // runs, so a start of 14:00 excludes rows created earlier that day.
                predicates.Add(x => x.NGAY_TAO >= NGAY_TAO_TU);
            }
            if (NGAY_TAO_DEN != null)
            {
                // The end of the range is midnight after the given day minus one millisecond. It
                // is held in a local so later changes to the property do not move it.
                var ngayDen = NGAY_TAO_DEN.Value.AddDays(1).Date.AddMilliseconds(-1);
                predicates.Add(x => x.NGAY_TAO <= ngayDen);
            }
            return predicates;
        }
    }
}
