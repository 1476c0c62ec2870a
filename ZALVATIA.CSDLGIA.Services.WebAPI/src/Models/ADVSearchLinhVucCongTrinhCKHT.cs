/*
 * Builds LINQ filters over LinhVucCongTrinhCKHTDTO from whichever search fields were supplied.
 * GetPredicates judges each field by its string form: "" (from null) or "0" means not set.
 * Anything else adds one exact-match filter, except TEN_LINHVUC, which adds a case-insensitive
 * substring match.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Web;
using ZALVATIA.CSDLGIA.Data.Dto;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Models
{
    /// <summary>
    /// Class nhan tham so tim kiem
    /// </summary>
    public class ADVSearchLinhVucCongTrinhCKHT : IAdvanceSearch<LinhVucCongTrinhCKHTDTO>
    {
        public int ID { get; set; }

        public string TEN_LINHVUC { get; set; }

        public bool? TRANGTHAI { get; set; }

        public int? NGUOITAO_ID { get; set; }

        public DateTime? NGAYTAO { get; set; }

        public List<Expression<Func<LinhVucCongTrinhCKHTDTO, bool>>> GetPredicates()
        {
            var predicates = new List<Expression<Func<LinhVucCongTrinhCKHTDTO, bool>>>();

            if (ID + "" != "")
            {
                if (ID + "" != "0")
                    predicates.Add(x => x.ID == ID);
            }

            if (TEN_LINHVUC + "" != "")
            {
                // The name must be non-null here, since ToLower is called on it inside the lambda.
                if (TEN_LINHVUC + "" != "0")
                    predicates.Add(x => (x.TEN_LINHVUC + "").ToLower().IndexOf(TEN_LINHVUC.ToLower()) >= 0);
            }

            if (TRANGTHAI + "" != "")
            {
                // A bool? renders as "", "True" or "False", never "0". Both true and false
                // therefore filter, and only null is skipped.
                if (TRANGTHAI + "" != "0")
                    predicates.Add(x => x.TRANGTHAI == TRANGTHAI);
            }

            if (NGUOITAO_ID + "" != "")
            {
                if (NGUOITAO_ID + "" != "0")
                    predicates.Add(x => x.NGUOITAO_ID == NGUOITAO_ID);
            }

            if (NGAYTAO + "" != "")
            {
                // Equality compares the full date and time, so a value with a time part matches
                // only rows stored at that exact moment.
                if (NGAYTAO + "" != "0")
                    predicates.Add(x => x.NGAYTAO == NGAYTAO);
            }

            return predicates;
        }
    }
}
