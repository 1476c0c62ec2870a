/*
 * Builds filter expressions over BatDongSanDTO from the search fields that carry a value. The id
 * matches exactly, name and the three location fields match by substring, and unit price can be
 * bounded on either side. A field left at its default adds no predicate.
 */
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.CSDLGIA.Services.WebAPI.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Web;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Models
{
    public class BatDongSanAdvanceSearch : IAdvanceSearch<BatDongSanDTO>
    {
        public int ID { get; set; }
        public string TEN { get; set; }
        public string TINH { get; set; }
        public string HUYEN { get; set; }
        public string XA { get; set; }
        public decimal? GIA_TU { get; set; }
        public decimal? GIA_DEN { get; set; }
        public string THONG_SO_KY_THUAT { get; set; }

        public List<Expression<Func<BatDongSanDTO, bool>>> GetPredicates()
        {
            var ret = new List<Expression<Func<BatDongSanDTO, bool>>>();

            // The int ID is never empty as text, so only 0 skips the id filter.
            if (ID.ToString() != string.Empty && ID.ToString() != "0")
            {
                ret.Add(x => x.Id == this.ID);
            }

            // Location and name use Contains rather than equality, so a partial value such as part
            // of a district name still matches.
            if (!string.IsNullOrEmpty(TEN))
            {
                // TEN is read through the object here, so a later change to it is seen when the
                // expression runs.
                ret.Add(x => x.TEN.Contains(TEN));
            }

            if (!string.IsNullOrEmpty(TINH))
            {
                ret.Add(x => x.TINH.Contains(TINH));
            }
            if (!string.IsNullOrEmpty(HUYEN))
            {
                ret.Add(x => x.HUYEN.Contains(HUYEN));
            }
            if (!string.IsNullOrEmpty(XA))
            {
                ret.Add(x => x.XA.Contains(XA));
            }

            // Either price bound can be given alone for an open range. Both bounds are inclusive,
            // so GIA_TU 100 with GIA_DEN 200 keeps prices from 100 to 200.
            if (GIA_TU.HasValue)
            {
                ret.Add(x => x.DON_GIA >= this.GIA_TU);
            }
            if (GIA_DEN.HasValue)
            {
                ret.Add(x => x.DON_GIA <= this.GIA_DEN);
            }

            return ret;
        }
    }
}
