/*
 * Produces the LINQ predicates for an advanced search over TuoiCayDTO. GetPredicates reads only
 * the code, name, status, creator and the two creation-date bounds. For each one that is set, it
 * adds a case-insensitive contains test, an equality test, or one side of a range inclusive over
 * whole days.
 */
using ZALVATIA.CSDLGIA.Data.Dto;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Web;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Models
{
    public class ADVSearchTuoiCay : IAdvanceSearch<TuoiCayDTO>
    {
        public int Id { get; set; }
        public int TUOI_RUNG_ID { get; set; }
        public string MA_TUOI_RUNG { get; set; }
        public string TEN_TUOI_RUNG { get; set; }
        public string GHI_CHU { get; set; }
        public int? TRANG_THAI { get; set; }
        public int? NGUOI_TAO { get; set; }
        public DateTime? NGAY_TAO_TU { get; set; }
        public DateTime? NGAY_TAO_DEN { get; set; }
        public List<Expression<Func<TuoiCayDTO, bool>>> GetPredicates()
        {
            var predicates = new List<Expression<Func<TuoiCayDTO, bool>>>();
            //Noi dung filter
            if (("" + MA_TUOI_RUNG) != "")
            {
                // A null string gives "" and is skipped; the search text "0" is skipped as well.
                if (("" + MA_TUOI_RUNG) != "0")
                {
                    // Both the column and the search text are lowered, and a null column is read
                    // as empty, so the search matches anywhere in the code.
                    predicates.Add(x => (x.MA_TUOI_RUNG + "").ToLower().IndexOf((this.MA_TUOI_RUNG.ToLower())) >= 0);
                }
            }
            if (("" + TEN_TUOI_RUNG) != "")
            {
                if (("" + TEN_TUOI_RUNG) != "0")
                {
                    predicates.Add(x => (x.TEN_TUOI_RUNG + "").ToLower().IndexOf((this.TEN_TUOI_RUNG.ToLower())) >= 0);
                }
            }
            if (TRANG_THAI != null)
            {
                // A status of 0 is kept as a criterion; only null skips it.
                predicates.Add(x => x.TRANG_THAI == this.TRANG_THAI);
            }
            if (NGUOI_TAO != null)
            {
                // 0 is treated like null, so no creator filter is added.
                if (NGUOI_TAO != 0)
                {
                    predicates.Add(x => x.NGUOI_TAO == this.NGUOI_TAO);
                }
            }
            if (NGAY_TAO_TU.HasValue)
            {
                // Midnight of the start day, so rows from earlier on that same day are included.
                DateTime ngayTu = NGAY_TAO_TU.Value.Date;

                predicates.Add(x => x.NGAY_TAO >= ngayTu);
            }
            if (NGAY_TAO_DEN.HasValue)
            {
                // Last millisecond of the end day: D at 08:00 becomes D 23:59:59.999. Together
                // with ngayTu, this makes both bounds inclusive over whole days.
                DateTime ngayDen = NGAY_TAO_DEN.Value.AddDays(1).Date.AddMilliseconds(-1);

                predicates.Add(x => x.NGAY_TAO <= ngayDen);
            }
            // The list is empty when no criterion is set.
            return predicates;
        }

    }
}
