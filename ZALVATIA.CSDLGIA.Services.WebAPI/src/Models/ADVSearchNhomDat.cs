/*
 * Builds LINQ filter expressions over NhomDatDTO from the criteria in an ADVSearchNhomDat, adding
 * one expression for each criterion that is set and not zero. Codes and names match as
 * case-insensitive substrings, and status and creator match by equality. NGAYTAO_TU and
 * NGAYTAO_DEN bound creation time to whole days.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using ZALVATIA.CSDLGIA.Data.Dto;
using System.ComponentModel.DataAnnotations;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Models {
    public class ADVSearchNhomDat : IAdvanceSearch<NhomDatDTO> {
        public int Id { get; set; }
        public string MA_NHOM { get; set; }
        public string TEN_NHOM { get; set; }
        public string GHICHU { get; set; }
        public int? STT { get; set; }
        public int? TRANGTHAI { get; set; }
        public int? NGUOI_TAO_ID { get; set; }
        public DateTime? NGAYTAO { get; set; }
        public DateTime? NGAYTAO_TU { get; set; }
        public DateTime? NGAYTAO_DEN { get; set; }

        public List<Expression<Func<NhomDatDTO, bool>>> GetPredicates() {
            List<Expression<Func<NhomDatDTO, bool>>> predicates = new List<Expression<Func<NhomDatDTO, bool>>>();
            if (Id + "" != "") {
                // Id is a plain int, so only the 0 check has effect, and 0 means no id filter.
                if (Id + "" != "0") {
                    predicates.Add(x => x.Id == this.Id);
                }
            }
            if (this.MA_NHOM + "" != "") {
                if (this.MA_NHOM + "" != "0") predicates.Add(x => ((x.MA_NHOM + "").ToLower().IndexOf(this.MA_NHOM.ToLower()) >= 0));
            }
            if (this.TEN_NHOM + "" != "") {
                if (this.TEN_NHOM + "" != "0") predicates.Add(x => ((x.TEN_NHOM + "").ToLower().IndexOf(this.TEN_NHOM.ToLower()) >= 0));
            }
            if (TRANGTHAI + "" != "") {
                // TRANGTHAI is skipped when it is null or 0, so a status of 0 can't be searched
                // for here.
                if (TRANGTHAI + "" != "0") predicates.Add(x => x.TRANGTHAI == this.TRANGTHAI);
            }
            if (NGUOI_TAO_ID.HasValue) {
                if (NGUOI_TAO_ID != 0) predicates.Add(x => x.NGUOITAO_ID == this.NGUOI_TAO_ID);
            }
            if (NGAYTAO_TU.HasValue) {
                // Truncating to midnight makes the lower bound take in the whole start day,
                // whatever time the caller sent.
                DateTime ngayTu = this.NGAYTAO_TU.Value.Date;
                predicates.Add(x => x.NGAYTAO >= ngayTu);
            }
            if (NGAYTAO_DEN.HasValue) {
                // Worked: day D at 09:00 becomes D+1 at 09:00, then D+1 at 00:00, and minus 1 ms
                // gives D at 23:59:59.999, the inclusive end of day D.
                DateTime ngayDen = this.NGAYTAO_DEN.Value.AddDays(1).Date.AddMilliseconds(-1);
                predicates.Add(x => x.NGAYTAO <= ngayDen);
            }
            return predicates;
        }
    }
}
