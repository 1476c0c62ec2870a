/*
 * Turns a set of optional search criteria into a list of LINQ expression predicates over
 * GiaGiaoDichDatDTO records, through the GetPredicates method required by IAdvanceSearch. Criteria
 * left unset add nothing, so an instance with default values yields an empty list. Text criteria
 * match as case-insensitive substrings, while numeric codes, dates and prices match exactly or as
 * inclusive ranges.
 */
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.Utils.Service;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq.Dynamic;
using System.Linq.Expressions;
using System.Web;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Models
{
    public class ADVSearchGiaGiaoDichDat : IAdvanceSearch<GiaGiaoDichDatDTO>
    {
        public int ID { get; set; }
        public int? LOAI_GIA { get; set; }
        public int? LOAI_BDS { get; set; }
        public decimal? GIA_GIAO_DICH_TU { get; set; }
        public decimal? GIA_GIAO_DICH_DEN { get; set; }
        public string TEN_TAI_SAN { get; set; }
        public string BEN_BAN_CHOTHUE { get; set; }
        public string BEN_MUA_THUE { get; set; }
        public string MA_TINH { get; set; }
        public string MA_HUYEN { get; set; }
        public string MA_XA { get; set; }
        public int? TRANGTHAI { get; set; }
        public int? NGUOITAO_ID { get; set; }
        public DateTime? NGAY_GIAO_DICH_TU { get; set; }
        public DateTime? NGAY_GIAO_DICH_DEN { get; set; }
        /// <summary>
        /// The lambdas capture this instance, not copies of its properties, so a predicate reads
        /// each property when it is evaluated; changing a property after this call alters
        /// predicates already returned, except for the end-date bound, which is first copied into a
        /// local.
        /// </summary>
        public List<Expression<Func<GiaGiaoDichDatDTO, bool>>> GetPredicates()
        {
            var lstPredicates = new List<Expression<Func<GiaGiaoDichDatDTO, bool>>>();
            // ID is a non-nullable int, so its text is never empty; only the default 0 skips the
            // ID filter.
            if ((ID + "") != "")
            {
                if ((ID + "") != "0")
                {
                    lstPredicates.Add(x => x.Id == ID);
                }
            }
            // Appending an empty string makes a null criterion read as empty text, so null, empty
            // and exactly "0" all skip this filter; the text fields below repeat this pattern.
            if ((TEN_TAI_SAN + "") != "")
            {
                if ((TEN_TAI_SAN + "") != "0")
                {
                    // Lower-casing both sides and testing IndexOf >= 0 gives a case-insensitive
                    // substring match, and the row field is also concatenated with an empty string
                    // so a null field is lowered as empty text.
                    lstPredicates.Add(x => ((x.TEN_TAI_SAN + "").ToLower().IndexOf(TEN_TAI_SAN.ToLower()) >= 0));
                }
            }
            if ((BEN_BAN_CHOTHUE + "") != "")
            {
                if ((BEN_BAN_CHOTHUE + "") != "0")
                {
                    lstPredicates.Add(x => ((x.BEN_BAN_CHOTHUE + "").ToLower().IndexOf(BEN_BAN_CHOTHUE.ToLower()) >= 0));
                }
            }
            if ((BEN_MUA_THUE + "") != "")
            {
                if ((BEN_MUA_THUE + "") != "0")
                {
                    lstPredicates.Add(x => ((x.BEN_MUA_THUE + "").ToLower().IndexOf(BEN_MUA_THUE.ToLower()) >= 0));
                }
            }
            if ((MA_TINH + "") != "")
            {
                if ((MA_TINH + "") != "0")
                {
                    lstPredicates.Add(x => ((x.MA_TINH + "").ToLower().IndexOf(MA_TINH.ToLower()) >= 0));
                }
            }
            if ((MA_HUYEN + "") != "")
            {
                if ((MA_HUYEN + "") != "0")
                {
                    lstPredicates.Add(x => ((x.MA_HUYEN + "").ToLower().IndexOf(MA_HUYEN.ToLower()) >= 0));
                }
            }
            if ((MA_XA + "") != "")
            {
                if ((MA_XA + "") != "0")
                {
                    lstPredicates.Add(x => ((x.MA_XA + "").ToLower().IndexOf(MA_XA.ToLower()) >= 0));
                }
            }
            if (LOAI_GIA.HasValue)
            {
                lstPredicates.Add(x => x.LOAI_GIA == LOAI_GIA);
            }
            if (LOAI_BDS.HasValue)
            {
                lstPredicates.Add(x => x.LOAI_BDS == LOAI_BDS);
            }
            if( NGAY_GIAO_DICH_TU.HasValue)
            {
                lstPredicates.Add(x => x.NGAY_GIAO_DICH >= NGAY_GIAO_DICH_TU);
            }
            if( NGAY_GIAO_DICH_DEN.HasValue)
            {
                // The end date is moved to the last millisecond of its day so the whole of that
                // day is included: day D at 14:30 becomes D+1 at 14:30, then D+1 at midnight, then
                // D at 23:59:59.999.
                var ngayDen = NGAY_GIAO_DICH_DEN.Value.AddDays(1).Date.AddMilliseconds(-1);
                lstPredicates.Add(x => x.NGAY_GIAO_DICH <= ngayDen);
            }
            if (GIA_GIAO_DICH_TU.HasValue)
            {
                lstPredicates.Add(x => x.GIA_GIAO_DICH >= GIA_GIAO_DICH_TU);
            }
            if (GIA_GIAO_DICH_DEN.HasValue)
            {
                lstPredicates.Add(x => x.GIA_GIAO_DICH <= GIA_GIAO_DICH_DEN);
            }
            return lstPredicates;
        }
    }
}
