/*
 * Turns the optional search criteria set on one instance into a list of filter expressions over
 * ThueMuaNhaOXHCVDTO, exposed through IAdvanceSearch. Each criterion that is set adds its own
 * expression, and unset criteria add nothing. Because the lambdas capture this, they read the
 * property values when they are evaluated, not when they are added.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Linq.Dynamic;
using ZALVATIA.CSDLGIA.Data.Dto;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Models
{
    public class ThueMuaNhaOXHCVAdvanceSearch: IAdvanceSearch<ThueMuaNhaOXHCVDTO>
    {
        public int? ID { get; set; }
        public int? LOAI_GIA { get; set; }
        public int? DON_VI_TINH_ID { get; set; }
        public string TEN_DONVI_HANHCHINH { get; set; }
        public decimal? GIA_BAN_TU { get; set; }
        public decimal? GIA_BAN_DEN { get; set; }
        public decimal? DON_GIA_THUE_TU { get; set; }
        public decimal? DON_GIA_THUE_DEN { get; set; }
        public decimal? SOTIEN_TRATRUOC_TU { get; set; }
        public decimal? SOTIEN_TRATRUOC_DEN { get; set; }
        public string MA_TINH { get; set; }
        public string MA_HUYEN { get; set; }
        public string MA_XA { get; set; }
        public decimal? GIA_THUEMUA_TU { get; set; }
        public decimal? GIA_THUEMUA_DEN { get; set; }
        public int? SO_THANG_TU { get; set; }
        public int? SO_THANG_DEN { get; set; }
        public decimal? HE_SO_TANG { get; set; }
        public decimal? GIA_TU { get; set; }
        public decimal? GIA_DEN { get; set; }
        public int? DIEN_TICH { get; set; }
        public List<Expression<Func<ThueMuaNhaOXHCVDTO, bool>>> GetPredicates()
        {
            var predicates = new List<Expression<Func<ThueMuaNhaOXHCVDTO, bool>>>();

            // ID + "" yields an empty string when ID is null, so both null and 0 are skipped. For
            // example, ID = 5 gives "5", which adds a match on BANGGIA_QUYETDINH_ID rather than on
            // an ID column.
            if ((ID + "").Trim() != "" && ID + "" != "0")
            {
                predicates.Add(x => x.BANGGIA_QUYETDINH_ID == this.ID);
            }

            // A null or 0 LOAI_GIA adds no filter here, but it still steers the GIA_TU and GIA_DEN
            // branches further down.
            if (LOAI_GIA != 0 && LOAI_GIA.HasValue)
                predicates.Add(x => x.LOAI_GIA == this.LOAI_GIA);

            if (DON_VI_TINH_ID != 0 && DON_VI_TINH_ID.HasValue)
                predicates.Add(x => x.DON_VI_TINH_ID == this.DON_VI_TINH_ID);

            // Whitespace-only text passes this check and becomes a substring match, unlike the MA_
            // codes below, which need non-whitespace text.
            if (!string.IsNullOrEmpty(TEN_DONVI_HANHCHINH))
            {
                predicates.Add(x => x.TEN_DONVI_HANHCHINH.Contains(TEN_DONVI_HANHCHINH));
            }

            // Paired _TU and _DEN values give inclusive lower and upper bounds, and either one can
            // be set alone.
            if (SO_THANG_TU.HasValue)
            {
                predicates.Add(x => x.SO_THANG >= SO_THANG_TU);
            }

            if (SO_THANG_DEN.HasValue)
            {
                predicates.Add(x => x.SO_THANG <= SO_THANG_DEN);
            }

            if (GIA_BAN_TU.HasValue)
            {
                predicates.Add(x => x.GIA_BAN >= GIA_BAN_TU);
            }

            if (!string.IsNullOrWhiteSpace(MA_TINH))
                predicates.Add(x => x.MA_TINH == MA_TINH);

            if (!string.IsNullOrWhiteSpace(MA_HUYEN))
                predicates.Add(x => x.MA_HUYEN == MA_HUYEN);

            if (!string.IsNullOrWhiteSpace(MA_XA))
                predicates.Add(x => x.MA_XA == MA_XA);

            if (GIA_BAN_DEN.HasValue)
            {
                predicates.Add(x => x.GIA_BAN <= GIA_BAN_DEN);
            }

            if (DON_GIA_THUE_TU.HasValue)
            {
                predicates.Add(x => x.DON_GIA_THUE >= DON_GIA_THUE_TU);
            }

            if (DON_GIA_THUE_DEN.HasValue)
            {
                predicates.Add(x => x.DON_GIA_THUE <= DON_GIA_THUE_DEN);
            }

            if (SOTIEN_TRATRUOC_TU.HasValue)
            {
                predicates.Add(x => x.SOTIEN_TRATRUOC >= SOTIEN_TRATRUOC_TU);
            }

            if (SOTIEN_TRATRUOC_DEN.HasValue)
            {
                // This upper bound also repeats the SOTIEN_TRATRUOC_TU lower bound when that is
                // set, so the range is tested together inside one expression.
                predicates.Add(x => x.SOTIEN_TRATRUOC <= SOTIEN_TRATRUOC_DEN && (!SOTIEN_TRATRUOC_TU.HasValue || x.SOTIEN_TRATRUOC >= SOTIEN_TRATRUOC_TU));
            }

            if (GIA_THUEMUA_TU.HasValue)
            {
                predicates.Add(x => x.GIA_THUEMUA >= GIA_THUEMUA_TU);
            }

            if (GIA_THUEMUA_DEN.HasValue)
            {
                predicates.Add(x => x.GIA_THUEMUA <= GIA_THUEMUA_DEN);
            }

            // HE_SO_TANG and DIEN_TICH are matched by exact equality, not as ranges.
            if (HE_SO_TANG.HasValue)
            {
                predicates.Add(x => x.HE_SO_TANG == HE_SO_TANG);
            }

            // LOAI_GIA picks the column that the generic price bounds apply to: 1 uses GIA_BAN, 2
            // uses GIA_THUE, and any other value, null included, uses GIA_THUEMUA. For example,
            // LOAI_GIA = 2 and GIA_TU = 100 add GIA_THUE >= 100. With LOAI_GIA = 1, this bound
            // stacks with any GIA_BAN_TU bound on the same column.
            if (GIA_TU.HasValue)
            {
                if (LOAI_GIA == 1)
                {
                    predicates.Add(x => x.GIA_BAN >= GIA_TU);
                }
                else if (LOAI_GIA == 2)
                {
                    predicates.Add(x => x.GIA_THUE >= GIA_TU);
                }
                else
                {
                    predicates.Add(x => x.GIA_THUEMUA >= GIA_TU);
                }
            }

            // Uses the same LOAI_GIA column choice as the GIA_TU bound above, giving an inclusive
            // upper limit.
            if (GIA_DEN.HasValue)
            {
                if (LOAI_GIA == 1)
                {
                    predicates.Add(x => x.GIA_BAN <= GIA_DEN);
                }
                else if (LOAI_GIA == 2)
                {
                    predicates.Add(x => x.GIA_THUE <= GIA_DEN);
                }
                else
                {
                    predicates.Add(x => x.GIA_THUEMUA <= GIA_DEN);
                }
            }

            if (DIEN_TICH.HasValue)
            {
                predicates.Add(x => x.DIEN_TICH == DIEN_TICH);
            }
            // The list is empty when no criterion is set.
            return predicates;
        }
    }
}
