/*
 * Builds a list of LINQ expression filters over NhomTaiSanDTO from whichever criteria are set, one
 * expression per criterion. The id and text fields are skipped when zero, blank or "0". The dates
 * bound NGAY_TAO, with the end widened to its last millisecond.
 */
using ZALVATIA.CSDLGIA.Data.Dto;
using System;
using System.Collections.Generic;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Models
{
    public class ADVSearchNhomTaiSan : IAdvanceSearch<NhomTaiSanDTO>
    {
        public int NHOM_TAI_SAN_ID { get; set; }
        public string MA_NHOM_TAI_SAN { get; set; }
        public string TEN_NHOM_TAI_SAN { get; set; }
        public DateTime? NGAY_TAO_TU { get; set; }
        public DateTime? NGAY_TAO_DEN { get; set; }

        public Int32? NGUOI_TAO { get; set; }
        public Int32? TRANG_THAI { get; set; }

        public List<System.Linq.Expressions.Expression<Func<NhomTaiSanDTO, bool>>> GetPredicates()
        {
            List<System.Linq.Expressions.Expression<Func<NhomTaiSanDTO, bool>>> predicates = new List<System.Linq.Expressions.Expression<Func<NhomTaiSanDTO, bool>>>();


            // Since the id is a plain int, the first test always passes, and the second makes 0
            // mean no id filter.
            if ((this.NHOM_TAI_SAN_ID + "") != "")
            {
                if ((this.NHOM_TAI_SAN_ID + "") != "0")
                {
                    predicates.Add(x => x.NHOM_TAI_SAN_ID == this.NHOM_TAI_SAN_ID);
                }
            }


            // A blank code and the literal "0" are both ignored; otherwise, rows whose code
            // contains the search text, ignoring case, pass.
            if ((this.MA_NHOM_TAI_SAN + "") != "")
            {
                if ((this.MA_NHOM_TAI_SAN + "") != "0")
                {
                    predicates.Add(x => (x.MA_NHOM_TAI_SAN + "").ToLower().IndexOf(this.MA_NHOM_TAI_SAN.ToLower()) >= 0);
                }
            }

            if ((this.TEN_NHOM_TAI_SAN + "") != "")
            {
                if ((this.TEN_NHOM_TAI_SAN + "") != "0")
                {
                    predicates.Add(x => (x.TEN_NHOM_TAI_SAN + "").ToLower().IndexOf(this.TEN_NHOM_TAI_SAN.ToLower()) >= 0);
                }
            }

            if (this.NGAY_TAO_TU != null)
            {
                // The raw start value is compared with its time included, so a start of 10:30
                // drops earlier rows from that day.
                predicates.Add(x => x.NGAY_TAO >= NGAY_TAO_TU);
            }
            if (this.NGAY_TAO_DEN != null)
            {
                // This pushes the bound to the last millisecond of the end day, so 15:00 becomes
                // 23:59:59.999.
                DateTime ngayDen = this.NGAY_TAO_DEN.Value.AddDays(1).Date.AddMilliseconds(-1);

                predicates.Add(x => x.NGAY_TAO <= ngayDen);
            }

            if (this.TRANG_THAI != null)
            {
                predicates.Add(x => x.TRANG_THAI == this.TRANG_THAI);
            }
            // Null and 0 both skip the creator filter.
            if (this.NGUOI_TAO != null && this.NGUOI_TAO != 0)
            {
                predicates.Add(x => x.NGUOI_TAO == this.NGUOI_TAO);
            }

            return predicates;
        }
    }
}
