/*
 * Builds a list of filter expressions over DienTichBHTrongGiuXeDTO from whichever search
 * properties are set. Each set criterion adds one predicate and an unset one adds none, so an
 * empty search returns an empty list. LOAI_BANG_GIA decides which DTO column the price range
 * applies to.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using ZALVATIA.CSDLGIA.Data.Dto;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Models
{
    public class DienTichBHTrongGiuXeAdvanceSearch : IAdvanceSearch<DienTichBHTrongGiuXeDTO>
    {
        public int ID { get; set; }
        /// <summary>
        /// 1 selects DON_GIA_THEO_LOAI_CHO and 2 selects GIA. With null or any other value, GIA_TU,
        /// GIA_DEN and HANG_CHO_ID add no predicate.
        /// </summary>
        public int? LOAI_BANG_GIA { get; set; }
        public string KHU_VUC_TGX { get; set; }
        public string MA_LOAI_XE { get; set; }
        public int? TRANG_THAI { get; set; }
        public decimal? GIA_TU { get; set; }
        public decimal? GIA_DEN { get; set; }
        public int? HANG_CHO_ID { get; set; }

        public List<System.Linq.Expressions.Expression<Func<DienTichBHTrongGiuXeDTO, bool>>> GetPredicates()
        {
            List<System.Linq.Expressions.Expression<Func<DienTichBHTrongGiuXeDTO, bool>>> list = new List<Expression<Func<DienTichBHTrongGiuXeDTO, bool>>>();
            // An ID of 0, the int default, adds no filter; any other value, negatives included,
            // must equal BANGGIA_QUYETDINH_ID.
            if ((ID.ToString() ?? "") != "")
            {
                if ((ID.ToString() ?? "") != "0")
                {
                    // The lambdas capture this rather than the property value, so they read
                    // whatever the object holds when the expression is evaluated.
                    list.Add((x) => x.BANGGIA_QUYETDINH_ID == ID);
                }

            }
            if (!string.IsNullOrEmpty(KHU_VUC_TGX))
            {
                list.Add((x) => x.KHU_VUC_TGX.Contains(KHU_VUC_TGX));
            }
            if (!string.IsNullOrEmpty(MA_LOAI_XE))
            {
                list.Add((x) => x.MA_LOAI_XE == MA_LOAI_XE);
            }
            if (TRANG_THAI != null)
            {
                list.Add((x) => x.TRANG_THAI == TRANG_THAI);
            }
            // Example: LOAI_BANG_GIA 2, GIA_TU 100 and GIA_DEN 500 add GIA >= 100 and GIA <= 500,
            // and both bounds are inclusive.
            if (GIA_TU != null)
            {
                if(LOAI_BANG_GIA == 1)
                {
                    list.Add((x) => x.DON_GIA_THEO_LOAI_CHO >= GIA_TU);
                }
            }
            if (GIA_TU != null)
            {
                if (LOAI_BANG_GIA == 2)
                {
                    list.Add((x) => x.GIA >= GIA_TU);
                }
            }
            if (GIA_DEN != null)
            {
                if (LOAI_BANG_GIA == 1)
                {
                    list.Add((x) => x.DON_GIA_THEO_LOAI_CHO <= GIA_DEN);
                }
            }
            if (GIA_DEN != null)
            {
                if (LOAI_BANG_GIA == 2)
                {
                    list.Add((x) => x.GIA <= GIA_DEN);
                }
            }
            if (HANG_CHO_ID != null)
            {
                if (LOAI_BANG_GIA == 1)
                {
                    list.Add((x) => x.HANG_CHO_ID == HANG_CHO_ID);
                }
            }
            return list;
        }
    }
}
