/*
 * Turns the set criteria of a LoaiTaiSanTDGDTO search into a list of LINQ expression filters, one
 * per criterion, returned by GetPredicates. Code and name match as case-insensitive substrings,
 * and status and creator match by equality. The two creation dates bound an inclusive range of
 * whole days.
 */
using ZALVATIA.CSDLGIA.Data.Dto;
using System;
using System.Collections.Generic;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Models
{
    public class ADVSearchLoaiTaiSanTDG : IAdvanceSearch<LoaiTaiSanTDGDTO>
    {
        public int TDG_LOAI_TAI_SAN_ID { get; set; }
        public string TDG_MA_LOAI_TAI_SAN { get; set; }
        public string TDG_TEN_LOAI_TAI_SAN { get; set; }
        public DateTime? NGAY_TAO_TU { get; set; }
        public DateTime? NGAY_TAO_DEN { get; set; }

        public Int32? NGUOI_TAO { get; set; }

        public Int32? TRANG_THAI { get; set; }
        public List<System.Linq.Expressions.Expression<Func<LoaiTaiSanTDGDTO, bool>>> GetPredicates()
        {
            List<System.Linq.Expressions.Expression<Func<LoaiTaiSanTDGDTO, bool>>> predicates = new List<System.Linq.Expressions.Expression<Func<LoaiTaiSanTDGDTO, bool>>>();

            // Null, empty and the text "0" add no filter, since appending "" maps null to "".
            if ((this.TDG_MA_LOAI_TAI_SAN + "") != "")
            {
                if ((this.TDG_MA_LOAI_TAI_SAN + "") != "0")
                {
                    // When run in memory, a row whose code is null is read as "" and so never
                    // contains the non-empty search text.
                    predicates.Add(x => (x.TDG_MA_LOAI_TAI_SAN + "").ToLower().IndexOf(this.TDG_MA_LOAI_TAI_SAN.ToLower()) >= 0);
                }
            }

            if ((this.TDG_TEN_LOAI_TAI_SAN + "") != "")
            {
                if ((this.TDG_TEN_LOAI_TAI_SAN + "") != "0")
                {
                    predicates.Add(x => (x.TDG_TEN_LOAI_TAI_SAN + "").ToLower().IndexOf(this.TDG_TEN_LOAI_TAI_SAN.ToLower()) >= 0);
                }
            }

            if (this.NGAY_TAO_TU != null)
            {
                // Only the date part is kept, so a start of 10:30 still admits rows created at
                // 08:00 that day.
                DateTime ngayTu = this.NGAY_TAO_TU.Value.Date;
                predicates.Add(x => x.NGAY_TAO >= ngayTu);
            }
            if (this.NGAY_TAO_DEN != null)
            {
                // The bound is the next day's midnight minus one millisecond, so an end of 15:00
                // yields 23:59:59.999 of the same day.
                DateTime ngayDen = this.NGAY_TAO_DEN.Value.AddDays(1).Date.AddMilliseconds(-1);
                /*
                 * Cộng thêm 1 ngày
                 * Trừ đi 1 milisecond
                 */
                predicates.Add(x => x.NGAY_TAO <= ngayDen);
            }

            if (this.TRANG_THAI != null)
            {
                // Any non-null status, 0 included, becomes an equality filter.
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
