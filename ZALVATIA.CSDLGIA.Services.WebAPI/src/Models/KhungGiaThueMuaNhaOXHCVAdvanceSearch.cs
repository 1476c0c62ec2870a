/*
 * Builds LINQ filter expressions over KhungGiaThueMuaNhaOXHCVDTO records from optional search
 * fields. GetPredicates adds one predicate for each field that is set and skips null, zero or
 * blank values, so an empty search returns an empty list. Each lambda reads this object's
 * properties when it is evaluated, so changing a property after the call changes what the
 * predicates match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using ZALVATIA.CSDLGIA.Data.Dto;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Models
{
    public class KhungGiaThueMuaNhaOXHCVAdvanceSearch:IAdvanceSearch<KhungGiaThueMuaNhaOXHCVDTO>
    {
        public Int32? ID { get; set; }
        public Int32? LOAI_KHUNG_GIA { get; set; }
        public Int32? DON_VI_TINH_ID { get; set; }
        public String TEN_DONVI_HANHCHINH { get; set; }
        public Decimal? GIA_BAN_TU { get; set; }
        public Decimal? GIA_BAN_DEN { get; set; }
        public Decimal? GIA_CHOTHUE_TU { get; set; }
        public Decimal? GIA_CHOTHUE_DEN { get; set; }
        public Decimal? SOTIEN_TRATRUOC_TU { get; set; }
        public string MA_TINH { get; set; }
        public string MA_HUYEN { get; set; }
        public string MA_XA { get; set; }
        public Decimal? SOTIEN_TRATRUOC_DEN { get; set; }
        public Decimal? GIA_THUEMUA_TU { get; set; }
        public Decimal? GIA_THUEMUA_DEN { get; set; }
        public Int32? SOTHANG_TOITHIEU { get; set; }
        public List<Expression<Func<KhungGiaThueMuaNhaOXHCVDTO, Boolean>>> GetPredicates()
        {
            List<Expression<Func<KhungGiaThueMuaNhaOXHCVDTO, Boolean>>> predicates = new List<Expression<Func<KhungGiaThueMuaNhaOXHCVDTO, Boolean>>>();
            // ToString of a null Int32? is an empty string, so null and 0 both skip this filter. A
            // set value is compared with BANGGIA_QUYETDINH_ID.
            if (ID.ToString() != "")
            {
                if (ID.ToString() != "0")
                { predicates.Add(x => x.BANGGIA_QUYETDINH_ID == ID); }
            }
            // Zero counts as not given here, as it does for DON_VI_TINH_ID and SOTHANG_TOITHIEU,
            // which are matched exactly.
            if (LOAI_KHUNG_GIA != 0 && LOAI_KHUNG_GIA != null)
            {
                if (LOAI_KHUNG_GIA != null)
                { predicates.Add(x => x.LOAI_KHUNG_GIA == LOAI_KHUNG_GIA); }
            }
            if (DON_VI_TINH_ID != 0 && DON_VI_TINH_ID != null)
            {
                if (DON_VI_TINH_ID != null)
                { predicates.Add(x => x.DON_VI_TINH_ID == DON_VI_TINH_ID); }
            }
            if (!string.IsNullOrEmpty(TEN_DONVI_HANHCHINH))
            {
                // Keeps records whose name contains the given text anywhere.
                predicates.Add(x => x.TEN_DONVI_HANHCHINH.Contains(TEN_DONVI_HANHCHINH));
            }
            if (SOTHANG_TOITHIEU != 0 && SOTHANG_TOITHIEU != null) { predicates.Add(x => x.SOTHANG_TOITHIEU == SOTHANG_TOITHIEU); }
            // Each _TU bound is checked against the record's own _TU column and each _DEN bound
            // against its _DEN column, so the record's range must lie inside the search range.
            // With GIA_BAN_TU 100 and GIA_BAN_DEN 200, a record from 120 to 180 matches, but one
            // from 90 to 180 does not.
            if (GIA_BAN_TU.HasValue) { predicates.Add(x => x.GIA_BAN_TU >= GIA_BAN_TU); }
            // Blank or whitespace-only codes are ignored, and a given code must match exactly.
            if (!String.IsNullOrWhiteSpace(MA_TINH)) { predicates.Add(x => x.MA_TINH == this.MA_TINH); }
            if (!String.IsNullOrWhiteSpace(MA_HUYEN)) { predicates.Add(x => x.MA_HUYEN == this.MA_HUYEN); }
            if (!String.IsNullOrWhiteSpace(MA_XA)) { predicates.Add(x => x.MA_XA == this.MA_XA); }
            if (GIA_BAN_DEN.HasValue) { predicates.Add(x => x.GIA_BAN_DEN <= GIA_BAN_DEN); }
            if (GIA_CHOTHUE_TU.HasValue) { predicates.Add(x => x.GIA_CHOTHUE_TU >= GIA_CHOTHUE_TU); }
            if (GIA_CHOTHUE_DEN.HasValue) { predicates.Add(x => x.GIA_CHOTHUE_DEN <= GIA_CHOTHUE_DEN); }
            if (SOTIEN_TRATRUOC_TU.HasValue) { predicates.Add(x => x.SOTIEN_TRATRUOC_TU >= SOTIEN_TRATRUOC_TU); }
            // This condition also refers to SOTIEN_TRATRUOC_TU, so its result depends on that
            // field too, when it is given.
            if (SOTIEN_TRATRUOC_DEN.HasValue) { predicates.Add(x => x.SOTIEN_TRATRUOC_DEN <= SOTIEN_TRATRUOC_DEN && (SOTIEN_TRATRUOC_TU == null || x.SOTIEN_TRATRUOC_DEN>SOTIEN_TRATRUOC_TU)); }
            if (GIA_THUEMUA_TU.HasValue) { predicates.Add(x => x.GIA_THUEMUA_TU >= GIA_THUEMUA_TU); }
            if (GIA_THUEMUA_DEN.HasValue) { predicates.Add(x => x.GIA_THUEMUA_DEN <= GIA_THUEMUA_DEN); }


            return predicates;
        }
    }
}
