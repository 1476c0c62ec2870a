/*
 * Translates a LoaiHangHoaDichVuDTO search request into a list of LINQ expression filters from
 * GetPredicates, adding one for each criterion that is set. Name and code become case-insensitive
 * substring matches, and status and creator become equality tests. NGAYTAO_TU and NGAYTAO_DEN
 * bound NGAY_TAO, with the end inclusive to its last millisecond.
 */
using ZALVATIA.CSDLGIA.Data.Dto;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Models
{
    public class LoaiHangHoaDichVuAdvanceSearch : IAdvanceSearch<LoaiHangHoaDichVuDTO>
    {
        public Int32 ID { get; set; }
        public String TEN_LOAI_HANG_HOA { get; set; }
        public String MA_LOAI_HANG_HOA { get; set; }
        public Nullable<Int32> TRANG_THAI { get; set; }
        public Nullable<Int32> NGUOI_TAO { get; set; }
        public Nullable<DateTime> NGAY_TAO { get; set; }


        public DateTime? NGAYTAO_TU { get; set; }
        public DateTime? NGAYTAO_DEN { get; set; }
        public List<Expression<Func<LoaiHangHoaDichVuDTO, bool>>> GetPredicates()
        {
            List<Expression<Func<LoaiHangHoaDichVuDTO, bool>>> predicates = new List<Expression<Func<LoaiHangHoaDichVuDTO, bool>>>();
            // Testing the appended string lets one check cover null, "" and "0" together.
            if ((this.TEN_LOAI_HANG_HOA + "") != "")
            {
                if ((this.TEN_LOAI_HANG_HOA + "") != "0")
                {
                    predicates.Add(x => (x.TEN_LOAI_HANG_HOA + "").ToLower().IndexOf(this.TEN_LOAI_HANG_HOA.ToLower()) >= 0);
                }
            }
            if ((this.MA_LOAI_HANG_HOA + "") != "")
            {
                if ((this.MA_LOAI_HANG_HOA + "") != "0")
                {
                    predicates.Add(x => (x.MA_LOAI_HANG_HOA + "").ToLower().IndexOf(this.MA_LOAI_HANG_HOA.ToLower()) >= 0);
                }
            }
            if (this.TRANG_THAI != null)
            {
                predicates.Add(x => x.TRANG_THAI == this.TRANG_THAI);
            }
            // For a nullable int, appending "" gives "" when null and "0" when 0, so both mean any
            // creator.
            if ((this.NGUOI_TAO + "") != "")
            {
                if ((this.NGUOI_TAO + "") != "0")
                {
                    predicates.Add(x => x.NGUOI_TAO == this.NGUOI_TAO);
                }
            }
            if (this.NGAYTAO_TU != null)
            {
                // The start bound keeps its time of day and is read from the property when the
                // expression is evaluated.
                predicates.Add(x => x.NGAY_TAO >= this.NGAYTAO_TU);
            }
            if (this.NGAYTAO_DEN != null)
            {
                // The upper bound is pushed to the last millisecond of its day, so the whole end
                // date matches.
                var ngayDen = this.NGAYTAO_DEN.Value.AddDays(1).Date.AddMilliseconds(-1);
                // Example: a NGAYTAO_DEN of 15:00 gives an ngayDen of 23:59:59.999 that day, fixed
                // once in the local.
                predicates.Add(x => x.NGAY_TAO <= ngayDen);
            }
            return predicates;
        }
    }
}
