/*
 * Builds the condition list for PhanLoaiRung searches. Code and name are substring matches, status
 * and creator are exact matches, and creation date is an inclusive day range. It has no ID field,
 * and it returns an empty list when nothing is set.
 */
using ZALVATIA.CSDLGIA.Data.Dto;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Models
{
    public class ADVSearchPhanLoaiRung : IAdvanceSearch<PhanLoaiRungDTO>
    {
        public string MA_PHANLOAI_RUNG { get; set; }
        public string TEN_PHANLOAI_RUNG { get; set; }
        public int? TRANG_THAI { get; set; }
        public int? NGUOI_TAO { get; set; }
        public DateTime? NGAY_TAO_TU { get; set; }
        public DateTime? NGAY_TAO_DEN { get; set; }

        public List<Expression<Func<PhanLoaiRungDTO, bool>>> GetPredicates()
        {
            var predicates = new List<Expression<Func<PhanLoaiRungDTO, bool>>>();
            // A code that is null, empty or exactly "0" adds no condition; otherwise it is
            // compared in lowercase as a substring.
            if ((this.MA_PHANLOAI_RUNG ?? "") != "")
            {
                if ((this.MA_PHANLOAI_RUNG ?? "") != "0")
                {
                    predicates.Add(x => (x.MA_PHANLOAI_RUNG + "").ToLower().IndexOf(this.MA_PHANLOAI_RUNG.ToLower()) >= 0);
                }
            }

            if ((this.TEN_PHANLOAI_RUNG ?? "") != "")
            {
                if ((this.TEN_PHANLOAI_RUNG ?? "") != "0")
                {
                    predicates.Add(x => (x.TEN_PHANLOAI_RUNG + "").ToLower().IndexOf(this.TEN_PHANLOAI_RUNG.ToLower()) >= 0);
                }
            }
            // The lambda captures this, so status is read when the query is evaluated.
            if (TRANG_THAI != null)
            {
                predicates.Add(x => x.TRANG_THAI == this.TRANG_THAI);
            }
            // A creator id of 0 counts as unset.
            if (NGUOI_TAO != null && NGUOI_TAO != 0)
            {
                predicates.Add(x => x.NGUOI_TAO == this.NGUOI_TAO);
            }
            if (NGAY_TAO_TU != null)
            {
                // The start drops its time to midnight and is held in a local, fixed at the time
                // of this call.
                var ngayTu = NGAY_TAO_TU.Value.Date;
                predicates.Add(x => x.NGAY_TAO >= ngayTu);
            }
            if (NGAY_TAO_DEN != null)
            {
                // The end moves to 23:59:59.999 of its own day, so a range from day D to day D
                // covers all of D.
                var ngayDen = NGAY_TAO_DEN.Value.AddDays(1).Date.AddMilliseconds(-1);
                predicates.Add(x => x.NGAY_TAO <= ngayDen);
            }
            return predicates;
        }
    }
}
