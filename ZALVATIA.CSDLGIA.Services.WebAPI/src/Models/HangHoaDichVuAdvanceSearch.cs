/*
 * Turns the HangHoaDichVu search fields into filter expressions, one for each field that is set.
 * Id, status, creator and unit of measure are compared exactly. Names and codes are
 * case-insensitive substrings, and the creation date is an inclusive range. The list holds only
 * the chosen filters and is returned as it stands.
 */
using System;
using System.Collections.Generic;
using ZALVATIA.CSDLGIA.Data.Dto;
using System.Linq.Expressions;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Models
{
    public class HangHoaDichVuAdvanceSearch: IAdvanceSearch<HangHoaDichVuDTO>
    {
        public int ID { get; set; }
        public string TEN_HANG_HOA { get; set; }
        public string MA_HANG_HOA { get; set; }
        public System.Nullable<int> TRANG_THAI { get; set; }
        public System.Nullable<int> NGUOI_TAO_ID { get; set; }
        public System.Nullable<System.DateTime> NGAY_TAO { get; set; }
        public System.Nullable<System.DateTime> NGAY_TAO_TU { get; set; }
        public System.Nullable<System.DateTime> NGAY_TAO_DEN { get; set; }
        public Nullable<int> DON_VI_TINH_ID { get; set; }
        public List<Expression<Func<HangHoaDichVuDTO, bool>>> GetPredicates()
        {
            var predicates = new List<Expression<Func<HangHoaDichVuDTO, bool>>>();
            // ID is a non-nullable int, so the empty check always passes and only the default 0 is
            // skipped.
            if ((ID + "") != "")
            {
                if ((ID + "") != "0")
                    predicates.Add(x => x.Id == ID);
            }
            // Names and codes are lowercased on both sides and matched as substrings, and a null
            // row value is read as empty text. The value "0" adds no filter.
            if ((TEN_HANG_HOA + "") != "")
            {
                if ((TEN_HANG_HOA + "") != "0")
                    predicates.Add(x => (x.TEN_HANG_HOA + "").ToLower().IndexOf(TEN_HANG_HOA.ToLower())>=0);
            }
            if ((MA_HANG_HOA + "") != "")
            {
                if ((MA_HANG_HOA + "") != "0")
                    predicates.Add(x => (x.MA_HANG_HOA + "").ToLower().IndexOf(MA_HANG_HOA.ToLower()) >= 0);
            }
            // Only null is skipped, so a status of 0 still filters.
            if (TRANG_THAI.HasValue)
            {
                predicates.Add(x => x.TRANG_THAI == TRANG_THAI);
            }
            // Null and 0 are skipped. A set value is compared with the DTO's NGUOI_TAO field.
            if ((NGUOI_TAO_ID + "") != "")
            {
                if ((NGUOI_TAO_ID + "") != "0")
                    predicates.Add(x => x.NGUOI_TAO == NGUOI_TAO_ID);
            }
            if (NGAY_TAO_TU.HasValue)
                predicates.Add(x => x.NGAY_TAO >= NGAY_TAO_TU);

            // The unit of measure id is matched exactly whenever it is set.
            if (DON_VI_TINH_ID.HasValue)
                predicates.Add(x => x.DON_VI_TINH_ID == DON_VI_TINH_ID);

            if (NGAY_TAO_DEN.HasValue)
            {
                // The end of the range covers its whole day, so 15:30 becomes 23:59:59.999. The
                // start bound keeps its time part.
                var ngayDen = NGAY_TAO_DEN.Value.AddDays(1).Date.AddMilliseconds(-1);
                predicates.Add(x => x.NGAY_TAO <= ngayDen);
            }
            return predicates;
        }
    }
}
