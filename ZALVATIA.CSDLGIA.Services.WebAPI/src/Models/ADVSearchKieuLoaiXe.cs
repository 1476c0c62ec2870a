/*
 * Produces expression-tree conditions on KieuLoaiXeDTO from the search fields, one for each field
 * with a usable value. It matches by ID, name, status, creator and exact creation time, and
 * returns an empty list when nothing is set.
 */
using ZALVATIA.CSDLGIA.Data.Dto;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Models
{
    public class ADVSearchKieuLoaiXe : IAdvanceSearch<KieuLoaiXeDTO>
    {
        public int ID { get; set; }
        public string TEN_KIEULOAIXE { get; set; }
        public bool? TRANGTHAI { get; set; }
        public int? NGUOITAO_ID { get; set; }
        public DateTime? NGAYTAO { get; set; }
        public List<Expression<Func<KieuLoaiXeDTO, bool>>> GetPredicates()
        {
            var predicates = new List<Expression<Func<KieuLoaiXeDTO, bool>>>();

            // Each field is first turned into text. An ID of zero prints "0" and is skipped, and a
            // nullable value that is null prints as an empty string and is skipped.
            if ((this.ID.ToString() ?? "") != "")
            {
                if ((this.ID.ToString() ?? "") != "0")
                {
                    predicates.Add(x => x.ID == this.ID);
                }
            }

            if ((this.TEN_KIEULOAIXE ?? "") != "")
            {
                if ((this.TEN_KIEULOAIXE ?? "") != "0")
                {
                    // Both sides are lowercased before IndexOf, so the name search ignores case
                    // and matches anywhere in the name.
                    predicates.Add(x => (x.TEN_KIEULOAIXE + "").ToLower().IndexOf(this.TEN_KIEULOAIXE.ToLower()) >= 0);
                }
            }

            // TRANGTHAI is a bool?, which prints as "True" or "False" and never as "0". So false
            // still filters for rows whose status is false, and only null is skipped.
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

            // A given creation time must equal the column exactly, including its time part; no day
            // range is built here.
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
