/*
 * Collects filter expressions over ViTriDatDTO from an ADVSearchViTriDat. ID, TRANG_THAI,
 * NGUOI_TAO and NGAY_TAO match by equality. NGAY_TAO_TU and NGAY_TAO_DEN form an inclusive
 * creation-time range.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using ZALVATIA.CSDLGIA.Data.Dto;
using System.ComponentModel.DataAnnotations;
namespace ZALVATIA.CSDLGIA.Services.WebAPI.Models {
    public class ADVSearchViTriDat : IAdvanceSearch<ViTriDatDTO> {
        public int ID { get; set; }

        public int? LOAI_ID { get; set; }

        public int? VITRI_ID_CHA { get; set; }

        public string MA_VI_TRI { get; set; }

        public string TEN_VI_TRI { get; set; }

        public string GHICHU { get; set; }

        public int? NGUOI_TAO { get; set; }

        public DateTime? NGAY_TAO { get; set; }

        public int? TRANG_THAI { get; set; }
        public DateTime? NGAY_TAO_TU { get; set; }
        public DateTime? NGAY_TAO_DEN { get; set; }

        public List<Expression<Func<ViTriDatDTO, bool>>> GetPredicates()
        {
            List<Expression<Func<ViTriDatDTO, bool>>> predicates = new List<Expression<Func<ViTriDatDTO, bool>>>();
            if (this.ID + "" != "") {
                if (this.ID + "" != "0") predicates.Add(x => x.Id == this.ID);
            }
            // Only HasValue is tested, so a TRANG_THAI of 0 filters, while a NGUOI_TAO of 0 is
            // skipped by the text check below.
            if (this.TRANG_THAI.HasValue) predicates.Add(x => x.TRANG_THAI == this.TRANG_THAI);
            if (this.NGUOI_TAO + "" != "") {
                if (this.NGUOI_TAO + "" != "0") predicates.Add(x => x.NGUOI_TAO == this.NGUOI_TAO);
            }
            if (this.NGAY_TAO + "" != "") {
                if (this.NGAY_TAO + "" != "0") predicates.Add(x => x.NGAY_TAO == this.NGAY_TAO);
            }
            // The start bound keeps the caller's time of day and is not cut to midnight.
            if (this.NGAY_TAO_TU.HasValue) predicates.Add(x => x.NGAY_TAO >= this.NGAY_TAO_TU);
            if (this.NGAY_TAO_DEN.HasValue) {
                // The computed end is copied into a local, so the expression holds a fixed value.
                // For example, day D at 08:00 becomes D at 23:59:59.999, which covers all of day
                // D.
                DateTime ngayDen = this.NGAY_TAO_DEN.Value.AddDays(1).Date.AddMilliseconds(-1);
                predicates.Add(x => x.NGAY_TAO <= ngayDen);
            }
            return predicates;
        }
    }
}
