/*
 * Turns the filled-in search fields into a list of filter expressions over CHBangGiaDTO. Each
 * field adds one predicate, in the order the checks run. A field left null, empty, or at its "no
 * filter" value adds nothing, so an untouched object yields an empty list. Most lambdas read the
 * properties through `this`, so they see the object's values when the expression is evaluated. The
 * date bounds are copied into locals first, so they stay fixed at the values computed here.
 */
using ZALVATIA.CSDLGIA.Data.Dto;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Linq.Expressions;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Models
{
    public class ADVSearchCHBangGia : IAdvanceSearch<CHBangGiaDTO>
    {
        public int FORM_NHAP_ID { get; set; }
        public string MA_BANG_GIA { get; set; }
        public string TEN_BANG_GIA { get; set; }
        public string LOAI_DICH_VU { get; set; }        
        public string MA_TINH { get; set; }
        public string MA_HUYEN { get; set; }
        public string MA_XA { get; set; }
        public DateTime? NGAY_TAO_TU { get; set; }
        public DateTime? NGAY_TAO_DEN { get; set; }
        public int? NGUOI_TAO { get; set; }
        public int? TRANG_THAI { get; set; }
        public List<Expression<Func<CHBangGiaDTO, bool>>> GetPredicates()
        {
            var ret = new List<Expression<Func<CHBangGiaDTO, bool>>>();

            // FORM_NHAP_ID is a plain int, so its text is never empty; only the "0" test matters,
            // and 0 (the default when not supplied) means no form filter.
            if (FORM_NHAP_ID.ToString() != string.Empty && FORM_NHAP_ID.ToString() != "0")
            {
                ret.Add(x => x.FORM_NHAP_ID == this.FORM_NHAP_ID);
            }

            // Null, empty and the literal "0" all mean no filter; any other text, even spaces,
            // becomes a substring match.
            if ((MA_BANG_GIA ?? string.Empty) != string.Empty && (MA_BANG_GIA ?? string.Empty) != "0")
            {
                // Appending "" turns a null column into empty text before ToLower. Lowering both
                // sides and testing IndexOf >= 0 makes this a case-insensitive contains, so "bg"
                // matches "ABG-01".
                ret.Add(x => (x.MA_BANG_GIA + "").ToLower().IndexOf(this.MA_BANG_GIA.ToLower()) >= 0);
            }
            if ((TEN_BANG_GIA ?? string.Empty) != string.Empty && (TEN_BANG_GIA ?? string.Empty) != "0")
            {
                ret.Add(x => (x.TEN_BANG_GIA + "").ToLower().IndexOf(this.TEN_BANG_GIA.ToLower()) >= 0);
            }

            if (NGAY_TAO_TU.HasValue)
            {
                // The start bound is cut to midnight, so rows from any time on the first day are
                // kept.
                var ngayTu = NGAY_TAO_TU.Value.Date;
                ret.Add(x => x.NGAY_TAO >= ngayTu);
            }
            if (NGAY_TAO_DEN.HasValue)
            {
                // The end bound becomes the last millisecond of the given day: day D at 10:00 goes
                // to D+1 at 00:00, then back 1 ms to D at 23:59:59.999, so the whole end day is
                // included.
                var ngayDen = NGAY_TAO_DEN.Value.AddDays(1).Date.AddMilliseconds(-1);
                ret.Add(x => x.NGAY_TAO <= ngayDen);
            }

            if (TRANG_THAI.HasValue)
            {                
                // Unlike NGUOI_TAO below, a TRANG_THAI of 0 is a real filter value here.
                ret.Add(x => x.TRANG_THAI == this.TRANG_THAI);
            }

            if (NGUOI_TAO.HasValue)
            {
                // A creator id of 0 is treated the same as no value.
                if(NGUOI_TAO!=0)
                ret.Add(x => x.NGUOI_TAO == this.NGUOI_TAO);
            }

            // Location and service-type codes match exactly, and a whitespace-only value counts as
            // unset.
            if (!string.IsNullOrWhiteSpace(MA_TINH))
            {
                ret.Add(x => x.MA_TINH == this.MA_TINH);
            }
            if (!string.IsNullOrWhiteSpace(MA_HUYEN))
            {
                ret.Add(x => x.MA_HUYEN == this.MA_HUYEN);
            }
            if (!string.IsNullOrWhiteSpace(MA_XA))
            {
                ret.Add(x => x.MA_XA == this.MA_XA);
            }
            if (!string.IsNullOrWhiteSpace(LOAI_DICH_VU))
            {
                ret.Add(x => x.LOAI_DICH_VU == this.LOAI_DICH_VU);
            }

            return ret;
        }
    }
}
