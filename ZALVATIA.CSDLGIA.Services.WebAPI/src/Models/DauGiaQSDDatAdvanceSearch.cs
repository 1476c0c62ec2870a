/*
 * Builds LINQ expression predicates over DauGiaQSDDatDTO records from optional search criteria, as
 * IAdvanceSearch requires. A filter is added only when its criterion is set, and each filter
 * stands on its own, so leaving every criterion unset gives an empty list. Most text criteria
 * match as substrings, while the area codes and SO_THUA_DAT must match exactly.
 */
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.Utils.Service;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic;
using System.Linq.Expressions;
using System.Web;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Models
{
    public class DauGiaQSDDatAdvanceSearch : IAdvanceSearch<DauGiaQSDDatDTO>
    {
        public int? ID { get; set; }
        public string SO_VAN_BAN { get; set; }
        public string QD_KE_HOACH { get; set; }
        public string CANHAN_TOCHUC { get; set; }
        public string TEN_TAI_SAN { get; set; }
        public decimal? GIA_TRUNG_GIA_TU { get; set; }
        public decimal? GIA_TRUNG_GIA_DEN { get; set; }
        public DateTime? NGAY_DAU_GIA_TU { get; set; }
        public DateTime? NGAY_DAU_GIA_DEN { get; set; }
        public string MA_TINH { get; set; }
        public string MA_HUYEN { get; set; }
        public string MA_XA { get; set; }
        public string DIA_CHI { get; set; }
        public int? THOI_HAN_SU_DUNG_TU { get; set; }
        public int? THOI_HAN_SU_DUNG_DEN { get; set; }
        public string SO_TO { get; set; }
        public string SO_THUA_DAT { get; set; }
        public DateTime? NGAY_TAO { get; set; }
        public int? NGUOI_TAO { get; set; }
        public List<Expression<Func<DauGiaQSDDatDTO, bool>>> GetPredicates()
        {
            var lstPredicates = new List<Expression<Func<DauGiaQSDDatDTO, bool>>>();
            // ID is nullable here: a null ID becomes empty text and a 0 becomes "0", and both skip
            // the filter; any other value is matched against BANGGIA_QUYETDINH_ID.
            if ((ID + "") != "")
            {
                if ((ID + "") != "0")
                {
                    lstPredicates.Add(x => x.BANGGIA_QUYETDINH_ID == ID);
                }
            }
            // IsNullOrEmpty lets a whitespace-only value through, so " " still becomes a Contains
            // filter; the area-code checks further down use IsNullOrWhiteSpace and skip such a
            // value.
            if (!string.IsNullOrEmpty(SO_VAN_BAN))
            {
                lstPredicates.Add(x => x.SO_VAN_BAN.Contains(SO_VAN_BAN));
            }
            if (!string.IsNullOrEmpty(QD_KE_HOACH))
                {
                lstPredicates.Add(x => x.QD_KE_HOACH.Contains(QD_KE_HOACH));
            }
            if (!string.IsNullOrEmpty(CANHAN_TOCHUC))
            {
                lstPredicates.Add(x => x.CANHAN_TOCHUC.Contains(CANHAN_TOCHUC));
            }
            if (!string.IsNullOrEmpty(TEN_TAI_SAN))
            {
                lstPredicates.Add(x => x.TEN_TAI_SAN.Contains(TEN_TAI_SAN));
            }
            if (!string.IsNullOrEmpty(SO_TO))
            {
                lstPredicates.Add(x => x.SO_TO.Contains(SO_TO));
            }
            if (!string.IsNullOrEmpty(SO_THUA_DAT))
            {
                // SO_THUA_DAT needs an equal value rather than a contained one, so a partial value
                // finds no row unless it is identical.
                lstPredicates.Add(x => x.SO_THUA_DAT == SO_THUA_DAT);
            }
            if (NGAY_DAU_GIA_TU.HasValue)
            {
                lstPredicates.Add(x => x.NGAY_DAU_GIA >= NGAY_DAU_GIA_TU);
            }
            if ( NGAY_DAU_GIA_DEN.HasValue)
            {
                // The end date is compared as given, time of day included, so an end bound at
                // midnight excludes later auctions on that same day.
                lstPredicates.Add(x => x.NGAY_DAU_GIA <= NGAY_DAU_GIA_DEN);
            }
            if (!string.IsNullOrEmpty(DIA_CHI))
            {
                lstPredicates.Add(x => x.DIA_CHI.Contains(DIA_CHI));
            }
            // Both price bounds are inclusive, and either may be set alone to give an open-ended
            // range.
            if (GIA_TRUNG_GIA_TU.HasValue )
            {
                lstPredicates.Add(x => x.GIA_TRUNG_GIA >= GIA_TRUNG_GIA_TU);
            }
            if (GIA_TRUNG_GIA_DEN.HasValue )
            {
                lstPredicates.Add(x => x.GIA_TRUNG_GIA <= GIA_TRUNG_GIA_DEN);
            }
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

            return lstPredicates;
        }
    }
}
