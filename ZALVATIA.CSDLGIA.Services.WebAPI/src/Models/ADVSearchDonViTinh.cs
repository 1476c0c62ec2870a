/*
 * Turns the optional criteria of an advanced search over DonViTinhDTO into a list of LINQ
 * expression predicates. A caller fills the public properties and then calls GetPredicates. It
 * adds one expression for each criterion that is set: the service type, name and code become
 * case-insensitive substring tests, ID, status and creator become equality tests, and the two
 * creation-date properties become an inclusive range.
 */
using ZALVATIA.Utils.Common;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Web;
using ZALVATIA.CSDLGIA.Data.Dto;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Models
{
    public class ADVSearchDonViTinh : IAdvanceSearch<DonViTinhDTO>
    {
        public int ID { get; set; }
        public string LOAI_DICHVU_ID { get; set; }
        public string TEN_DON_VI_TINH { get; set; }
        public string MA_DONVI_TINH { get; set; }

        public int? TRANGTHAI { get; set; }
        public int? NGUOITAO_ID { get; set; }
        public DateTime? NGAYTAO { get; set; }
        public DateTime? NGAY_TAO_TU { get; set; }
        public DateTime? NGAY_TAO_DEN { get; set; }
        public List<Expression<Func<DonViTinhDTO, bool>>> GetPredicates()
        {
            var predicates = new List<Expression<Func<DonViTinhDTO, bool>>>();
            //Noi dung filter
            if (("" + ID) != "")
            {
                if (("" + ID) != "0")
                {
                    // The lambda reads this.ID when the expression is evaluated, not now, so a
                    // property changed after this call changes the filter.
                    predicates.Add(x => x.Id == this.ID);
                }
            }
            // A null string becomes "" and is skipped; the literal text "0" is skipped too.
            if (("" + LOAI_DICHVU_ID) != "")
            {
                if (("" + LOAI_DICHVU_ID) != "0")
                {
                    // Appending "" turns a null column into an empty string before ToLower.
                    // IndexOf >= 0 means the lowered search text occurs anywhere, so "kg" matches
                    // "KG/m2".
                    predicates.Add(x => (x.LOAI_DICHVU_ID + "").ToLower().IndexOf((this.LOAI_DICHVU_ID.ToLower())) >= 0);
                }
            }
            if (("" + TEN_DON_VI_TINH) != "")
            {
                if (("" + TEN_DON_VI_TINH) != "0")
                {
                    predicates.Add(x => (x.TEN_DON_VI_TINH + "").ToLower().IndexOf((this.TEN_DON_VI_TINH.ToLower())) >= 0);
                }
            }
            if (("" + MA_DONVI_TINH) != "")
            {
                if (("" + MA_DONVI_TINH) != "0")
                {
                    predicates.Add(x => (x.MA_DONVI_TINH + "").ToLower().IndexOf((this.MA_DONVI_TINH.ToLower())) >= 0);
                }
            }

            // Unlike NGUOITAO_ID, a status of 0 is kept as a criterion; only null skips it.
            if (this.TRANGTHAI != null)
            {
                predicates.Add(x => x.TRANGTHAI == this.TRANGTHAI);
            }

            if (("" + NGUOITAO_ID) != "")
            {
                if (("" + NGUOITAO_ID) != "0")
                {
                    predicates.Add(x => x.NGUOITAO_ID == this.NGUOITAO_ID);
                }
            }
            // The lower bound keeps its time of day, so a value with a time part leaves out
            // earlier rows from that same day.
            if (NGAY_TAO_TU != null)
            {
                predicates.Add(x => x.NGAYTAO >= this.NGAY_TAO_TU);
            }

            if (NGAY_TAO_DEN != null)
            {
                // Moves to the last millisecond of the chosen day: 14:30 on day D becomes midnight
                // after D minus 1 ms, which is D 23:59:59.999, so rows from any time on day D
                // pass. The value is a local captured by the lambda, so it is fixed here.
                DateTime ngayDen = NGAY_TAO_DEN.Value.AddDays(1).Date.AddMilliseconds(-1);

                predicates.Add(x => x.NGAYTAO <= ngayDen);
            }

            return predicates;
        }

    }
}
