/*
 * Builds the LINQ filters for PhanVungKinhTeDTO searches from whichever fields hold a value.
 * PHANVUNG_KINHTE_ID and NGUOI_TAO filter by equality unless they are zero, and MA_PHAN_VUNG and
 * TEN_PHAN_VUNG filter by case-insensitive substring. TRANG_THAI filters by equality when
 * non-null. NGAY_TAO_TU and NGAY_TAO_DEN limit NGAY_TAO to the days from the start date through
 * the end date inclusive. Each expression is independent, and the caller receives them as a list.
 */
using ZALVATIA.CSDLGIA.Data.Dto;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Web;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Models
{
    /// <summary>
    /// Class nhan tham so tim kiem
    /// </summary>
    public class ADVSearchPhanVungKinhTe : IAdvanceSearch<PhanVungKinhTeDTO>
    {
        public int PHANVUNG_KINHTE_ID { get; set; }

        public string MA_PHAN_VUNG { get; set; }

        public string TEN_PHAN_VUNG { get; set; }

        public DateTime? NGAY_TAO_TU { get; set; }
        public DateTime? NGAY_TAO_DEN { get; set; }

        public int? NGUOI_TAO { get; set; }

        public int? TRANG_THAI { get; set; }

        public List<Expression<Func<PhanVungKinhTeDTO, bool>>> GetPredicates()
        {
            var predicates = new List<Expression<Func<PhanVungKinhTeDTO, bool>>>();

            // As an int the id always prints as digits, so only an id of 0 skips this filter.
            if (PHANVUNG_KINHTE_ID + "" != "")
            {
                if (PHANVUNG_KINHTE_ID + "" != "0")
                    predicates.Add(x => x.PHANVUNG_KINHTE_ID == PHANVUNG_KINHTE_ID);
            }
            // null + "" is "", so a missing code is skipped, and "0" is skipped too. ToLower
            // inside the lambda therefore never sees null.
            if (MA_PHAN_VUNG + "" != "")
            {
                if (MA_PHAN_VUNG + "" != "0")
                    predicates.Add(x => (x.MA_PHAN_VUNG + "").ToLower().IndexOf(MA_PHAN_VUNG.ToLower()) >= 0);
            }
            if (TEN_PHAN_VUNG + "" != "")
            {
                if (TEN_PHAN_VUNG + "" != "0")
                    predicates.Add(x => (x.TEN_PHAN_VUNG + "").ToLower().IndexOf(TEN_PHAN_VUNG.ToLower()) >= 0);
            }
            if (NGAY_TAO_TU != null)
            {
                // Copied into a local at call time and cut to midnight, so the start day is
                // included in full.
                DateTime ngayTu = NGAY_TAO_TU.Value.Date;
                predicates.Add(x => x.NGAY_TAO >= ngayTu);
            }
            if (NGAY_TAO_DEN != null)
            {
                // AddDays(1).Date then minus 1 ms gives 23:59:59.999 of the end day; an end of
                // 09:15 still includes rows later that same day.
                DateTime ngayDen = NGAY_TAO_DEN.Value.AddDays(1).Date.AddMilliseconds(-1);
                predicates.Add(x => x.NGAY_TAO <= ngayDen);
            }

            // Any non-null status, including 0, adds an equality filter.
            if (TRANG_THAI != null)
            {
                predicates.Add(x => x.TRANG_THAI == TRANG_THAI);
            }

            // A creator of 0 is treated as unset, the same as null.
            if (NGUOI_TAO != null && NGUOI_TAO != 0)
            {
                predicates.Add(x => x.NGUOI_TAO == NGUOI_TAO);
            }

            return predicates;
        }
    }
}
