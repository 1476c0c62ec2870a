/*
 * Maps the LoaiCay search fields onto a list of expression-tree conditions over LoaiCayDTO, one
 * entry for each field that carries a value. Every field passes the same gate: its value is
 * rendered as text and skipped when that text is empty or "0". The id fields, order number,
 * status, creator and creation time then give exact matches, while code, name and note give
 * case-insensitive substring matches. The lambdas capture this, so changing a property after this
 * call but before the query runs changes the result.
 */
using ZALVATIA.CSDLGIA.Data.Dto;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Models
{
    public class ADVSearchLoaiCay : IAdvanceSearch<LoaiCayDTO>
    {
        public int ID { get; set; }
        public int? NHOM_ID { get; set; }
        public Nullable<int> NHOM_ID_2 { get; set; }
        public int? PHANLOAI_ID { get; set; }
        public int? LOAICAY_ID_CHA { get; set; }
        public string MA_LOAICAY { get; set; }
        public string TEN_LOAICAY { get; set; }
        public string GHICHU { get; set; }
        public int? STT { get; set; }
        public bool? TRANGTHAI { get; set; }
        public int? NGUOITAO_ID { get; set; }
        public DateTime? NGAYTAO { get; set; }
        public List<Expression<Func<LoaiCayDTO, bool>>> GetPredicates()
        {
            var predicates = new List<Expression<Func<LoaiCayDTO, bool>>>();

            // For the non-nullable ID the empty-string test never fails; only 0 is filtered out.
            if ((this.ID.ToString() ?? "") != "")
            {
                if ((this.ID.ToString() ?? "") != "0")
                {
                    predicates.Add(x => x.ID == this.ID);
                }
            }

            // Nullable<int>.ToString() gives "" when there is no value, so both null and 0 leave
            // the group unfiltered.
            if ((this.NHOM_ID.ToString() ?? "") != "")
            {
                if ((this.NHOM_ID.ToString() ?? "") != "0")
                {
                    predicates.Add(x => x.NHOM_ID == this.NHOM_ID);
                }
            }

            // NHOM_ID_2 is declared as Nullable<int>, which is the same type as int?, so it
            // follows the same rule.
            if ((this.NHOM_ID_2.ToString() ?? "") != "")
            {
                if ((this.NHOM_ID_2.ToString() ?? "") != "0")
                {
                    predicates.Add(x => x.NHOM_ID_2 == this.NHOM_ID_2);
                }
            }

            if ((this.PHANLOAI_ID.ToString() ?? "") != "")
            {
                if ((this.PHANLOAI_ID.ToString() ?? "") != "0")
                {
                    predicates.Add(x => x.PHANLOAI_ID == this.PHANLOAI_ID);
                }
            }

            // A parent id of 0 is skipped too, so this search cannot select only the rows whose
            // parent id is 0.
            if ((this.LOAICAY_ID_CHA.ToString() ?? "") != "")
            {
                if ((this.LOAICAY_ID_CHA.ToString() ?? "") != "0")
                {
                    predicates.Add(x => x.LOAICAY_ID_CHA == this.LOAICAY_ID_CHA);
                }
            }

            if ((this.MA_LOAICAY ?? "") != "")
            {
                if ((this.MA_LOAICAY ?? "") != "0")
                {
                    // The code is matched as a lowercased substring. For example, "ab" finds
                    // "XAB1".
                    predicates.Add(x => (x.MA_LOAICAY + "").ToLower().IndexOf(this.MA_LOAICAY.ToLower()) >= 0);
                }
            }

            if ((this.TEN_LOAICAY ?? "") != "")
            {
                if ((this.TEN_LOAICAY ?? "") != "0")
                {
                    predicates.Add(x => (x.TEN_LOAICAY + "").ToLower().IndexOf(this.TEN_LOAICAY.ToLower()) >= 0);
                }
            }

            // Rows whose note is null become "" through + "" and never contain a non-empty search
            // term.
            if ((this.GHICHU ?? "") != "")
            {
                if ((this.GHICHU ?? "") != "0")
                {
                    predicates.Add(x => (x.GHICHU + "").ToLower().IndexOf(this.GHICHU.ToLower()) >= 0);
                }
            }

            // An order number of 0 reads as not given, so it cannot be searched for.
            if ((this.STT.ToString() ?? "") != "")
            {
                if ((this.STT.ToString() ?? "") != "0")
                {
                    predicates.Add(x => x.STT == this.STT);
                }
            }

            // The "0" test never hits a bool?, since it prints as True or False. False is a real
            // filter and only null is ignored.
            if ((this.TRANGTHAI.ToString() ?? "") != "")
            {
                if ((this.TRANGTHAI.ToString() ?? "") != "0")
                {
                    predicates.Add(x => x.TRANGTHAI == this.TRANGTHAI);
                }
            }

            if ((this.NGUOITAO_ID.ToString() ?? "") != "")
            {
                if ((this.NGUOITAO_ID.ToString() ?? "") != "0")
                {
                    predicates.Add(x => x.NGUOITAO_ID == this.NGUOITAO_ID);
                }
            }

            // The creation time must match exactly, including hours and seconds, for a row to
            // pass.
            if ((this.NGAYTAO.ToString() ?? "") != "")
            {
                if ((this.NGAYTAO.ToString() ?? "") != "0")
                {
                    predicates.Add(x => x.NGAYTAO == this.NGAYTAO);
                }
            }
            return predicates;
        }
    }
}
