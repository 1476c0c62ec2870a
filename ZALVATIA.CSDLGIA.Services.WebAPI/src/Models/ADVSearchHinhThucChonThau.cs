/*
 * Collects expression-tree conditions on HinhThucChonThauDTO from the search fields that were
 * filled in, and returns an empty list for an empty search. Text fields use case-insensitive
 * substring matching and numeric fields use exact matching. The two creation dates form a range
 * that covers whole days.
 */
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.CSDLGIA.Services.WebAPI.Models;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Models
{
    public class ADVSearchHinhThucChonThau : IAdvanceSearch<HinhThucChonThauDTO>
    {
        public int ID { get; set; }
        public string TEN_HINH_THUC { get; set; }
        public string MA_HINH_THUC { get; set; }
        public int? TRANG_THAI { get; set; }
        public int? NGUOI_TAO { get; set; }
        public DateTime? NGAY_TAO_TU { get; set; }
        public DateTime? NGAY_TAO_DEN { get; set; }
        public List<Expression<Func<HinhThucChonThauDTO, bool>>> GetPredicates()
        {
            var predicates = new List<Expression<Func<HinhThucChonThauDTO, bool>>>();

            // The ID always prints as digits, so 0 is the only value that skips the filter.
            if ((this.ID.ToString() ?? "") != "")
            {
                if ((this.ID.ToString() ?? "") != "0")
                {
                    predicates.Add(x => x.Id == this.ID);
                }
            }

            if ((this.TEN_HINH_THUC ?? "") != "")
            {
                if ((this.TEN_HINH_THUC ?? "") != "0")
                {
                    // A row whose name is null becomes "" through + "" and never contains a
                    // non-empty search term.
                    predicates.Add(x => (x.TEN_HINH_THUC + "").ToLower().IndexOf(this.TEN_HINH_THUC.ToLower()) >= 0);
                }
            }
            if ((this.MA_HINH_THUC ?? "") != "")
            {
                if ((this.MA_HINH_THUC ?? "") != "0")
                {
                    predicates.Add(x => (x.MA_HINH_THUC + "").ToLower().IndexOf(this.MA_HINH_THUC.ToLower()) >= 0);
                }
            }
            if (TRANG_THAI != null)
            {
                predicates.Add(x => x.TRANG_THAI == this.TRANG_THAI);
            }
            // A creator of 0 is treated like null and adds nothing.
            if (NGUOI_TAO != null && NGUOI_TAO != 0)
            {
                predicates.Add(x => x.NGUOI_TAO == this.NGUOI_TAO);
            }
            if (NGAY_TAO_TU != null)
            {
                // The start bound is cut to midnight, so a start given with a time still takes in
                // the whole first day.
                var ngayTu = NGAY_TAO_TU.Value.Date;
                predicates.Add(x => x.NGAY_TAO >= ngayTu);
            }
            if (NGAY_TAO_DEN != null)
            {
                // Example: an end value of 08:30 on day D becomes midnight of D+1 minus 1 ms.
                // Copying it into a local fixes the bound at the time of this call.
                var ngayDen = NGAY_TAO_DEN.Value.AddDays(1).Date.AddMilliseconds(-1);
                predicates.Add(x => x.NGAY_TAO <= ngayDen);
            }
            return predicates;
        }
    }
}
