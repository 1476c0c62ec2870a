/*
 * Builds LINQ predicates for an advanced search over TrangThaiRungDTO. GetPredicates adds a
 * case-insensitive contains test for the code and name when they are non-empty and not "0". It
 * adds equality tests for status, creator and group. It turns the creation-date bounds into an
 * inclusive range over whole days. A property left unset adds no test, and with nothing set the
 * list is empty.
 */
using ZALVATIA.CSDLGIA.Data.Dto;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Web;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Models
{
    public class ADVSearchTrangThaiRung : IAdvanceSearch<TrangThaiRungDTO>
    {
        public string MA_TRANGTHAI_RUNG { get; set; }
        public string TEN_TRANGTHAI_RUNG { get; set; }
        public int? TRANG_THAI { get; set; }
        public int? NGUOI_TAO { get; set; }
        public DateTime? NGAY_TAO_TU { get; set; }
        public DateTime? NGAY_TAO_DEN { get; set; }
        public Guid? NHOM_RUNG_ID { get; set; }
        public List<Expression<Func<TrangThaiRungDTO, bool>>> GetPredicates()
        {
            var predicates = new List<Expression<Func<TrangThaiRungDTO, bool>>>();
            if (("" + MA_TRANGTHAI_RUNG) != "")
            {
                if (("" + MA_TRANGTHAI_RUNG) != "0")
                {
                    // A null column is read as empty and both sides are lowered, so "ab" matches
                    // "XABY".
                    predicates.Add(x => (x.MA_TRANGTHAI_RUNG + "").ToLower().IndexOf((this.MA_TRANGTHAI_RUNG.ToLower())) >= 0);
                }
            }
            if (("" + TEN_TRANGTHAI_RUNG) != "")
            {
                if (("" + TEN_TRANGTHAI_RUNG) != "0")
                {
                    predicates.Add(x => (x.TEN_TRANGTHAI_RUNG + "").ToLower().IndexOf((this.TEN_TRANGTHAI_RUNG.ToLower())) >= 0);
                }
            }
            // A status of 0 is a valid criterion and is filtered on; only null skips it.
            if (TRANG_THAI != null)
            {
                predicates.Add(x => x.TRANG_THAI == this.TRANG_THAI);
            }
            if (NGUOI_TAO != null)
            {
                // A creator of 0 is treated like null, so no creator filter is added.
                if (NGUOI_TAO != 0)
                {
                    predicates.Add(x => x.NGUOI_TAO == this.NGUOI_TAO);
                }
            }
            if (NGAY_TAO_TU.HasValue)
            {
                // Cut to midnight so rows from earlier in the start day are included.
                DateTime ngayTu = NGAY_TAO_TU.Value.Date;

                predicates.Add(x => x.NGAY_TAO >= ngayTu);
            }
            if (NGAY_TAO_DEN.HasValue)
            {
                // Day D at any time becomes D 23:59:59.999, so the whole end day is included.
                DateTime ngayDen = NGAY_TAO_DEN.Value.AddDays(1).Date.AddMilliseconds(-1);

                predicates.Add(x => x.NGAY_TAO <= ngayDen);
            }
            // Only null skips the group test; Guid.Empty has a value and is still added as a
            // criterion.
            if (NHOM_RUNG_ID.HasValue)
            {
                predicates.Add(x => x.NHOM_RUNG_ID == this.NHOM_RUNG_ID);
            }
            return predicates;
        }

    }
}
