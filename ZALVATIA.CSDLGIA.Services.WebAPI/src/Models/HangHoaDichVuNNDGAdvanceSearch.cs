/*
 * Turns the optional filters of a goods-and-services search into a list of LINQ expression
 * predicates over HangHoaDichVuNNDGDTO. GetPredicates checks each input and adds a condition only
 * for those that carry a value. Id, status, creator and unit of measure compare exactly, name and
 * code match as case-insensitive substrings, and two dates bound the creation time. An empty list
 * results when nothing is set.
 */
using ZALVATIA.CSDLGIA.Data.Dto;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Models
{
    public class HangHoaDichVuNNDGAdvanceSearch : IAdvanceSearch<HangHoaDichVuNNDGDTO>
    {
        public int ID { get; set; }
        public string TEN_HANG_HOA { get; set; }
        public string MA_HANG_HOA { get; set; }
        public int? TRANG_THAI { get; set; }
        public int? NGUOI_TAO_ID { get; set; }
        public DateTime? NGAY_TAO { get; set; }
        
        public DateTime? NGAY_TAO_TU { get; set; }
        public DateTime? NGAY_TAO_DEN { get; set; }
        public int? DON_VI_TINH_ID { get; set; }
       
        public List<Expression<Func<HangHoaDichVuNNDGDTO, bool>>> GetPredicates()
        {
            List<Expression<Func<HangHoaDichVuNNDGDTO, bool>>> ListWHERE = new List<Expression<Func<HangHoaDichVuNNDGDTO, bool>>>();
            
            // ID is a non-nullable int, so only its default 0 skips the Id filter.
            if ((ID.ToString() ?? "") != "") {
                if ((ID.ToString() ?? "") != "0")
                {
                    ListWHERE.Add(x => x.Id == ID);
                }
            }
            
            if ((TEN_HANG_HOA ?? "") != "")
            {
                if ((TEN_HANG_HOA ?? "") != "0")
                {
                    // Appending "" lets a null stored name become an empty string before ToLower,
                    // so the row simply fails to match.
                    ListWHERE.Add(x => (x.TEN_HANG_HOA + "").ToLower().IndexOf(TEN_HANG_HOA.ToLower()) >= 0);
                }
            }
            
            if ((MA_HANG_HOA ?? "") != "")
            {
                if ((MA_HANG_HOA ?? "") != "0")
                {
                    ListWHERE.Add(x => (x.MA_HANG_HOA + "").ToLower().IndexOf(MA_HANG_HOA.ToLower()) >= 0);
                }
            }
            
            if (TRANG_THAI.HasValue)
            {
                ListWHERE.Add(x => x.TRANG_THAI == TRANG_THAI);
            }
            
            
            // An unset nullable gives an empty string and 0 gives "0", so both skip the creator
            // filter.
            if ((NGUOI_TAO_ID.ToString() ?? "") != "")
            {
                if ((NGUOI_TAO_ID.ToString() ?? "") != "0")
                {
                    ListWHERE.Add(x => x.NGUOI_TAO == NGUOI_TAO_ID );
                }
            }

            if (NGAY_TAO_TU.HasValue)
            {
                ListWHERE.Add(x => x.NGAY_TAO >= NGAY_TAO_TU);
            }
            
            // Any unit-of-measure id, including 0, adds an exact match. Only null skips it.
            if (DON_VI_TINH_ID.HasValue)
            {
                ListWHERE.Add(x => x.DON_VI_TINH_ID == DON_VI_TINH_ID );
            }
            if (NGAY_TAO_DEN.HasValue)
            {
                // The end date becomes the last millisecond of its day, so D at 10:15 turns into D
                // at 23:59:59.999 and the whole day is included.
                DateTime ngayDen = NGAY_TAO_DEN.Value.AddDays(1).Date.AddMilliseconds(-1);
                ListWHERE.Add(x => x.NGAY_TAO <= ngayDen);
            }
            return ListWHERE;
        }
    }
}
