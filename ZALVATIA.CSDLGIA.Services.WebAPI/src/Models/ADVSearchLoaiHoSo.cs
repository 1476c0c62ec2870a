/*
 * Maps LoaiHoSo search parameters to a list of LINQ predicates over LoaiHoSoDTO. A field adds a
 * predicate only when its string form is neither "" (null) nor "0". TEN_LOAI becomes a
 * case-insensitive substring test, and the other fields become equality tests.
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
    public class ADVSearchLoaiHoSo : IAdvanceSearch<LoaiHoSoDTO>
    {
        public int ID { get; set; }

        public string TEN_LOAI { get; set; }

        public bool? TRANGTHAI { get; set; }

        public int? NGUOITAO_ID { get; set; }

        public DateTime? NGAYTAO { get; set; }

        public List<Expression<Func<LoaiHoSoDTO, bool>>> GetPredicates()
        {
            var predicates = new List<Expression<Func<LoaiHoSoDTO, bool>>>();

            if (ID + "" != "")
            {
                if (ID + "" != "0")
                    predicates.Add(x => x.ID == ID);
            }

            if (TEN_LOAI + "" != "")
            {
                // The stored name is padded with "" so a null column compares as empty instead of
                // failing on ToLower.
                if (TEN_LOAI + "" != "0")
                    predicates.Add(x => (x.TEN_LOAI + "").ToLower().IndexOf(TEN_LOAI.ToLower()) >= 0);
            }

            if (TRANGTHAI + "" != "")
            {
                // true and false both pass the "0" check, so only a null TRANGTHAI leaves status
                // unfiltered.
                if (TRANGTHAI + "" != "0")
                    predicates.Add(x => x.TRANGTHAI == TRANGTHAI);
            }

            if (NGUOITAO_ID + "" != "")
            {
                // A creator id of null or 0 adds no filter.
                if (NGUOITAO_ID + "" != "0")
                    predicates.Add(x => x.NGUOITAO_ID == NGUOITAO_ID);
            }

            if (NGAYTAO + "" != "")
            {
                // Matches the exact stored date and time.
                if (NGAYTAO + "" != "0")
                    predicates.Add(x => x.NGAYTAO == NGAYTAO);
            }

            return predicates;
        }
    }
}
