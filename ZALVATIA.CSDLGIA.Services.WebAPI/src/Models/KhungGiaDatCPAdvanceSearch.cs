/*
 * Builds LINQ expression predicates over KhungGiaDatDTO records from optional search criteria, as
 * IAdvanceSearch requires. Criteria become equality checks or inclusive bounds, while unset ones
 * add nothing, so default values yield an empty list.
 */
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.Utils.Service;

using System;
using System.Collections.Generic;
using System.Linq.Dynamic;
using System.Linq.Expressions;
using System.Web;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Models
{
    public class KhungGiaDatCPAdvanceSearch : IAdvanceSearch<KhungGiaDatDTO>
    {
        public int ID { get; set; }
        public DateTime? NGAYTAO { get; set; }
        public DateTime? HIEU_LUC_TU { get; set; }
        public DateTime? HIEU_LUC_DEN { get; set; }
        public decimal? GIA_TOITHIEU_TU { get; set; }
        public decimal? GIA_TOITHIEU_DEN { get; set; }
        public decimal? GIA_TOIDA_TU { get; set; }
        public decimal? GIA_TOIDA_DEN { get; set; }
        public int? LOAI_DAT_ID { get; set; }
        public string MA_TINH { get; set; }
        public string MA_HUYEN { get; set; }
        public string MA_XA { get; set; }
        public int? PHANVUNG_KINHTE_ID { get; set; }
        public int? LOAI_DOTHI_ID { get; set; }

        public List<Expression<Func<KhungGiaDatDTO, bool>>> GetPredicates()
        {
            var lstPredicates = new List<Expression<Func<KhungGiaDatDTO, bool>>>();
            // ID is a non-nullable int, so its text is never empty and only the default 0 skips
            // the filter; a nonzero ID is matched against BANGGIA_QUYETDINH_ID.
            if ((ID + "") != "")
            {
                if ((ID + "") != "0")
                {
                    lstPredicates.Add(x => x.BANGGIA_QUYETDINH_ID == ID);
                }
            }
            // The two validity bounds test different row fields: the row's HIEU_LUC_DEN must fall
            // on or before HIEU_LUC_DEN, and its HIEU_LUC_TU on or after HIEU_LUC_TU. With both
            // set, a row's whole validity period must lie inside the searched range rather than
            // merely overlap it.
            if (HIEU_LUC_DEN.HasValue)
            {
                lstPredicates.Add(x => x.HIEU_LUC_DEN <= HIEU_LUC_DEN);
            }
            if (HIEU_LUC_TU.HasValue)
            {
                lstPredicates.Add(x => x.HIEU_LUC_TU >= HIEU_LUC_TU);
            }
            if (LOAI_DAT_ID.HasValue)
            {
                lstPredicates.Add(x => x.LOAI_DAT_ID == LOAI_DAT_ID);
            }
            if (PHANVUNG_KINHTE_ID.HasValue)
            {
                lstPredicates.Add(x => x.PHANVUNG_KINHTE_ID == PHANVUNG_KINHTE_ID);
            }
            if (LOAI_DOTHI_ID.HasValue)
            {
                lstPredicates.Add(x => x.LOAI_DOTHI_ID == LOAI_DOTHI_ID);
            }
            // Whitespace-only area codes count as unset.
            if ( !string.IsNullOrWhiteSpace(MA_TINH))
            {
                lstPredicates.Add(x => x.MA_TINH == MA_TINH);
            }
            if (!string.IsNullOrWhiteSpace(MA_HUYEN))
            {
                lstPredicates.Add(x => x.MA_HUYEN == MA_HUYEN);
            }
            if (!string.IsNullOrWhiteSpace(MA_XA))
            {
                lstPredicates.Add(x => x.MA_XA == MA_XA);
            }
            // Minimum and maximum price each get their own inclusive range, so a row must satisfy
            // both ranges when all four bounds are set.
            if (GIA_TOITHIEU_TU.HasValue)
            {
                lstPredicates.Add(x => x.GIA_TOI_THIEU >= GIA_TOITHIEU_TU);
            }
            if (GIA_TOITHIEU_DEN.HasValue)
            {
                lstPredicates.Add(x => x.GIA_TOI_THIEU <= GIA_TOITHIEU_DEN);
            }
            if (GIA_TOIDA_TU.HasValue)
            {
                lstPredicates.Add(x => x.GIA_TOI_DA >= GIA_TOIDA_TU);
            }
            if (GIA_TOIDA_DEN.HasValue)
            {
                lstPredicates.Add(x => x.GIA_TOI_DA <= GIA_TOIDA_DEN);
            }
            return lstPredicates;
        }
    }
}
