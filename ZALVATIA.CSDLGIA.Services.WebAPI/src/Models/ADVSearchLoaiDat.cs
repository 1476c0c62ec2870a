/*
 * Turns the filled-in fields of an ADVSearchLoaiDat into LINQ expressions over LoaiDatDTO, one for
 * each criterion that passes its check. Text fields become case-insensitive substring tests, and
 * ids and numbers become equality tests. NGAY_TAO_TU and NGAY_TAO_DEN become an inclusive
 * creation-time range.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using ZALVATIA.CSDLGIA.Data.Dto;
using System.ComponentModel.DataAnnotations;
namespace ZALVATIA.CSDLGIA.Services.WebAPI.Models {
    public class ADVSearchLoaiDat : IAdvanceSearch<LoaiDatDTO> {
        public int ID { get; set; }
        public Guid? NHOM_ID { get; set; }
        public int? VUNG_ID { get; set; }
        public int? LOAI_ID_CHA { get; set; }
        public string MA_LOAI { get; set; }
        public string TEN_LOAI { get; set; }
        public string GHICHU { get; set; }
        public int? STT { get; set; }
        public int? TRANG_THAI { get; set; }
        public int? NGUOITAO_ID { get; set; }
        public DateTime? NGAYTAO { get; set; }
        public DateTime? NGAY_TAO_TU { get; set; }
        public DateTime? NGAY_TAO_DEN { get; set; }

        public List<Expression<Func<LoaiDatDTO, bool>>> GetPredicates() {
            List<Expression<Func<LoaiDatDTO, bool>>> predicates = new List<Expression<Func<LoaiDatDTO, bool>>>();
            // An int joined with "" always yields digits, so the outer test always passes and the
            // inner one drops 0. The lambda reads this.ID when the expression is compiled or
            // translated, not when it is added.
            if (this.ID + "" != "") {
                if (this.ID + "" != "0") predicates.Add(x => x.Id == this.ID);
            }
            // For nullable and string fields, null joined with "" gives "", so the outer test
            // drops null or empty text and the inner one drops the text "0".
            if (this.NHOM_ID + "" != "") {
                if (this.NHOM_ID + "" != "0") predicates.Add(x => x.NHOM_ID == this.NHOM_ID);
            }
            if (this.MA_LOAI + "" != "") {
                if (this.MA_LOAI + "" != "0") predicates.Add(x => ((x.MA_LOAI + "").ToLower().IndexOf(this.MA_LOAI.ToLower()) >= 0));
            }
            if (this.TEN_LOAI + "" != "") {
                if (this.TEN_LOAI + "" != "0") predicates.Add(x => ((x.TEN_LOAI + "").ToLower().IndexOf(this.TEN_LOAI.ToLower()) >= 0));
            }
            if (this.GHICHU + "" != "") {
                if (this.GHICHU + "" != "0") predicates.Add(x => ((x.GHICHU + "").ToLower().IndexOf(this.GHICHU.ToLower()) >= 0));
            }
            if (this.STT + "" != "") {
                if (this.STT + "" != "0") predicates.Add(x => x.STT == this.STT);
            }
            if (this.NGUOITAO_ID + "" != "") {
                if (this.NGUOITAO_ID + "" != "0") predicates.Add(x => x.NGUOITAO_ID == this.NGUOITAO_ID);
            }
            if (this.NGAYTAO + "" != "") {
                if (this.NGAYTAO + "" != "0") predicates.Add(x => x.NGAYTAO == this.NGAYTAO);
            }
            if (this.NGAY_TAO_TU.HasValue) predicates.Add(x => x.NGAYTAO >= this.NGAY_TAO_TU);
            if (this.NGAY_TAO_DEN.HasValue) {
                // Worked: day D at 14:30 becomes D+1 at 14:30, then D+1 at 00:00, then, minus 1
                // ms, D at 23:59:59.999, so the range keeps all of day D.
                DateTime ngayDen = this.NGAY_TAO_DEN.Value.AddDays(1).Date.AddMilliseconds(-1);
                predicates.Add(x => x.NGAYTAO <= ngayDen);
            }
            // Only HasValue is checked, so a TRANG_THAI of 0 still filters, unlike STT and
            // NGUOITAO_ID, where 0 is skipped.
            if (this.TRANG_THAI.HasValue) predicates.Add(x => x.TRANGTHAI == this.TRANG_THAI);
            return predicates;
        }
    }
}
