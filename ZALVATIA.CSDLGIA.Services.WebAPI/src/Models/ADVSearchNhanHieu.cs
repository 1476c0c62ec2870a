/*
 * Builds the LINQ expression filters for a NhanHieuDTO search from the criteria set on the
 * request, and GetPredicates returns them as a list. LOAI_XE, MA_NHAN_HIEU and TEN_NHAN_HIEU match
 * as case-insensitive substrings, status and creator match by equality, and the two dates bound
 * the creation time.
 */
using ZALVATIA.CSDLGIA.Data.Dto;
using System;
using System.Collections.Generic;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Models
{
    public class ADVSearchNhanHieu : IAdvanceSearch<NhanHieuDTO>
    {
        public string LOAI_XE { get; set; }
        public string MA_NHAN_HIEU { get; set; }
        public string TEN_NHAN_HIEU { get; set; }
        public DateTime? NGAY_TAO_TU { get; set; }
        public DateTime? NGAY_TAO_DEN { get; set; }
        public Int32? NGUOI_TAO { get; set; }
       
        public Int32? TRANG_THAI { get; set; }
        public List<System.Linq.Expressions.Expression<Func<NhanHieuDTO, bool>>> GetPredicates()
        {
            List<System.Linq.Expressions.Expression<Func<NhanHieuDTO, bool>>> predicates = new List<System.Linq.Expressions.Expression<Func<NhanHieuDTO, bool>>>();

            // A null, empty or "0" value leaves LOAI_XE out of the search.
            if ((this.LOAI_XE + "") != "")
            {
                if ((this.LOAI_XE + "") != "0")
                {
                    predicates.Add(x => (x.LOAI_XE + "").ToLower().IndexOf(this.LOAI_XE.ToLower()) >= 0);
                }
            }

            if ((this.MA_NHAN_HIEU + "") != "")
            {
                if ((this.MA_NHAN_HIEU + "") != "0")
                {
                    predicates.Add(x => (x.MA_NHAN_HIEU + "").ToLower().IndexOf(this.MA_NHAN_HIEU.ToLower()) >= 0);
                }
            }

            if ((this.TEN_NHAN_HIEU + "") != "")
            {
                if ((this.TEN_NHAN_HIEU + "") != "0")
                {
                    predicates.Add(x => (x.TEN_NHAN_HIEU + "").ToLower().IndexOf(this.TEN_NHAN_HIEU.ToLower()) >= 0);
                }
            }

            if (this.NGAY_TAO_TU != null)
            {
                // Unlike the end bound, the start keeps its time part and is read from the
                // property when the query runs, so a start of 10:30 excludes rows created at 08:00
                // that day.
                predicates.Add(x => x.NGAY_TAO >= NGAY_TAO_TU);
            }
            if (this.NGAY_TAO_DEN != null)
            {
                // Example: an end of 15:00 becomes 23:59:59.999 of the same day, so the whole end
                // day is included.
                DateTime ngayDen = this.NGAY_TAO_DEN.Value.AddDays(1).Date.AddMilliseconds(-1);

                predicates.Add(x => x.NGAY_TAO <= ngayDen);
            }

            if (this.TRANG_THAI != null)
            {
                predicates.Add(x => x.TRANG_THAI == this.TRANG_THAI);
            }
            // Null and 0 both mean any creator.
            if (this.NGUOI_TAO != null && this.NGUOI_TAO != 0)
            {
                predicates.Add(x => x.NGUOI_TAO == this.NGUOI_TAO);
            }

            return predicates;
        }
    }
}
