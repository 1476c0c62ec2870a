/*
 * Builds LINQ filter expressions over XulyChatThaiDTO from optional search fields and returns them
 * as a list for the caller to apply. Creation dates are widened to whole days, and each price
 * bound is applied to two price columns at once.
 */
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.CSDLGIA.Data.Dto.HHDVNhaNuocDinhGia;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Web;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Models
{
    public class XuLyChatThaiAdvanceSearch : IAdvanceSearch<XulyChatThaiDTO>
    {
        public int ID { get; set; }
        public int? LOAI_DV_RAC_ID { get; set; }
        public decimal? GIA_TU { get; set; }
        public decimal? GIA_DEN { get; set; }
        public DateTime? NGAY_TAO_TU { get; set; }
        public DateTime? NGAY_TAO_DEN { get; set; }
        public string NOI_DUNG_THU { get; set; }

        public List<Expression<Func<XulyChatThaiDTO, bool>>> GetPredicates()
        {
            List<Expression<Func<XulyChatThaiDTO, bool>>> predicates = new List<Expression<Func<XulyChatThaiDTO, bool>>>();
            // For an int only the "0" test can fail, so ID 0 means no BANGGIA_QUYETDINH_ID filter.
            if (ID.ToString() != "")
            {
                if (ID.ToString() != "0")
                {
                    predicates.Add(x => x.BANGGIA_QUYETDINH_ID == this.ID);
                }
            }
            if (NGAY_TAO_DEN != null)
            {
                // The bound becomes the last millisecond of that day, so the whole end day is
                // included.
                DateTime ngayDen = NGAY_TAO_DEN.Value.AddDays(1).Date.AddMilliseconds(-1);
                predicates.Add(x => x.NGAY_TAO <= ngayDen);
            }
            if (NGAY_TAO_TU != null)
            {
                DateTime ngayTu = NGAY_TAO_TU.Value.Date;
                predicates.Add(x => x.NGAY_TAO >= ngayTu);
            }
            // Null prints as "" and zero as "0", so either leaves the lower bound off.
            if (GIA_TU.ToString() != "")
            {
                if (GIA_TU.ToString() != "0")
                {
                    // Adds one predicate for each price column, GIA_DB_HUYEN and GIA_DB_TINH, with
                    // the same bound on both.
                    predicates.Add(x => x.GIA_DB_HUYEN >= GIA_TU);
                    predicates.Add(x => x.GIA_DB_TINH >= GIA_TU);
                }
            }
            if (GIA_DEN.ToString() != "")
            {
                if (GIA_DEN.ToString() != "0")
                {
                    predicates.Add(x => x.GIA_DB_HUYEN <= GIA_DEN);
                    predicates.Add(x => x.GIA_DB_TINH <= GIA_DEN);
                }
            }
            // A null or zero LOAI_DV_RAC_ID adds no type filter, by the same printed-text test
            // used for the prices.
            if (LOAI_DV_RAC_ID.ToString() != "")
            {
                if (LOAI_DV_RAC_ID.ToString() != "0")
                {
                    predicates.Add(x => x.LOAI_DV_RAC_ID == LOAI_DV_RAC_ID);
                }
            }
            
           
            if (!String.IsNullOrEmpty(this.NOI_DUNG_THU))
            {
                // Substring match on NOI_DUNG_THU, so any record whose text contains the input
                // qualifies.
                predicates.Add(x => x.NOI_DUNG_THU.Contains(NOI_DUNG_THU));
            }            

            return predicates;
        }
    }
}
