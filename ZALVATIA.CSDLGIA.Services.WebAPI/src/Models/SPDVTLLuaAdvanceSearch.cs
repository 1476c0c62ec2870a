/*
 * Builds filter expressions over SPDVTLLuaDTO from the search fields that carry a value. It
 * filters on the linked decision id, a whole-day creation date range, a rice price range, region
 * and a substring of BIENPHAP_CONGTRINH. Each set field adds one predicate, and with nothing set
 * the list is empty.
 */
using ZALVATIA.CSDLGIA.Data.Dto;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Linq;
using System.Linq.Expressions;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Models
{
    public class SPDVTLLuaAdvanceSearch : IAdvanceSearch<SPDVTLLuaDTO>
    {
        public int ID { get; set; }
        public int? VUNG_MIEN { get; set; }
        public string BIENPHAP_CONGTRINH { get; set; }
        public decimal? GIA_LUA_TU { get; set; }
        public decimal? GIA_LUA_DEN { get; set; }
        public DateTime? NGAY_TAO_TU { get; set; }
        public DateTime? NGAY_TAO_DEN { get; set; }

        public List<Expression<Func<SPDVTLLuaDTO, bool>>> GetPredicates()
        {
            var ret = new List<Expression<Func<SPDVTLLuaDTO, bool>>>();

            // A nonzero ID is matched against BANGGIA_QUYETDINH_ID, not the row key.
            if (ID.ToString() != string.Empty && ID.ToString() != "0")
            {
                ret.Add(x => x.BANGGIA_QUYETDINH_ID == this.ID);
            }

            if (NGAY_TAO_DEN.HasValue)
            {
                // The end bound is moved to 23:59:59.999 of its day, so rows from any time on that
                // day are kept.
                var ngayDen = NGAY_TAO_DEN.Value.AddDays(1).Date.AddMilliseconds(-1);
                ret.Add(x => x.NGAY_TAO <= ngayDen);
            }
            if (NGAY_TAO_TU.HasValue)
            {
                var ngayTu = NGAY_TAO_TU.Value.Date;
                ret.Add(x => x.NGAY_TAO >= ngayTu);
            }

            // A null decimal? prints as "", so null skips this filter, as does a value that prints
            // exactly "0". A zero with decimals, such as 0.00, prints "0.00", so it still adds the
            // bound.
            if (GIA_LUA_TU.ToString() != string.Empty && GIA_LUA_TU.ToString() != "0")
            {
                // Both price bounds are inclusive.
                ret.Add(x => x.GIA >= this.GIA_LUA_TU);
            }
            if (GIA_LUA_DEN.ToString() != string.Empty && GIA_LUA_DEN.ToString() != "0")
            {
                ret.Add(x => x.GIA <= this.GIA_LUA_DEN);
            }
            // The same text test on an int? means null or 0 gives no region filter.
            if (VUNG_MIEN.ToString() != string.Empty && VUNG_MIEN.ToString() != "0")
            {
                ret.Add(x => x.VUNG_MIEN == this.VUNG_MIEN);
            }

            if (!string.IsNullOrEmpty(BIENPHAP_CONGTRINH))
            {
                // BIENPHAP_CONGTRINH is a substring match, and it is read through the object when
                // the expression runs.
                ret.Add(x => x.BIENPHAP_CONGTRINH.Contains(BIENPHAP_CONGTRINH));
            }

            return ret;
        }
    }
}
