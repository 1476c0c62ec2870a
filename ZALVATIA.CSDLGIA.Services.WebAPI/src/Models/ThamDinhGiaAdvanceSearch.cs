/*
 * Turns the filled-in fields of a search request into a list of filter expressions over
 * ThamDinhGiaTraCuuDTO rows. Each field that is set adds its own predicate and an unset field adds
 * none, so a request with nothing set yields an empty list. Expression trees are returned rather
 * than compiled delegates, so a LINQ query provider can translate them as well as run them in
 * memory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using ZALVATIA.CSDLGIA.Data.Dto;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Models
{
    /// <summary>
    /// Paired fields ending in _TU and _DEN are inclusive lower and upper bounds, and either may be
    /// set alone to give an open-ended range.
    /// </summary>
    public class ThamDinhGiaAdvanceSearch : IAdvanceSearch<ThamDinhGiaTraCuuDTO>
    {
        public int ID { get; set; }
        public string MA_TINH { get; set; }
        public string MA_HUYEN { get; set; }
        public string MA_XA { get; set; }
        public string DOANHNGHIEP_THAMDINH { get; set; }
        public string TEN_TAI_SAN { get; set; }

        /// <summary>
        /// Null means no filter for these nullable ids, while 0 is a real value and still filters.
        /// </summary>
        public int? DONVI_YEUCAU { get; set; }
        public int? DON_VI_TD { get; set; }
        public decimal? GIATRI_THAMDINH_TU { get; set; }
        public decimal? GIATRI_THAMDINH_DEN { get; set; }

        public DateTime? THOIDIEM_THAMDINH_TU { get; set; }
        public DateTime? THOIDIEM_THAMDINH_DEN { get; set; }

        /// <summary>
        /// Held as text and parsed to decimal only when the predicates are built.
        /// </summary>
        public string THOIGIAN_SUDUNG_TU { get; set; }
        public string THOIGIAN_SUDUNG_DEN { get; set; }

        public string QUAN_HUYEN { get; set; }
        public string XA_PHUONG { get; set; }
        public decimal? DON_GIA_TAI_SAN_TU { get; set; }
        public decimal? DON_GIA_TAI_SAN_DEN { get; set; }
        public string MUC_DICH_TD { get; set; }
        public string DON_VI { get; set; }
        public int? DON_VI_ID { get; set; }
        public string MA_LINHVUC_CHUYENNGANH { get; set; }

        /// <summary>
        /// Lambdas that read this.X capture the instance, so they see the property values at the
        /// time the expression is evaluated, not at the time it was added.
        /// </summary>
        public List<Expression<Func<ThamDinhGiaTraCuuDTO, bool>>> GetPredicates()
        {
            var predicates = new List<Expression<Func<ThamDinhGiaTraCuuDTO, bool>>>();

            if (!string.IsNullOrEmpty(this.DOANHNGHIEP_THAMDINH))
            {
                // int.Parse throws FormatException on text such as "abc", so a bad value makes the
                // whole call fail. Parsing outside the lambda puts a plain int into the
                // expression.
                var doanhNghiepId = int.Parse(this.DOANHNGHIEP_THAMDINH);
                predicates.Add(x => x.DOANHNGHIEP_THAMDINH == doanhNghiepId);
            }
            if (!string.IsNullOrEmpty(this.MUC_DICH_TD))
            {
                // Substring match: "thue" matches any MUC_DICH_TD that contains it.
                predicates.Add(x => x.MUC_DICH_TD.Contains(this.MUC_DICH_TD));
            }


            // MA_TINH feeds two predicates: this substring test on MA_DIA_BAN and the exact
            // MA_TINH match further down.
            if (!string.IsNullOrEmpty(this.MA_TINH))
            {
                predicates.Add(x => x.MA_DIA_BAN.Contains(this.MA_TINH));
            }

            if (!string.IsNullOrEmpty(this.TEN_TAI_SAN))
            {
                predicates.Add(x => x.TEN_TAI_SAN.Contains(this.TEN_TAI_SAN));
            }


            if (!string.IsNullOrEmpty(this.TEN_TAI_SAN))
            {
                predicates.Add(x => x.TEN_TAI_SAN.Contains(this.TEN_TAI_SAN));
            }
            
            if (this.DON_VI_TD.HasValue)
            {
                predicates.Add(x => x.DON_VI_TD == this.DON_VI_TD);
            }

            if (this.DONVI_YEUCAU.HasValue)
            {
                predicates.Add(x => x.DONVI_YEUCAU == this.DONVI_YEUCAU);
            }

            // With TU=100 and DEN=500 a row passes only when 100 <= GIA_TRI <= 500; with only
            // TU=100 it needs GIA_TRI >= 100.
            if (this.GIATRI_THAMDINH_TU.HasValue)
            {
                predicates.Add(x => x.GIA_TRI >= GIATRI_THAMDINH_TU);
            }

            if (this.GIATRI_THAMDINH_DEN.HasValue)
            {
                predicates.Add(x => x.GIA_TRI <= GIATRI_THAMDINH_DEN);
            }

            if (this.THOIDIEM_THAMDINH_TU.HasValue)
            {
                predicates.Add(x => x.THOIDIEM_THAMDINH >= THOIDIEM_THAMDINH_TU);
            }

            if (this.THOIDIEM_THAMDINH_DEN.HasValue)
            {
                predicates.Add(x => x.THOIDIEM_THAMDINH <= THOIDIEM_THAMDINH_DEN);
            }


            // decimal.Parse uses the current culture, so whether "1.5" or "1,5" is accepted
            // depends on the server settings; text that cannot be parsed throws.
            if (!string.IsNullOrEmpty(THOIGIAN_SUDUNG_TU))
            {
                decimal thoiGianTu = decimal.Parse(THOIGIAN_SUDUNG_TU);
                predicates.Add(x => x.THOI_HAN >= thoiGianTu);

            }

            if (!string.IsNullOrEmpty(THOIGIAN_SUDUNG_DEN))
            {
                decimal thoiGianDen = decimal.Parse(THOIGIAN_SUDUNG_DEN);
                predicates.Add(x => x.THOI_HAN <= thoiGianDen);

            }

          

            // This check uses IsNullOrWhiteSpace, so a code of only spaces adds no exact-match
            // predicate, but it does still pass the IsNullOrEmpty check above.
            if (!string.IsNullOrWhiteSpace(this.MA_TINH))
            {
                predicates.Add(x => x.MA_TINH == this.MA_TINH);
            }

            if (!string.IsNullOrWhiteSpace(this.MA_HUYEN))
            {
                predicates.Add(x => x.MA_HUYEN == this.MA_HUYEN);
            }

            if (!string.IsNullOrWhiteSpace(this.MA_XA))
            {
                predicates.Add(x => x.MA_XA == this.MA_XA);
            }
            if (!string.IsNullOrWhiteSpace(this.QUAN_HUYEN))
            {
                predicates.Add(x => x.QUAN_HUYEN == this.QUAN_HUYEN);
            }
            if (!string.IsNullOrWhiteSpace(this.XA_PHUONG))
            {
                predicates.Add(x => x.XA_PHUONG == this.XA_PHUONG);
            }

            // Inclusive range on DON_GIA that works the same way as the GIA_TRI bounds.
            if (DON_GIA_TAI_SAN_TU.HasValue)
            {
                predicates.Add(x => x.DON_GIA >= DON_GIA_TAI_SAN_TU);
            }
            if (DON_GIA_TAI_SAN_DEN.HasValue)
            {
                predicates.Add(x => x.DON_GIA <= DON_GIA_TAI_SAN_DEN);
            }

            if (DON_VI_ID.HasValue)
            {
                predicates.Add(x => x.DON_VI_ID == DON_VI_ID);
            }

            if (!string.IsNullOrEmpty(MA_LINHVUC_CHUYENNGANH))
            {
                predicates.Add(x => x.MA_LINHVUC_CHUYENNGANH == MA_LINHVUC_CHUYENNGANH);
            }

            // The list is in the order of the checks and is empty when no field is set.
            return predicates;
        }
    }
}
