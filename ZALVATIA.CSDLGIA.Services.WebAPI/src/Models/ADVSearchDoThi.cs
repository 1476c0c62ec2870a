/*
 * Turns whichever criteria are set on this request into a list of LINQ expression filters over
 * LoaiDoThiDTO, returned by GetPredicates. Each criterion adds at most one expression, so a
 * request with nothing set yields an empty list. Text becomes a case-insensitive substring match,
 * and the creation dates become an inclusive range of whole days.
 */
using ZALVATIA.CSDLGIA.Data.Dto;
using System;
using System.Collections.Generic;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Models
{
    public class ADVSearchDoThi : IAdvanceSearch<LoaiDoThiDTO>
    {
        public int LOAI_DOTHI_ID { get; set; }
        public string MA_LOAI_DOTHI { get; set; }
        public string TEN_LOAI_DOTHI { get; set; }
        public DateTime? NGAY_TAO_TU { get; set; }
        public DateTime? NGAY_TAO_DEN { get; set; }

        public Int32? NGUOI_TAO { get; set; }

        public Int32? TRANG_THAI { get; set; }

        public List<System.Linq.Expressions.Expression<Func<LoaiDoThiDTO, bool>>> GetPredicates()
        {
            List<System.Linq.Expressions.Expression<Func<LoaiDoThiDTO, bool>>> predicates = new List<System.Linq.Expressions.Expression<Func<LoaiDoThiDTO, bool>>>();

            // An int with "" appended is never empty, so only the inner test counts: an id of 0
            // adds no filter.
            if ((this.LOAI_DOTHI_ID + "") != "")
            {
                if ((this.LOAI_DOTHI_ID + "") != "0")
                {
                    predicates.Add(x => x.LOAI_DOTHI_ID == this.LOAI_DOTHI_ID);
                }
            }




            // Appending "" turns null into "", so null, empty and exactly "0" all skip this
            // criterion.
            if ((this.MA_LOAI_DOTHI + "") != "")
            {
                if ((this.MA_LOAI_DOTHI + "") != "0")
                {
                    predicates.Add(x => (x.MA_LOAI_DOTHI + "").ToLower().IndexOf(this.MA_LOAI_DOTHI.ToLower()) >= 0);
                }
            }

            if ((this.TEN_LOAI_DOTHI + "") != "")
            {
                if ((this.TEN_LOAI_DOTHI + "") != "0")
                {
                    predicates.Add(x => (x.TEN_LOAI_DOTHI + "").ToLower().IndexOf(this.TEN_LOAI_DOTHI.ToLower()) >= 0);
                }
            }

            if (this.NGAY_TAO_TU != null)
            {
                // Truncating to midnight keeps records created earlier on the start day.
                DateTime ngayTu = this.NGAY_TAO_TU.Value.Date;
                predicates.Add(x => x.NGAY_TAO >= ngayTu);
            }
            if (this.NGAY_TAO_DEN != null)
            {
                // Example: 15:00 on the end day becomes 00:00 of the next day, then 23:59:59.999
                // of the end day.
                DateTime ngayDen = this.NGAY_TAO_DEN.Value.AddDays(1).Date.AddMilliseconds(-1);
                /*
                 * Cộng thêm 1 ngày
                 * Trừ đi 1 milisecond
                 */
                predicates.Add(x => x.NGAY_TAO <= ngayDen);
            }




            if (this.TRANG_THAI != null)
            {
                predicates.Add(x => x.TRANG_THAI == this.TRANG_THAI);
            }

            // A creator of 0 counts as unset, unlike TRANG_THAI, where 0 still filters.
            if (this.NGUOI_TAO != null && this.NGUOI_TAO != 0)
            {
                predicates.Add(x => x.NGUOI_TAO == this.NGUOI_TAO);
            }

            return predicates;
        }
    }
}
