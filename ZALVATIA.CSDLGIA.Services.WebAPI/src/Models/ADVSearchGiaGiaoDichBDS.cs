/*
 * Builds LINQ predicates over GiaGiaoDichBDSDTO from optional filters: ID, a NOI_DUNG substring,
 * DOANH_NGHIEP_ID, creator and a creation-date range, each added only when set. A zero ID is
 * ignored, and NOI_DUNG that is null, empty or "0" adds nothing; otherwise it matches
 * case-insensitively anywhere in the column.
 */
using System;
using System.Collections.Generic;
using System.Web;
using ZALVATIA.CSDLGIA.Data.Dto;
using System.Linq.Expressions;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Models
{
    public class ADVSearchGiaGiaoDichBDS : IAdvanceSearch<GiaGiaoDichBDSDTO>
    {
        public int ID { get; set; }

        public int? DOANH_NGHIEP_ID { get; set; }

        public string NOI_DUNG { get; set; }

        public int? NGUOI_TAO { get; set; }

        public DateTime? NGAY_TAO_TU { get; set; }

        public DateTime? NGAY_TAO_DEN { get; set; }

        public List<Expression<Func<GiaGiaoDichBDSDTO, bool>>> GetPredicates()
        {
            List<Expression<Func<GiaGiaoDichBDSDTO, bool>>> predicates = new List<Expression<Func<GiaGiaoDichBDSDTO, bool>>>();
            if ((this.ID + "") != "")
            {
                if ((this.ID + "") != "0")
                {
                    predicates.Add(x => x.Id == this.ID);
                }
            }
            if ((this.NOI_DUNG + "") != "")
            {
                if ((this.NOI_DUNG + "") != "0")
                {
                    predicates.Add(x => (x.NOI_DUNG + "").ToLower().IndexOf(this.NOI_DUNG.ToLower()) >= 0);

                }
            }
            if (this.DOANH_NGHIEP_ID.HasValue)
            {
                predicates.Add(x => x.DOANH_NGHIEP_ID== this.DOANH_NGHIEP_ID);
            }
            // A creator of 0 counts as unset even though the nullable has a value.
            if (this.NGUOI_TAO.HasValue)
            {
                if ((this.NGUOI_TAO + "") != "0")
                {
                    predicates.Add(x => x.NGUOI_TAO == this.NGUOI_TAO);
                }
            }
            // The start bound keeps its time of day.
            if (this.NGAY_TAO_TU.HasValue)
            {
                predicates.Add(x => x.NGAY_TAO >= this.NGAY_TAO_TU);
            }
            if (this.NGAY_TAO_DEN.HasValue)
            {
                // The bound becomes the last millisecond of the chosen day, so records created at
                // any time that day pass.
                var ngayDen = this.NGAY_TAO_DEN.Value.AddDays(1).Date.AddMilliseconds(-1);
                predicates.Add(x => x.NGAY_TAO <= ngayDen);
            }
            return predicates;
        }
    }
}
