/*
 * Produces the LINQ filters for LoaiCongTrinhKCHTDTO searches from the supplied fields. Each field
 * is tested through its string form, where null gives "" and is skipped, as is "0". ID, TRANGTHAI,
 * NGUOITAO_ID and NGAYTAO add exact matches, and TEN_LOAI_CONGTRINH adds a case-insensitive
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
    public class ADVSearchLoaiCongTrinhKCHT : IAdvanceSearch<LoaiCongTrinhKCHTDTO>
    {
        public int ID { get; set; }

        public string TEN_LOAI_CONGTRINH { get; set; }

        public bool? TRANGTHAI { get; set; }

        public int? NGUOITAO_ID { get; set; }

        public DateTime? NGAYTAO { get; set; }

        public List<Expression<Func<LoaiCongTrinhKCHTDTO, bool>>> GetPredicates()
        {
            var predicates = new List<Expression<Func<LoaiCongTrinhKCHTDTO, bool>>>();

            // ID is a plain int, so "0" is the only value here that adds no filter.
            if (ID + "" != "")
            {
                if (ID + "" != "0")
                    predicates.Add(x => x.ID == ID);
            }

            if (TEN_LOAI_CONGTRINH + "" != "")
            {
                // A name of "0" is treated as empty, so searching for that text finds nothing
                // extra.
                if (TEN_LOAI_CONGTRINH + "" != "0")
                    predicates.Add(x => (x.TEN_LOAI_CONGTRINH + "").ToLower().IndexOf(TEN_LOAI_CONGTRINH.ToLower()) >= 0);
            }

            if (TRANGTHAI + "" != "")
            {
                // Only null is skipped, since a bool never prints as "0"; false filters for false
                // rows.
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
                // The match includes the time of day, not just the date.
                if (NGAYTAO + "" != "0")
                    predicates.Add(x => x.NGAYTAO == NGAYTAO);
            }

            return predicates;
        }
    }
}
