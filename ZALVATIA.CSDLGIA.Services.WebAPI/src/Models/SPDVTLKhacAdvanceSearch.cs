/*
 * Turns the optional criteria on this object into a list of LINQ expression predicates over
 * SPDVTLKhacDTO and returns the list for the caller to apply. Each supplied criterion adds one
 * predicate, and each GetPredicates call builds a fresh list. Lambdas that use properties read
 * them when the expression is evaluated; the date bounds are first copied into locals.
 */
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.CSDLGIA.Data.Dto.HHDVNhaNuocDinhGia;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Web;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Models
{
    public class SPDVTLKhacAdvanceSearch : IAdvanceSearch<SPDVTLKhacDTO>
    {
        public int ID { get; set; }
        public int? PP_CAP_NUOC { get; set; }
        public string DT_DUNG_NUOC { get; set; }
        public decimal? GIA_KHAC_TU { get; set; }
        public decimal? GIA_KHAC_DEN { get; set; }
        public DateTime? NGAY_TAO_TU { get; set; }
        public DateTime? NGAY_TAO_DEN { get; set; }
        public List<Expression<Func<SPDVTLKhacDTO, bool>>> GetPredicates()
        {
            List<Expression<Func<SPDVTLKhacDTO, bool>>> predicates = new List<Expression<Func<SPDVTLKhacDTO, bool>>>();
            // An int always prints digits, so only the "0" test matters: ID 0 adds no
            // BANGGIA_QUYETDINH_ID filter.
            if (ID.ToString() != "")
            {
                if (ID.ToString() != "0")
                {
                    predicates.Add(x => x.BANGGIA_QUYETDINH_ID == this.ID);
                }
            }
            if (NGAY_TAO_DEN != null)
            {
                // Moves the upper bound to the last millisecond of its day, so a DEN of day D at
                // any hour still matches records created up to D 23:59:59.999.
                DateTime ngayDen = NGAY_TAO_DEN.Value.AddDays(1).Date.AddMilliseconds(-1);
                predicates.Add(x => x.NGAY_TAO <= ngayDen);
            }
            if (NGAY_TAO_TU != null)
            {
                // Drops the time part so the range starts at midnight of the chosen day.
                DateTime ngayTu = NGAY_TAO_TU.Value.Date;
                predicates.Add(x => x.NGAY_TAO >= ngayTu);
            }
            // A null decimal? prints as an empty string and zero as "0", so neither adds a price
            // bound.
            if (GIA_KHAC_TU.ToString() != "")
            {
                if (GIA_KHAC_TU.ToString() != "0")
                {
                    predicates.Add(x => x.GIA >= GIA_KHAC_TU);
                }
            }
            if (GIA_KHAC_DEN.ToString() != "")
            {
                if (GIA_KHAC_DEN.ToString() != "0")
                {
                    predicates.Add(x => x.GIA <= GIA_KHAC_DEN);
                }
            }
            if (PP_CAP_NUOC.ToString() != "")
            {
                if (PP_CAP_NUOC.ToString() != "0")
                {
                    predicates.Add(x => x.PP_CAP_NUOC == PP_CAP_NUOC);
                }
            }
            if (!String.IsNullOrEmpty(this.DT_DUNG_NUOC))
            {
                // Substring match on DT_DUNG_NUOC, not equality.
                predicates.Add(x => x.DT_DUNG_NUOC.Contains(DT_DUNG_NUOC));
            }
            return predicates;
        }
    }
}
