/*
 * Collects LINQ expression filters over LoaiXaDTO from the criteria set on a search request.
 * GetPredicates checks each criterion in turn and appends at most one expression for it. The id
 * and creator must be non-zero to count, and text fields must be non-blank and not "0". Status and
 * the date bounds count whenever they are non-null.
 */
using ZALVATIA.CSDLGIA.Data.Dto;
using System;
using System.Collections.Generic;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Models
{
    public class ADVSearchLoaiXa : IAdvanceSearch<LoaiXaDTO>
    {
        public int LOAI_XA_ID { get; set; }
        public string MA_LOAI_XA { get; set; }
        public string TEN_LOAI_XA { get; set; }
        public DateTime? NGAY_TAO_TU { get; set; }
        public DateTime? NGAY_TAO_DEN { get; set; }

        public Int32? NGUOI_TAO { get; set; }

        public Int32? TRANG_THAI { get; set; }
        public List<System.Linq.Expressions.Expression<Func<LoaiXaDTO, bool>>> GetPredicates()
        {
            List<System.Linq.Expressions.Expression<Func<LoaiXaDTO, bool>>> predicates = new List<System.Linq.Expressions.Expression<Func<LoaiXaDTO, bool>>>();

            // The outer test cannot fail for an int, and the inner one treats the default id 0 as
            // no filter.
            if ((this.LOAI_XA_ID + "") != "")
            {
                if ((this.LOAI_XA_ID + "") != "0")
                {
                    predicates.Add(x => x.LOAI_XA_ID == this.LOAI_XA_ID);
                }
            }



            if ((this.MA_LOAI_XA + "") != "")
            {
                if ((this.MA_LOAI_XA + "") != "0")
                {
                    // This is a case-insensitive contains: "xa" matches both "XA01" and "mxa".
                    predicates.Add(x => (x.MA_LOAI_XA + "").ToLower().IndexOf(this.MA_LOAI_XA.ToLower()) >= 0);
                }
            }

            if ((this.TEN_LOAI_XA + "") != "")
            {
                if ((this.TEN_LOAI_XA + "") != "0")
                {
                    predicates.Add(x => (x.TEN_LOAI_XA + "").ToLower().IndexOf(this.TEN_LOAI_XA.ToLower()) >= 0);
                }
            }

            if (this.NGAY_TAO_TU != null)
            {
                // ngayTu is a local computed here, so the expression keeps this midnight value
                // even if NGAY_TAO_TU changes later.
                DateTime ngayTu = this.NGAY_TAO_TU.Value.Date;
                predicates.Add(x => x.NGAY_TAO >= ngayTu);
            }
            if (this.NGAY_TAO_DEN != null)
            {
                DateTime ngayDen = this.NGAY_TAO_DEN.Value.AddDays(1).Date.AddMilliseconds(-1);
                /*
                 * Cộng thêm 1 ngày
                 * Trừ đi 1 milisecond
                 */
                predicates.Add(x => x.NGAY_TAO <= ngayDen);
            }

            if (this.TRANG_THAI != null)
            {
                // This lambda reads this.TRANG_THAI when it is evaluated, so changing the property
                // before the query runs changes the filter.
                predicates.Add(x => x.TRANG_THAI == this.TRANG_THAI);
            }
            if (this.NGUOI_TAO != null && this.NGUOI_TAO != 0)
            {
                predicates.Add(x => x.NGUOI_TAO == this.NGUOI_TAO);
            }

            return predicates;
        }
    }
}
