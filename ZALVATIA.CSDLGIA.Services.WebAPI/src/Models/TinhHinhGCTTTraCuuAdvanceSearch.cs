/*
 * Builds the filter list for looking up BCBangGiaDTO price-report rows, adding one expression per
 * criterion that is set. Each numeric range (next-period price, previous-period price, increase)
 * splits into an inclusive from-bound and an inclusive to-bound that apply independently, so
 * either end can be left open. The goods code is a case-insensitive substring match, ids and month
 * or year are exact matches where 0 still filters, and validity dates are widened to whole days.
 */
using ZALVATIA.CSDLGIA.Data.Dto;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Models
{
    public class TinhHinhGCTTTraCuuAdvanceSearch : IAdvanceSearch<BCBangGiaDTO>
    {
        public decimal? GIA_KY_SAU_TU { get; set; }

        public decimal? GIA_KY_SAU_DEN { get; set; }

        public decimal? GIA_KY_TRUOC_TU { get; set; }

        public decimal? GIA_KY_TRUOC_DEN { get; set; }

        public decimal? MUC_TANG_TU { get; set; }

        public decimal? MUC_TANG_DEN { get; set; }

        public string BC_MA_HANG_HOA { get; set; }

        public DateTime? HIEU_LUC_TU { get; set; }

        public DateTime? HIEU_LUC_DEN { get; set; }

        public int? LOAI_GIA_ID { get; set; }

        public int? NGUON_THONG_TIN { get; set; }

        public int? BC_LOAI_HANG_HOA_ID { get; set; }

        public int? BC_HANG_HOA_ID { get; set; }

        public int? BANG_GIA_THANG { get; set; }

        public int? NAM { get; set; }




        /// <summary>
        /// The lambdas that use properties read this instance when the query runs, while the
        /// validity-date bounds are copied to locals and fixed at this call.
        /// </summary>
        public List<Expression<Func<BCBangGiaDTO, bool>>> GetPredicates()
        {
            var expressions = new List<Expression<Func<BCBangGiaDTO, bool>>>();

            //Giá kỳ sau từ
            if (GIA_KY_SAU_TU != null)
            {
                expressions.Add(x => x.GIA_KY_SAU >= GIA_KY_SAU_TU);
            }

            //Giá kỳ sau đến
            if (GIA_KY_SAU_DEN != null)
            {
                expressions.Add(x => x.GIA_KY_SAU <= GIA_KY_SAU_DEN);
            }

            //Giá kỳ trước từ
            if (GIA_KY_TRUOC_TU != null)
            {
                expressions.Add(x => x.GIA_KY_TRUOC >= GIA_KY_TRUOC_TU);
            }

            //Giá kỳ trước đến
            if (GIA_KY_TRUOC_DEN != null)
            {
                expressions.Add(x => x.GIA_KY_TRUOC <= GIA_KY_TRUOC_DEN);
            }

            //Mức tăng từ
            if (MUC_TANG_TU != null)
            {
                // MUC_TANG_TU -2 with MUC_TANG_DEN 5 keeps rows whose increase is from -2 to 5,
                // both ends included; a row with no MUC_TANG value fails either bound.
                expressions.Add(x => x.MUC_TANG >= MUC_TANG_TU);
            }

            //Mức tăng đến
            if (MUC_TANG_DEN != null)
            {
                expressions.Add(x => x.MUC_TANG <= MUC_TANG_DEN);
            }

            // Mã hàng hóa
            if (!String.IsNullOrEmpty(BC_MA_HANG_HOA))
            {
                // Both sides are trimmed and lower-cased, so "ab01" finds "XAB012". A spaces-only
                // input trims to empty and keeps every row with a non-null code.
                expressions.Add(x => x.BC_MA_HANG_HOA.Trim().ToLower().Contains(BC_MA_HANG_HOA.Trim().ToLower()));
            }

            //Nguồn thông tin
            if (NGUON_THONG_TIN != null)
            {
                expressions.Add(x => x.NGUON_THONG_TIN == NGUON_THONG_TIN);
            }

            //Loại giá
            if (LOAI_GIA_ID != null)
            {
                expressions.Add(x => x.LOAI_GIA_ID == LOAI_GIA_ID);
            }

            //Loại hàng hóa
            if (BC_LOAI_HANG_HOA_ID != null)
            {
                expressions.Add(x => x.BC_LOAI_HANG_HOA_ID == BC_LOAI_HANG_HOA_ID);
            }

            //Hàng hóa
            if (BC_HANG_HOA_ID != null)
            {
                expressions.Add(x => x.BC_HANG_HOA_ID == BC_HANG_HOA_ID);
            }

            //Hiệu lực từ
            if (HIEU_LUC_TU.HasValue)
            {
                DateTime ngayTu = (DateTime)HIEU_LUC_TU;
                ngayTu = ngayTu.Date;
                // Matches rows in effect from the day onward: those starting on or after it, or
                // those that started earlier and are still valid on it. For a from-day D, a row
                // running D-3 to D-1 is dropped.
                expressions.Add(x => x.HIEU_LUC_TU >= ngayTu
                                       || (ngayTu >= x.HIEU_LUC_TU && x.HIEU_LUC_DEN >= ngayTu));

            }

            //Hiệu lực đến
            if (HIEU_LUC_DEN.HasValue)
            {
                DateTime ngayDen = (DateTime)HIEU_LUC_DEN;
                // The bound is the next midnight minus 1 ms, so a to-date D includes rows ending
                // at any time on D.
                ngayDen = ngayDen.AddDays(1).Date;
                ngayDen = ngayDen.AddMilliseconds(-1);
                expressions.Add(x => x.HIEU_LUC_DEN <= ngayDen);
            }

            //Tháng
            if (BANG_GIA_THANG != null)
            {
                // Month and year are matched even when 0; only null skips them.
                expressions.Add(x => x.BANG_GIA_THANG == BANG_GIA_THANG);
            }

            //Năm
            if (NAM != null)
            {
                expressions.Add(x => x.NAM == NAM);
            }

            return expressions;
        }
    }
}
