/*
 * Turns optional search fields into LINQ predicates over DichVuDaoTaoDTO, with one predicate per
 * field that is set. Null, blank text, or 0 for ID count as unset. Date and fee bounds are
 * inclusive and compared as given, with no end-of-day adjustment. MA_DIA_BAN and DIA_BAN match as
 * substrings, while MA_TINH, MA_HUYEN and MA_XA must match exactly.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using ZALVATIA.CSDLGIA.Data.Dto;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Models
{
    public class DichVuDaoTaoAdvanceSearch : IAdvanceSearch<DichVuDaoTaoDTO>
    {
        public int ID { get; set; }
        public string LOAI_DICH_VU { get; set; }
        public string SO_QUYET_DINH { get; set; }
        public int? CAP_HOC_ID { get; set; }
        public DateTime? NGAYTAO { get; set; }
        public DateTime? HIEU_LUC_TU { get; set; }
        public string MA_TINH { get; set; }
        public string MA_HUYEN { get; set; }
        public string MA_XA { get; set; }
        public string MA_DIA_BAN { get; set; }
        public DateTime? HIEU_LUC_DEN { get; set; }
        public decimal? HOC_PHI_TU { get; set; }
        public decimal? HOC_PHI_DEN { get; set; }
        public string DIA_BAN { get; set; }
        public List<Expression<Func<DichVuDaoTaoDTO, bool>>> GetPredicates()
        {
            var predicates = new List<Expression<Func<DichVuDaoTaoDTO, bool>>>();
            
            // Adds the id filter only when ID is non-zero.
            if (ID.ToString() != "" && ID.ToString() != "0")
            {
                predicates.Add(x => x.BANGGIA_QUYETDINH_ID == ID);
            }
            // The time is compared as given, so a date-only value at midnight excludes records
            // whose HIEU_LUC_DEN falls later that same day.
            if (HIEU_LUC_DEN != null)
            {
                predicates.Add(x => x.HIEU_LUC_DEN <= HIEU_LUC_DEN);
            }
            if (HIEU_LUC_TU != null)
            {
                predicates.Add(x => x.HIEU_LUC_TU >= HIEU_LUC_TU);
            }
            if (!string.IsNullOrWhiteSpace(MA_DIA_BAN))
            {
                predicates.Add(x => x.MA_DIA_BAN.Contains(this.MA_DIA_BAN));
            }
            if (!string.IsNullOrWhiteSpace(MA_TINH))
            {
                predicates.Add(x => x.MA_TINH == this.MA_TINH);
            }
            if (!string.IsNullOrWhiteSpace(MA_HUYEN))
            {
                predicates.Add(x => x.MA_HUYEN == this.MA_HUYEN);
            }
            if (!string.IsNullOrWhiteSpace(MA_XA))
            {
                predicates.Add(x => x.MA_XA == this.MA_XA);
            }
            if (!string.IsNullOrWhiteSpace(DIA_BAN))
            {
                predicates.Add(x => x.DIA_BAN.Contains(this.DIA_BAN));
            }
            // Both fee bounds are inclusive. If HOC_PHI_TU is 500 and HOC_PHI_DEN is 300, no
            // record can satisfy both predicates.
            if (HOC_PHI_TU.HasValue)
            {
                predicates.Add(x => (x.HOC_PHI >= this.HOC_PHI_TU));
            }
            if (HOC_PHI_DEN.HasValue)
            {
                predicates.Add(x => (x.HOC_PHI <= this.HOC_PHI_DEN));
            }
            // Any CAP_HOC_ID value, including 0, adds a filter.
            if (CAP_HOC_ID.HasValue)
            {
                predicates.Add(x => x.CAP_HOC_ID == CAP_HOC_ID);
            }
            return predicates;
        }
    }
}
