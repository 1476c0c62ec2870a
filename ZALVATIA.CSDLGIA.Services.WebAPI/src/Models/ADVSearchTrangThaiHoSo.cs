/*
 * Turns the filled criteria of an advanced search over TrangThaiHoSoDTO into LINQ expression
 * predicates. A criterion counts as set when its text form is neither "" nor "0", which drops
 * null, the int default 0 and a search string of "0". The status name is matched as a
 * case-insensitive substring; the others are matched by equality.
 */
using ZALVATIA.CSDLGIA.Data.Dto;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Web;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Models
{
    public class ADVSearchTrangThaiHoSo : IAdvanceSearch<TrangThaiHoSoDTO>
    {
        public int ID { get; set; }
        public string TEN_HS_TRANGTHAI { get; set; }
        public bool? TRANGTHAI { get; set; }
        public int? NGUOITAO_ID { get; set; }
        public DateTime? NGAYTAO { get; set; }
        public List<Expression<Func<TrangThaiHoSoDTO, bool>>> GetPredicates()
        {
            var predicates = new List<Expression<Func<TrangThaiHoSoDTO, bool>>>();
            //Noi dung filter
            if (("" + ID) != "")
            {
                if (("" + ID) != "0")
                {
                    predicates.Add(x => x.ID == this.ID);
                }
            }
            if (("" + TEN_HS_TRANGTHAI) != "")
            {
                if (("" + TEN_HS_TRANGTHAI) != "0")
                {
                    // Both sides are lowered and a null column is read as empty, so the text may
                    // appear anywhere in the name.
                    predicates.Add(x => (x.TEN_HS_TRANGTHAI + "").ToLower().IndexOf((this.TEN_HS_TRANGTHAI.ToLower())) >= 0);
                }
            }
            if (("" + TRANGTHAI) != "")
            {
                // A bool? false becomes "False", so it is kept and selects rows whose status is
                // false.
                if (("" + TRANGTHAI) != "0")
                {
                    predicates.Add(x => x.TRANGTHAI == this.TRANGTHAI);
                }
            }
            if (("" + NGUOITAO_ID) != "")
            {
                // A creator of null or 0 adds no criterion.
                if (("" + NGUOITAO_ID) != "0")
                {
                    predicates.Add(x => x.NGUOITAO_ID == this.NGUOITAO_ID);
                }
            }
            if (("" + NGAYTAO) != "")
            {
                if (("" + NGAYTAO) != "0")
                {
                    // Exact match including the time, so a date-only value matches only rows
                    // created at midnight on that day.
                    predicates.Add(x => x.NGAYTAO == this.NGAYTAO);
                }
            }
            return predicates;
        }

    }
}
