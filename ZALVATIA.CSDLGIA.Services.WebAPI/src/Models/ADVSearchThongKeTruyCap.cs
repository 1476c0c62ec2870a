/*
 * Builds equality filters over ThongKeTruyCapDTO from ID, LOAI_DICH_VU and SO_LUOT, leaving out
 * each one that is null, empty or prints as "0".
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using ZALVATIA.CSDLGIA.Data.Dto;
using System.ComponentModel.DataAnnotations;
namespace ZALVATIA.CSDLGIA.Services.WebAPI.Models {
    public class ADVSearchThongKeTruyCap : IAdvanceSearch<ThongKeTruyCapDTO> {
        public int ID { get; set; }

        public string LOAI_DICH_VU { get; set; }

        public decimal? SO_LUOT { get; set; }

        public List<Expression<Func<ThongKeTruyCapDTO, bool>>> GetPredicates() {
            List<Expression<Func<ThongKeTruyCapDTO, bool>>> predicates = new List<Expression<Func<ThongKeTruyCapDTO, bool>>>();
            if (this.ID + "" != "") {
                if (this.ID + "" != "0") predicates.Add(x => x.ID == this.ID);
            }
            if (this.LOAI_DICH_VU + "" != "") {
                // LOAI_DICH_VU is matched exactly, so case and spaces count, unlike the substring
                // tests in the other search models.
                if (this.LOAI_DICH_VU + "" != "0") predicates.Add(x => x.LOAI_DICH_VU == this.LOAI_DICH_VU);
            }
            if (this.SO_LUOT + "" != "") {
                // The test is done on text: null and 0 are skipped, but 0.0m prints as "0.0" and
                // still adds a filter.
                if (this.SO_LUOT + "" != "0") predicates.Add(x => x.SO_LUOT == this.SO_LUOT);
            }
            return predicates;
        }
    }
}
