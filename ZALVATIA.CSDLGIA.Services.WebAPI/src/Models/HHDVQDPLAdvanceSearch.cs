/*
 * Builds LINQ predicates over HHDVQDPLDTO from optional filters: BANGGIA_QUYETDINH_ID, an
 * effective-period window, area codes, a goods or service name and a unit-price range. Here the
 * dates are compared as given, with no widening to whole days, and the text filters use Contains
 * without lowercasing or trimming.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using ZALVATIA.CSDLGIA.Data.Dto;
using System.Linq.Expressions;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Models
{
    public class HHDVQDPLAdvanceSearch : IAdvanceSearch<HHDVQDPLDTO>
    {
        public int ID { get; set; }

        public string LOAI_DICH_VU { get; set; }

        public string SO_QUYET_DINH { get; set; }

        public DateTime? NGAYTAO { get; set; }

        public DateTime? HIEU_LUC_TU { get; set; }

        public string TEN_HANGHOA_DICHVU { get; set; }

        public DateTime? HIEU_LUC_DEN { get; set; }

        public decimal? DON_GIA_TU { get; set; }

        public decimal? DON_GIA_DEN { get; set; }

        public string DIA_BAN { get; set; }

        public string MA_TINH { get; set; }

        public string MA_HUYEN { get; set; }

        public string MA_XA { get; set; }
        public string MA_DIA_BAN { get; set; }

        public List<Expression<Func<HHDVQDPLDTO, bool>>> GetPredicates()
        {
            List<Expression<Func<HHDVQDPLDTO, bool>>> predicates = new List<Expression<Func<HHDVQDPLDTO, bool>>>();
            // ID is an int, so only zero turns this filter off; it is compared with
            // BANGGIA_QUYETDINH_ID, not the row's own Id.
            if ((this.ID + "") != "")
            {
                if ((this.ID + "") != "0")
                {
                    predicates.Add(x => x.BANGGIA_QUYETDINH_ID == this.ID);
                }
            }
            // If the end value is a date at midnight, rows whose HIEU_LUC_DEN falls later that
            // same day are excluded.
            if (this.HIEU_LUC_DEN != null)
            {
                predicates.Add(x => x.HIEU_LUC_DEN <= this.HIEU_LUC_DEN);
            }
            if (this.HIEU_LUC_TU != null)
            {
                predicates.Add(x => x.HIEU_LUC_TU >= this.HIEU_LUC_TU);
            }
            // A substring match, so a short code also selects longer codes containing it, while
            // MA_TINH, MA_HUYEN and MA_XA need exact equality.
            if (!string.IsNullOrWhiteSpace(this.MA_DIA_BAN))
            {
                predicates.Add(x => x.MA_DIA_BAN.Contains(this.MA_DIA_BAN));
            }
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
            if (!string.IsNullOrWhiteSpace(this.TEN_HANGHOA_DICHVU))
            {
                predicates.Add(x => x.TEN_HANGHOA_DICHVU.Contains(this.TEN_HANGHOA_DICHVU));
            }
            // Inclusive price range; either side may be set alone.
            if (this.DON_GIA_TU != null)
            {
                predicates.Add(x => x.DON_GIA >= this.DON_GIA_TU);
            }
            if (this.DON_GIA_DEN != null)
            {
                predicates.Add(x => x.DON_GIA <= this.DON_GIA_DEN);
            }
            return predicates;
        }
    }
}
