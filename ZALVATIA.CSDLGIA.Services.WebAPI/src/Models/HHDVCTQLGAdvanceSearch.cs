/*
 * Turns the filled-in fields of a price-list search form into a list of filter expressions over
 * HHDVCTQLGDTO records. Each field that carries a value adds one expression, and null, blank or
 * zero-ID fields add nothing. GetPredicates only builds and returns the list, and the caller
 * decides how the expressions are applied. The lambdas read this instance's properties, so they
 * use the values held when the query runs, not when the list was built.
 */
using ZALVATIA.CSDLGIA.Data.Dto;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Models
{
    public class HHDVCTQLGAdvanceSearch : IAdvanceSearch<CSDLGIA.Data.Dto.HHDVCTQLGDTO>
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


        public List<Expression<Func<HHDVCTQLGDTO, bool>>> GetPredicates()
        {
            var expressions = new List<Expression<Func<HHDVCTQLGDTO, bool>>>();
         
            // Only an ID of 0 adds no filter; for example, ID 15 keeps just the records whose
            // BANGGIA_QUYETDINH_ID is 15.
            if ((ID.ToString() ?? "") != "")
            {
                if ((ID.ToString() ?? "") != "0")
                {
                    expressions.Add(x => x.BANGGIA_QUYETDINH_ID == ID);
                }
            }
            if (HIEU_LUC_DEN != null)
            {
                // The bound is compared as given, with the time of day included rather than
                // widened to a whole day, so an end of 17:00 excludes a record ending at 18:00 the
                // same day.
                expressions.Add(x => x.HIEU_LUC_DEN <= HIEU_LUC_DEN);
            }
            if (HIEU_LUC_TU != null)
            {
                expressions.Add(x => x.HIEU_LUC_TU >= HIEU_LUC_TU);
            }
            if (!string.IsNullOrWhiteSpace(MA_DIA_BAN))
            {
                // This is a substring match, so a code of 01 also keeps records whose MA_DIA_BAN
                // is 0101 or 1201; MA_TINH, MA_HUYEN and MA_XA below need an exact match.
                expressions.Add(x => x.MA_DIA_BAN.Contains(MA_DIA_BAN));

            }
            if (!string.IsNullOrWhiteSpace(MA_TINH))
            {
                expressions.Add(x => x.MA_TINH == MA_TINH);
            }
            if (!string.IsNullOrWhiteSpace(MA_HUYEN))
            {
                expressions.Add(x => x.MA_HUYEN == MA_HUYEN);
            }
            if (!string.IsNullOrWhiteSpace(MA_XA))
            {
                expressions.Add(x => x.MA_XA == MA_XA);
            }
            if (!string.IsNullOrWhiteSpace(TEN_HANGHOA_DICHVU))
            {
                expressions.Add(x => x.TEN_HANGHOA_DICHVU.Contains(TEN_HANGHOA_DICHVU));
            }
            if (DON_GIA_TU != null)
            {
                // DON_GIA_TU and DON_GIA_DEN are inclusive and independent: 100 and 200 keep
                // prices from 100 to 200, and a from-value above the to-value leaves no record
                // matching both.
                expressions.Add(x => x.DON_GIA >= DON_GIA_TU);
            }
            if (DON_GIA_DEN != null)
            {
                expressions.Add(x => x.DON_GIA <= DON_GIA_DEN);
            }

            return expressions;
        }
    }
}
