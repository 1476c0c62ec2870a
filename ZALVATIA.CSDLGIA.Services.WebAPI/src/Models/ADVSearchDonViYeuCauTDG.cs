/*
 * Builds one expression-tree condition on DonViYeuCauTDGDTO for each search field that holds a
 * usable value, and returns an empty list when none do. The lambdas capture this, so the ID, text,
 * creator, status and exact-date conditions read the properties when the query is evaluated. The
 * end date is the exception: it is copied into a local first.
 */
using ZALVATIA.CSDLGIA.Data.Dto;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Models
{
    public class ADVSearchDonViYeuCauTDG : IAdvanceSearch<DonViYeuCauTDGDTO>
    {
        public int ID { get; set; }
        public string TEN_DONVI_YEUCAU { get; set; }
        public string MA_DONVI_YEUCAU { get; set; }
        public int? TRANGTHAI { get; set; }
        public int? NGUOITAO_ID { get; set; }
        public DateTime? NGAYTAO { get; set; }
        public DateTime? NGAY_TAO_TU { get; set; }
        public DateTime? NGAY_TAO_DEN { get; set; }
        public List<Expression<Func<DonViYeuCauTDGDTO, bool>>> GetPredicates()
        {
            var predicates = new List<Expression<Func<DonViYeuCauTDGDTO, bool>>>();

            // int.ToString() is never null or empty, so only the "0" test matters: an ID of 0
            // means no filter. For the nullable fields below, a null value prints as an empty
            // string and is skipped the same way.
            if ((this.ID.ToString() ?? "") != "")
            {
                if ((this.ID.ToString() ?? "") != "0")
                {
                    predicates.Add(x => x.Id == this.ID);
                }
            }

            // Null, empty and the literal "0" all mean no filter. Otherwise the match is a
            // case-insensitive substring test, and + "" turns a null column into an empty string.
            if ((this.TEN_DONVI_YEUCAU ?? "") != "")
            {
                if ((this.TEN_DONVI_YEUCAU ?? "") != "0")
                {
                    predicates.Add(x => (x.TEN_DONVI_YEUCAU + "").ToLower().IndexOf(this.TEN_DONVI_YEUCAU.ToLower()) >= 0);
                }
            }

            if ((this.MA_DONVI_YEUCAU ?? "") != "")
            {
                if ((this.MA_DONVI_YEUCAU ?? "") != "0")
                {
                    predicates.Add(x => (x.MA_DONVI_YEUCAU + "").ToLower().IndexOf(this.MA_DONVI_YEUCAU.ToLower()) >= 0);
                }
            }

            if ((this.NGUOITAO_ID.ToString() ?? "") != "")
            {
                if ((this.NGUOITAO_ID.ToString() ?? "") != "0")
                {
                    predicates.Add(x => x.NGUOITAO_ID == this.NGUOITAO_ID);
                }
            }

            // A non-null date never prints as "0", so any given value adds an exact match, time of
            // day included.
            if ((this.NGAYTAO.ToString() ?? "") != "")
            {
                if ((this.NGAYTAO.ToString() ?? "") != "0")
                {
                    predicates.Add(x => x.NGAYTAO == this.NGAYTAO);
                }
            }
            if (NGAY_TAO_TU != null)
            {
                // The start bound keeps any time part given, so a start of 10:00 drops rows
                // created earlier that day.
                predicates.Add(x => x.NGAYTAO >= this.NGAY_TAO_TU);
            }

            if (NGAY_TAO_DEN != null)
            {
                // Any time on day D becomes midnight of D+1 minus one millisecond, that is
                // 23:59:59.999 on D, so the whole end day is inclusive.
                var ngayDen = NGAY_TAO_DEN.Value.AddDays(1).Date.AddMilliseconds(-1);
                predicates.Add(x => x.NGAYTAO <= ngayDen);
            }
            if (TRANGTHAI != null)
            {
                predicates.Add(x => x.TRANGTHAI == this.TRANGTHAI);
            }
            return predicates;
        }
    }
}
