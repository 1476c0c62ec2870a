/*
 * Turns the optional filters of a work-unit search into a list of LINQ expression predicates over
 * DonViCongTacDTO. GetPredicates adds one condition per filter that is set: ids and status compare
 * exactly, code and name match as case-insensitive substrings, and two dates bound the creation
 * time. Unset inputs add nothing, and an empty result means no filtering.
 */
using ZALVATIA.CSDLGIA.Data.Dto;
using System;
using System.Linq.Expressions;
using System.Collections.Generic;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Models
{
    public class ADVSearchDonViCongTac : IAdvanceSearch<DonViCongTacDTO>
    {
        public int ID { get; set; }
        public int? DONVI_ID { get; set; }
        public string MA_DONVI { get; set; }
        public string TEN_DONVI { get; set; }
        public int? TRANGTHAI { get; set; }
        public int? NGUOITAO_ID { get; set; }
        public DateTime? NGAY_TAO_TU { get; set; }
        public DateTime? NGAY_TAO_DEN { get; set; }
        public List<Expression<Func<DonViCongTacDTO, bool>>> GetPredicates()
        {
            List<Expression<Func<DonViCongTacDTO, bool>>> ListWHERE = new List<Expression<Func<DonViCongTacDTO, bool>>>();
            // ID is a non-nullable int whose ToString is never empty, so only the "0" test
            // decides. The default 0 adds no Id condition.
            if ((ID.ToString() ?? "") != "")
            {
                if ((ID.ToString() ?? "") != "0")
                {
                    ListWHERE.Add(x => x.Id == ID);
                }
            }
            if ((MA_DONVI ?? "") != "")
            {
                if ((MA_DONVI ?? "") != "0")
                {
                    ListWHERE.Add(x => (x.MA_DONVI + "").ToLower().IndexOf(MA_DONVI.ToLower()) >= 0);
                }
            }
            if ((TEN_DONVI ?? "") != "")
            {
                if ((TEN_DONVI ?? "") != "0")
                {
                    ListWHERE.Add(x => (x.TEN_DONVI + "").ToLower().IndexOf(TEN_DONVI.ToLower()) >= 0);
                }
            }
            if (DONVI_ID.HasValue)
            {
                // This keeps only units whose DONVI_ID equals the given one.
                ListWHERE.Add(x => x.DONVI_ID == DONVI_ID);
            }
            if (NGUOITAO_ID.HasValue)
            {
                // A creator id of 0 is treated the same as no creator filter.
                if ((NGUOITAO_ID.ToString() ?? "") != "0")
                {
                    ListWHERE.Add(x => x.NGUOITAO_ID == NGUOITAO_ID);
                }
            }
            if (NGAY_TAO_TU.HasValue)
            {
                // The lower bound is inclusive and is compared as given, with its time of day.
                ListWHERE.Add(x => x.NGAYTAO >= NGAY_TAO_TU);
            }
            if (NGAY_TAO_DEN.HasValue)
            {
                // Moves the upper bound to the last millisecond of the chosen day, so every record
                // created that day is kept. For example, day D at 14:30 becomes D+1 at 00:00, then
                // D at 23:59:59.999.
                DateTime ngayDen = NGAY_TAO_DEN.Value.AddDays(1).Date.AddMilliseconds(-1);
                ListWHERE.Add(x => x.NGAYTAO <= ngayDen);
            }
            // Only null skips the status filter. Unlike the id checks, a status of 0 still adds a
            // condition.
            if (TRANGTHAI.HasValue)
            {
                ListWHERE.Add(x => x.TRANGTHAI == TRANGTHAI);
            }
            return ListWHERE;
        }
    }
}
