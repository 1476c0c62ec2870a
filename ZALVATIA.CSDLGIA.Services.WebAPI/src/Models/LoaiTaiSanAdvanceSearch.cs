/*
 * Produces LINQ expression filters over LoaiTaiSanDTO from the criteria set on a search request,
 * and GetPredicates returns them as a list. The id, name, code and creator are skipped when blank
 * or zero. Status and the two creation-date bounds apply whenever they are non-null.
 */
using ZALVATIA.CSDLGIA.Data.Dto;
using System;
using System.Collections.Generic;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Models
{
    public class LoaiTaiSanAdvanceSearch : IAdvanceSearch<LoaiTaiSanDTO>
    {
        public Int32 LOAI_TAI_SAN_ID { get; set; }
        public String TEN_LOAI_TAI_SAN { get; set; }
        public String MA_LOAI_TAI_SAN { get; set; }
        public Nullable<Int32> TRANG_THAI { get; set; }
        public Nullable<Int32> NGUOI_TAO { get; set; }
        public Nullable<DateTime> NGAY_TAO { get; set; }
        public DateTime? NGAY_TAO_TU { get; set; }
        public DateTime? NGAY_TAO_DEN { get; set; }
        public List<System.Linq.Expressions.Expression<Func<LoaiTaiSanDTO, bool>>> GetPredicates()
        {
            List<System.Linq.Expressions.Expression<Func<LoaiTaiSanDTO, bool>>> predicates = new List<System.Linq.Expressions.Expression<Func<LoaiTaiSanDTO, bool>>>();


            // The outer test always passes for an int, and an id of 0 means no id filter.
            if ((this.LOAI_TAI_SAN_ID + "") != "")
            {
                if ((this.LOAI_TAI_SAN_ID + "") != "0")
                {
                    predicates.Add(x => x.LOAI_TAI_SAN_ID == this.LOAI_TAI_SAN_ID);
                }
            }
            if ((this.TEN_LOAI_TAI_SAN + "") != "")
            {
                if ((this.TEN_LOAI_TAI_SAN + "") != "0")
                {
                    // Lowercasing both sides gives a case-insensitive contains, so "ab" matches
                    // "xAB".
                    predicates.Add(x => (x.TEN_LOAI_TAI_SAN + "").ToLower().IndexOf(this.TEN_LOAI_TAI_SAN.ToLower()) >= 0);
                }
            }
            if ((this.MA_LOAI_TAI_SAN + "") != "")
            {
                if ((this.MA_LOAI_TAI_SAN + "") != "0")
                {
                    predicates.Add(x => (x.MA_LOAI_TAI_SAN + "").ToLower().IndexOf(this.MA_LOAI_TAI_SAN.ToLower()) >= 0);
                }
            }

            if (this.TRANG_THAI != null)
            {
                // Status filters whenever it is non-null, so 0 is a real value here, unlike for
                // the id and creator.
                predicates.Add(x => x.TRANG_THAI == this.TRANG_THAI);
            }
            // A null creator gives "" and a zero gives "0", so both skip the filter.
            if ((this.NGUOI_TAO + "") != "")
            {
                if ((this.NGUOI_TAO + "") != "0")
                {
                    predicates.Add(x => x.NGUOI_TAO == this.NGUOI_TAO);
                }
            }
            if (this.NGAY_TAO_TU != null)
            {
                // There is no truncation here, so a start of 10:30 excludes rows created earlier
                // that day.
                predicates.Add(x => x.NGAY_TAO >= this.NGAY_TAO_TU);
            }
            if (this.NGAY_TAO_DEN != null)
            {
                // Adding a day, taking its midnight and removing 1 ms turns an end of 15:00 into
                // 23:59:59.999 of the same day.
                DateTime ngayDen = this.NGAY_TAO_DEN.Value.AddDays(1).Date.AddMilliseconds(-1);
                predicates.Add(x => x.NGAY_TAO <= ngayDen);
            }
            return predicates;
        }
    }
}
