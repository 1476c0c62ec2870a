/*
 * Converts the fields of an ADVSearchTaiLieuHDSD into a list of expressions over TaiLieuHDSDDTO,
 * one for each supplied criterion. TEN_TAILIEU becomes a case-insensitive substring test and the
 * rest become equality tests.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using ZALVATIA.CSDLGIA.Data.Dto;
using System.ComponentModel.DataAnnotations;
namespace ZALVATIA.CSDLGIA.Services.WebAPI.Models
{
    public class ADVSearchTaiLieuHDSD : IAdvanceSearch<TaiLieuHDSDDTO>
    {
        public int ID { get; set; }

        public string TEN_TAILIEU { get; set; }

        public int? LOAI_TAILIEU { get; set; }

        public int? TRANGTHAI { get; set; }

        public int? NGUOITAO_ID { get; set; }

        public DateTime? NGAYTAO { get; set; }

        public List<Expression<Func<TaiLieuHDSDDTO, bool>>> GetPredicates() {
            List<Expression<Func<TaiLieuHDSDDTO, bool>>> predicates = new List<Expression<Func<TaiLieuHDSDDTO, bool>>>();
            // ID is a non-nullable int, so the outer test always passes and only 0 is left out.
            if (this.ID + "" != "") {
                if (this.ID + "" != "0") predicates.Add(x => x.Id == this.ID);
            }
            if (this.TEN_TAILIEU + "" != "") {
                if (this.TEN_TAILIEU + "" != "0") predicates.Add(x => ((x.TEN_TAILIEU + "").ToLower().IndexOf(this.TEN_TAILIEU.ToLower()) >= 0));
            }
            // TRANGTHAI and LOAI_TAILIEU filter on any value present, 0 included, whereas
            // NGUOITAO_ID skips 0.
            if (this.TRANGTHAI.HasValue) predicates.Add(x => x.TRANGTHAI == this.TRANGTHAI);
            if (this.LOAI_TAILIEU.HasValue) predicates.Add(x => x.LOAI_TAILIEU == this.LOAI_TAILIEU);
            if (this.NGUOITAO_ID + "" != "") {
                if (this.NGUOITAO_ID + "" != "0") predicates.Add(x => x.NGUOITAO_ID == this.NGUOITAO_ID);
            }
            // NGAYTAO is compared for exact equality, time part included, so only rows created at
            // that very instant match.
            if (this.NGAYTAO + "" != "") {
                if (this.NGAYTAO + "" != "0") predicates.Add(x => x.NGAYTAO == this.NGAYTAO);
            }
            return predicates;
        }

    }
}
