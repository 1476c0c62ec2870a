/*
 * Builds filter expressions over DichVuKhamChuaBenhDTO from the search fields that carry a value.
 * It checks code and name by substring, creation date as a whole-day range, and status, creator
 * and type by equality. Each active field adds one predicate to the returned list, and with
 * nothing set the list is empty.
 */
using ZALVATIA.CSDLGIA.Data.Dto;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Linq.Expressions;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Models
{
    public class ADVSearchDichVuKhamChuaBenh : IAdvanceSearch<DichVuKhamChuaBenhDTO>
    {
        public int BAC_HANG_ID { get; set; }
        public string MA_DVKCB { get; set; }
        public string TEN_DVKCB { get; set; }
        public DateTime? NGAY_TAO_TU { get; set; }
        public DateTime? NGAY_TAO_DEN { get; set; }
        public int? NGUOI_TAO { get; set; }
        public int? TRANG_THAI { get; set; }        
        public int? LOAI_DVKCB { get; set; }

        public List<Expression<Func<DichVuKhamChuaBenhDTO, bool>>> GetPredicates()
        {
            var ret = new List<Expression<Func<DichVuKhamChuaBenhDTO, bool>>>();
            // Null, empty or "0" skips the code filter. Other text is matched case-insensitively
            // anywhere in the code.
            if ((MA_DVKCB ?? string.Empty) != string.Empty && (MA_DVKCB ?? string.Empty) != "0")
            {
                // The `+ ""` keeps a null column from reaching ToLower.
                ret.Add(x => (x.MA_DVKCB + "").ToLower().IndexOf(this.MA_DVKCB.ToLower()) >= 0);
            }
            if ((TEN_DVKCB ?? string.Empty) != string.Empty && (TEN_DVKCB ?? string.Empty) != "0")
            {
                ret.Add(x => (x.TEN_DVKCB + "").ToLower().IndexOf(this.TEN_DVKCB.ToLower()) >= 0);
            }

            if (NGAY_TAO_TU.HasValue)
            {
                var ngayTu = NGAY_TAO_TU.Value.Date;
                ret.Add(x => x.NGAY_TAO >= ngayTu);
            }
            if (NGAY_TAO_DEN.HasValue)
            {
                // For example, an end value on day D at any hour becomes D at 23:59:59.999, so
                // rows created late on D still match.
                var ngayDen = NGAY_TAO_DEN.Value.AddDays(1).Date.AddMilliseconds(-1);
                ret.Add(x => x.NGAY_TAO <= ngayDen);
            }

            if (TRANG_THAI.HasValue)
            {
                ret.Add(x => x.TRANG_THAI == this.TRANG_THAI);
            }

            if (NGUOI_TAO.HasValue)
            {
                // A creator id of 0 adds no filter, while a status of 0 above does.
                if (NGUOI_TAO != 0)
                    ret.Add(x => x.NGUOI_TAO == this.NGUOI_TAO);
            }
            // Any supplied LOAI_DVKCB, including 0, is matched exactly.
            if (LOAI_DVKCB.HasValue)
            {                
                ret.Add(x => x.LOAI_DVKCB == this.LOAI_DVKCB);               
            }

            return ret;
        }
    }
}
