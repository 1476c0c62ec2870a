/*
 * Turns the optional filters of a public-service catalogue search into a list of LINQ expression
 * predicates over DMDichVuCongIchDTO. GetPredicates adds a condition for each set input. The id
 * and a single creation date compare exactly, name and code match as case-insensitive substrings,
 * and a from/to pair bounds the creation time. Inputs left unset add nothing.
 */
using ZALVATIA.CSDLGIA.Data.Dto;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Models
{
    public class DMDichVuCongIchAdvanceSearch : IAdvanceSearch<DMDichVuCongIchDTO>
    {
        public int ID { get; set; }
        public string TEN_DICH_VU { get; set; }
        public string MA_DICH_VU { get; set; }
        public int? TRANG_THAI { get; set; }
        public int? NGUOI_TAO_ID { get; set; }
        public DateTime? NGAY_TAO { get; set; }
        
        public DateTime? NGAY_TAO_TU { get; set; }
        public DateTime? NGAY_TAO_DEN { get; set; }
       
        public List<Expression<Func<DMDichVuCongIchDTO, bool>>> GetPredicates()
        {
            List<Expression<Func<DMDichVuCongIchDTO, bool>>> ListWHERE = new List<Expression<Func<DMDichVuCongIchDTO, bool>>>();
            
            // ID is a non-nullable int, so its text is never empty. Only the default 0 skips the
            // Id filter.
            if ((ID.ToString() ?? "") != "") {
                if ((ID.ToString() ?? "") != "0")
                {
                    ListWHERE.Add(x => x.Id == ID);
                }
            }
            
            if ((TEN_DICH_VU ?? "") != "")
            {
                if ((TEN_DICH_VU ?? "") != "0")
                {
                    ListWHERE.Add(x => (x.TEN_DICH_VU + "").ToLower().IndexOf(TEN_DICH_VU.ToLower()) >= 0);
                }
            }
            
            if ((MA_DICH_VU ?? "") != "")
            {
                if ((MA_DICH_VU ?? "") != "0")
                {
                    ListWHERE.Add(x => (x.MA_DICH_VU + "").ToLower().IndexOf(MA_DICH_VU.ToLower()) >= 0);
                }
            }
            
            if (TRANG_THAI.HasValue)
            {
                ListWHERE.Add(x => x.TRANG_THAI == TRANG_THAI);
            }
            
            
            // A nullable date's ToString is empty only when no date is set. Any supplied date
            // therefore adds an exact match on NGAY_TAO, time of day included. This can be
            // combined with the from/to range below.
            if ((NGAY_TAO.ToString() ?? "") != "")
            {
                if ((NGAY_TAO.ToString() ?? "") != "0")
                {
                    ListWHERE.Add(x => x.NGAY_TAO == NGAY_TAO );
                }
            }
            
            // HasValue alone decides here, so a creator id of 0 still adds a condition.
            if (NGUOI_TAO_ID.HasValue)
            {
                ListWHERE.Add(x => x.NGUOI_TAO == NGUOI_TAO_ID );
            }

            if (NGAY_TAO_TU.HasValue)
            {
                ListWHERE.Add(x => x.NGAY_TAO >= NGAY_TAO_TU);
            }
            if (NGAY_TAO_DEN.HasValue)
            {
                // Extends the upper bound to the last millisecond of that day, so records created
                // late on the chosen day still match.
                DateTime ngayDen = NGAY_TAO_DEN.Value.AddDays(1).Date.AddMilliseconds(-1);
                ListWHERE.Add(x => x.NGAY_TAO <= ngayDen);
            }
            return ListWHERE;
        }
    }
}
