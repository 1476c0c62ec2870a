/*
 * Turns the NhomBangGia search fields into filter expressions, one per field in use. Codes and
 * names match as case-insensitive substrings. Status, order and creator match exactly. The service
 * type matches by plain Contains, and the creation date range covers whole days at both ends.
 */
using ZALVATIA.CSDLGIA.Data.Dto;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Models
{
    public class ADVSearchNhomBangGia : IAdvanceSearch<NhomBangGiaDTO>
    {
        public Guid ID { get; set; }
        public string MA_NHOM { get; set; }
        public string TEN_NHOM { get; set; }
        public string GHICHU { get; set; }
        public string LOAI_DICH_VU { get; set; }
        public Nullable<int> STT { get; set; }
        public Nullable<int> TRANG_THAI { get; set; }
        public Nullable<int> NGUOI_TAO_ID { get; set; }
        public Nullable<DateTime> NGAYTAO { get; set; }
        public Nullable<DateTime> NGAYTAO_TU { get; set; }
        public Nullable<DateTime> NGAYTAO_DEN { get; set; }
        public List<System.Linq.Expressions.Expression<Func<NhomBangGiaDTO, bool>>> GetPredicates()
        {
            var predicates = new List<System.Linq.Expressions.Expression<Func<NhomBangGiaDTO, bool>>>();
            if ((MA_NHOM + "") != "")
            {
                if ((MA_NHOM + "") != "0")
                    predicates.Add(x => (x.MA_NHOM + "").ToLower().IndexOf(MA_NHOM.ToLower()) >= 0);
            }
            if ((TEN_NHOM + "") != "")
            {
                if ((TEN_NHOM + "") != "0")
                    predicates.Add(x => (x.TEN_NHOM + "").ToLower().IndexOf(TEN_NHOM.ToLower()) >= 0);
            }
            // A null STT and an STT of 0 are both skipped.
            if ((STT + "") != "")
            {
                if ((STT + "") != "0")
                    predicates.Add(x => x.STT == STT);
            }
            // Only null is skipped here, so a status of 0 is a real filter.
            if (TRANG_THAI.HasValue)
            {
                predicates.Add(x => x.TRANG_THAI == TRANG_THAI);
            }
            if ((NGUOI_TAO_ID + "") != "")
            {
                // Null and 0 are skipped. A set value is compared with the DTO's NGUOI_TAO field.
                if ((NGUOI_TAO_ID + "") != "0")
                    predicates.Add(x => x.NGUOI_TAO == NGUOI_TAO_ID);
            }
            if (!string.IsNullOrEmpty(LOAI_DICH_VU))
            {
                // Unlike the code and name filters, neither side is lowercased, and the row value
                // is not turned into empty text first.
                predicates.Add(x => x.LOAI_DICH_VU.Contains(LOAI_DICH_VU));
            }
            if (NGAYTAO_TU.HasValue)
            {
                // The start bound drops its time part, so a start of 15:30 still includes rows
                // from midnight of that day.
                var ngayTu = NGAYTAO_TU.Value.Date;
                predicates.Add(x => x.NGAY_TAO >= ngayTu);
            }
            if (NGAYTAO_DEN.HasValue)
            {
                // The end bound runs to 23:59:59.999 of its day, which makes both ends whole-day
                // inclusive.
                var ngayDen = NGAYTAO_DEN.Value.AddDays(1).Date.AddMilliseconds(-1);
                predicates.Add(x => x.NGAY_TAO <= ngayDen);
            }
            return predicates;
        }
    }
}
