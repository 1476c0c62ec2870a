/*
 * Converts forest-type search fields into LINQ filters over LoaiRungDTO. The group, classification
 * and parent ids add exact matches whenever they are non-null, including 0. The code and name add
 * case-insensitive substring matches unless they are null, empty or "0". TRANG_THAI filters
 * whenever it is set, and NGUOI_TAO filters only when it is non-zero. NGAY_TAO_TU and NGAY_TAO_DEN
 * bound the creation date to whole days. Fields left unset add nothing.
 */
using ZALVATIA.CSDLGIA.Data.Dto;
using System;
using System.Collections.Generic;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Models
{
    /// <summary>
    /// Class nhan tham so tim kiem
    /// </summary>
    public class ADVSearchLoaiRung : IAdvanceSearch<LoaiRungDTO>
    {
        public int LOAI_RUNG_ID { get; set; }
        public int? PHANLOAI_RUNG_ID { get; set; }
        public int? LOAI_RUNG_CHA_ID { get; set; }
        public string MA_LOAI_RUNG { get; set; }
        public string TEN_LOAI_RUNG { get; set; }
        public int? TRANG_THAI { get; set; }
        public int? NGUOI_TAO { get; set; }
        public DateTime? NGAY_TAO_TU { get; set; }
        public DateTime? NGAY_TAO_DEN { get; set; }

        public Guid? NHOM_RUNG_ID { get; set; }

        public List<System.Linq.Expressions.Expression<Func<LoaiRungDTO, bool>>> GetPredicates()
        {
            var predicates = new List<System.Linq.Expressions.Expression<Func<LoaiRungDTO, bool>>>();
            // A null Guid skips the filter; any set Guid, even an all-zero one, is compared for
            // equality.
            if (NHOM_RUNG_ID != null)
            {
                predicates.Add(x => x.NHOM_RUNG_ID == NHOM_RUNG_ID);
            }
            // Unlike NGUOI_TAO below, a value of 0 here still adds a filter.
            if (PHANLOAI_RUNG_ID != null)
            {
                predicates.Add(x => x.PHANLOAI_RUNG_ID == PHANLOAI_RUNG_ID);
            }
            if (LOAI_RUNG_CHA_ID != null)
            {
                predicates.Add(x => x.LOAI_RUNG_CHA_ID == LOAI_RUNG_CHA_ID);
            }
            // The "0" check makes a code of "0" count as no search text.
            if (MA_LOAI_RUNG + "" != "")
            {
                // The stored code is padded with "" so a null column becomes empty, and the search
                // text is lower-cased, giving a case-insensitive contains.
                if (MA_LOAI_RUNG + "" != "0")
                    predicates.Add(x => (x.MA_LOAI_RUNG + "").ToLower().IndexOf(MA_LOAI_RUNG.ToLower()) >= 0);
            }
            if (TEN_LOAI_RUNG + "" != "")
            {
                if (TEN_LOAI_RUNG + "" != "0")
                    predicates.Add(x => (x.TEN_LOAI_RUNG + "").ToLower().IndexOf(TEN_LOAI_RUNG.ToLower()) >= 0);
            }
            if (TRANG_THAI != null)
            {
                predicates.Add(x => x.TRANG_THAI == TRANG_THAI);
            }
            // Null and 0 both mean no creator filter.
            if (NGUOI_TAO != null && NGUOI_TAO != 0)
            {
                predicates.Add(x => x.NGUOI_TAO == NGUOI_TAO);
            }
            if (NGAY_TAO_TU != null)
            {
                // Truncating to .Date means any time of day on the start value still includes that
                // day from midnight.
                DateTime ngayTu = NGAY_TAO_TU.Value.Date;
                predicates.Add(x => x.NGAY_TAO >= ngayTu);
            }
            if (NGAY_TAO_DEN != null)
            {
                // Next midnight minus 1 ms: an end of 08:00 on a day becomes 23:59:59.999 of that
                // day.
                DateTime ngayDen = NGAY_TAO_DEN.Value.AddDays(1).Date.AddMilliseconds(-1);
                predicates.Add(x => x.NGAY_TAO <= ngayDen);
            }

            return predicates;
        }
    }
}
