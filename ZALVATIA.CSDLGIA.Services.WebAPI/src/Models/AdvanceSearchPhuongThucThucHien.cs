/*
 * Produces the filter list for PhuongThucThucHienDTO searches. The method code and name are
 * matched as case-insensitive substrings, the status and creator exactly, and the creation date as
 * a range. Each field is tested on its own rules for what counts as unset, so empty, null and 0 do
 * not behave the same for every field.
 */
using System.Collections.Generic;
using ZALVATIA.CSDLGIA.Data.Dto;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Models
{
    public class AdvanceSearchPhuongThucThucHien: IAdvanceSearch<PhuongThucThucHienDTO>
    {
        public string MA_PHUONG_THUC { get; set; }
        public string TEN_PHUONG_THUC { get; set; }
        public string MO_TA { get; set; }
        public int? TRANG_THAI { get; set; }
        public int? NGUOI_TAO { get; set; }
        public System.DateTime? NGAY_TAO { get; set; }
        public System.DateTime? NGAY_TAO_TU { get; set; }
        public System.DateTime? NGAY_TAO_DEN { get; set; }

        public List<System.Linq.Expressions.Expression<System.Func<PhuongThucThucHienDTO, bool>>> GetPredicates()
        {
            var predicates = new List<System.Linq.Expressions.Expression<System.Func<PhuongThucThucHienDTO, bool>>>();
            if ((MA_PHUONG_THUC + "") != "")
            {
                // "0" means no filter. Otherwise a null row code is read as empty text, and the
                // code must contain the value in any case.
                if ((MA_PHUONG_THUC + "") != "0")
                    predicates.Add(x => (x.MA_PHUONG_THUC + "").ToLower().IndexOf(MA_PHUONG_THUC.ToLower()) >= 0);
            }
            if ((TEN_PHUONG_THUC + "") != "")
            {
                if ((TEN_PHUONG_THUC + "") != "0")
                    predicates.Add(x => (x.TEN_PHUONG_THUC + "").ToLower().IndexOf(TEN_PHUONG_THUC.ToLower()) >= 0);
            }
            if ((TRANG_THAI + "") != "")
            {
                // A status of 0 is skipped along with null, so searching for status 0 returns
                // every status.
                if ((TRANG_THAI + "") != "0")
                    predicates.Add(x => x.TRANG_THAI == TRANG_THAI);
            }
            // Only null is skipped here, so a creator of 0 still adds an equality filter, unlike
            // the status above.
            if ((NGUOI_TAO + "") != "")
            {
                predicates.Add(x => x.NGUOI_TAO == NGUOI_TAO);
            }
            // The start bound keeps its time part, while the end bound is pushed to the last
            // millisecond of its day.
            if (NGAY_TAO_TU.HasValue)
                predicates.Add(x => x.NGAY_TAO >= NGAY_TAO_TU);
            if (NGAY_TAO_DEN.HasValue)
            {
                var ngayDen = NGAY_TAO_DEN.Value.AddDays(1).Date.AddMilliseconds(-1);
                predicates.Add(x => x.NGAY_TAO <= ngayDen);
            }
            return predicates;
        }
    }
}
