/*
 * Produces the LINQ predicates for an advanced search over ThoiGianSuDungDTO. GetPredicates checks
 * each optional criterion. For each one that is set, it adds a case-insensitive contains test for
 * the code and the text, an inclusive whole-day range on NGAY_TAO, an exact status test or a
 * creator test. The range bounds are computed once here. The other tests read the properties
 * through this when they are evaluated.
 */
using ZALVATIA.CSDLGIA.Data.Dto;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Web;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Models
{
    public class ADVSearchThoiGianSuDung : IAdvanceSearch<ThoiGianSuDungDTO>
    {
        public int THOIGIAN_SUDUNG_ID { get; set; }
        public string MA_THOIGIAN_SUDUNG { get; set; }
        public string THOIGIAN_SUDUNG { get; set; }
        public DateTime? NGAY_TAO_TU { get; set; }
        public DateTime? NGAY_TAO_DEN { get; set; }
        public int? NGUOI_TAO { get; set; }
        public int? TRANG_THAI { get; set; }
        public List<Expression<Func<ThoiGianSuDungDTO, bool>>> GetPredicates()
        {
            var predicates = new List<Expression<Func<ThoiGianSuDungDTO, bool>>>();
            //Noi dung filter
            if (("" + THOIGIAN_SUDUNG_ID) != "")
            {
                // 0, the int default, means no ID criterion.
                if (("" + THOIGIAN_SUDUNG_ID) != "0")
                {
                    predicates.Add(x => x.THOIGIAN_SUDUNG_ID == this.THOIGIAN_SUDUNG_ID);
                }
            }
            if (("" + MA_THOIGIAN_SUDUNG) != "")
            {
                if (("" + MA_THOIGIAN_SUDUNG) != "0")
                {
                    // A null column becomes "" and both sides are lowered, so "ab" matches "XAB1".
                    predicates.Add(x => (x.MA_THOIGIAN_SUDUNG + "").ToLower().IndexOf((this.MA_THOIGIAN_SUDUNG.ToLower())) >= 0);
                }
            }
            if (("" + THOIGIAN_SUDUNG) != "")
            {
                if (("" + THOIGIAN_SUDUNG) != "0")
                {
                    predicates.Add(x => (x.THOIGIAN_SUDUNG + "").ToLower().IndexOf((this.THOIGIAN_SUDUNG.ToLower())) >= 0);
                }
            }
            if (NGAY_TAO_TU.HasValue)
            {
                // The start is cut to midnight so the whole start day is included, whatever time
                // the caller sent.
                DateTime ngayTu = NGAY_TAO_TU.Value.Date;

                predicates.Add(x => x.NGAY_TAO >= ngayTu);
            }
            if (NGAY_TAO_DEN.HasValue)
            {
                // Moves to the last millisecond of the end day: day D at any hour becomes D
                // 23:59:59.999. With ngayTu, both boundary days are fully inside the range.
                DateTime ngayDen = NGAY_TAO_DEN.Value.AddDays(1).Date.AddMilliseconds(-1);

                predicates.Add(x => x.NGAY_TAO <= ngayDen);
            }
            // Status 0 is still a criterion here; only null leaves it out.
            if (TRANG_THAI != null)
            {
                predicates.Add(x => x.TRANG_THAI == this.TRANG_THAI);
            }
            if (NGUOI_TAO != null)
            {
                // A creator of 0 is treated as unset, the same as null.
                if (NGUOI_TAO != 0)
                {
                    predicates.Add(x => x.NGUOI_TAO == this.NGUOI_TAO);
                }
            }
            return predicates;
        }

    }
}
