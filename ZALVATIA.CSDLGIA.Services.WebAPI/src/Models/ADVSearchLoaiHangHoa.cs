/*
 * Collects the filled criteria of an advanced search over LoaiHangHoaDTO into a list of LINQ
 * expression predicates. Each property is turned into text by concatenation with "" and used only
 * when that text is neither empty nor "0". This drops null, the int default 0 and a search string
 * of "0". The name becomes a case-insensitive contains test; the others become equality tests.
 */
using ZALVATIA.CSDLGIA.Data.Dto;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Web;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Models
{
    public class ADVSearchLoaiHangHoa : IAdvanceSearch<LoaiHangHoaDTO>
    {
        public int ID { get; set; }
        public string TEN_LOAI_HANGHOA { get; set; }
        public bool? TRANGTHAI { get; set; }
        public int? NGUOITAO_ID { get; set; }
        public DateTime? NGAYTAO { get; set; }
        public List<Expression<Func<LoaiHangHoaDTO, bool>>> GetPredicates()
        {
            var predicates = new List<Expression<Func<LoaiHangHoaDTO, bool>>>();
            if (("" + ID) != "")
            {
                if (("" + ID) != "0")
                {
                    predicates.Add(x => x.ID == this.ID);
                }
            }
            if (("" + TEN_LOAI_HANGHOA) != "")
            {
                if (("" + TEN_LOAI_HANGHOA) != "0")
                {
                    // Both sides are lowered and a null column is read as empty, so the search
                    // matches any part of the name regardless of case.
                    predicates.Add(x => (x.TEN_LOAI_HANGHOA + "").ToLower().IndexOf((this.TEN_LOAI_HANGHOA.ToLower())) >= 0);
                }
            }
            if (("" + TRANGTHAI) != "")
            {
                // A false flag prints as "False", not "0", so it still adds a filter.
                if (("" + TRANGTHAI) != "0")
                {
                    predicates.Add(x => x.TRANGTHAI == this.TRANGTHAI);
                }
            }
            if (("" + NGUOITAO_ID) != "")
            {
                // A creator of 0 or null adds no criterion.
                if (("" + NGUOITAO_ID) != "0")
                {
                    predicates.Add(x => x.NGUOITAO_ID == this.NGUOITAO_ID);
                }
            }
            if (("" + NGAYTAO) != "")
            {
                if (("" + NGAYTAO) != "0")
                {
                    // Matches only rows whose creation time equals this value exactly.
                    predicates.Add(x => x.NGAYTAO == this.NGAYTAO);
                }
            }
            return predicates;
        }

    }
}
