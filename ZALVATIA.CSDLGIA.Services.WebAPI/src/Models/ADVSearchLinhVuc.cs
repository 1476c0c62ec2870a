/*
 * Turns the filled-in search fields into a list of filter expressions over LinhVucDTO, one per
 * field in use. A field that is null, empty or the sentinel "0" adds nothing, so a blank search
 * returns an empty list. The lambdas capture this object and read its properties when they are
 * evaluated. The end-of-day bound is different: it is fixed into a local when the list is built.
 */
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.CSDLGIA.Services.WebAPI.Models;
using System;
using System.Collections.Generic;
using System.Web;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Models
{
    public class ADVSearchLinhVuc : IAdvanceSearch<LinhVucDTO>
    {
        public string MA_LINH_VUC { get; set; }
        public string TEN_LINH_VUC { get; set; }
        public DateTime? NGAY_TAO_TU { get; set; }
        public DateTime? NGAY_TAO_DEN { get; set; }
        public int? NGUOI_TAO { get; set; }
        public int? TRANG_THAI { get; set; }
        public List<System.Linq.Expressions.Expression<Func<LinhVucDTO, bool>>> GetPredicates()
        {
            var predicates = new List<System.Linq.Expressions.Expression<Func<LinhVucDTO, bool>>>();
            if ((MA_LINH_VUC + "") != "")
            {
                // A code of "0" means no filter. Any other value matches rows whose code contains
                // it, ignoring case, so "ab" matches "XAB1". A null row code is read as empty
                // text.
                if ((MA_LINH_VUC + "") != "0")
                    predicates.Add(x => (x.MA_LINH_VUC + "").ToLower().IndexOf(MA_LINH_VUC.ToLower()) >= 0);
            }
            if ((TEN_LINH_VUC + "") != "")
            {
                if ((TEN_LINH_VUC + "") != "0")
                    predicates.Add(x => (x.TEN_LINH_VUC + "").ToLower().IndexOf(TEN_LINH_VUC.ToLower()) >= 0);
            }
            if (NGAY_TAO_TU != null)
                predicates.Add(x => x.NGAY_TAO >= NGAY_TAO_TU);
            if (NGAY_TAO_DEN != null)
            {
                // Moves the end date to the last millisecond of its day, so 15:30 becomes
                // 23:59:59.999 and rows created any time that day still match.
                var ngayDen = NGAY_TAO_DEN.Value.AddDays(1).Date.AddMilliseconds(-1);
                predicates.Add(x => x.NGAY_TAO <= ngayDen);
            }
            if (TRANG_THAI != null)
                predicates.Add(x => x.TRANG_THAI == TRANG_THAI);
            if (NGUOI_TAO != null)
            {
                // A creator id of 0 is treated the same as no value.
                if (NGUOI_TAO != 0)
                    predicates.Add(x => x.NGUOI_TAO == NGUOI_TAO);
            }
            return predicates;
        }
    }
}
