/*
 * Builds LINQ filters over DichVuCongIchDTO rows from a search form. Identifiers and most codes
 * match exactly, the area code matches as a substring, and the validity dates and unit price act
 * as inclusive bounds. Any value left unset adds no predicate.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using ZALVATIA.CSDLGIA.Data.Dto;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Models
{
    public class DichVuCongIchAdvanceSearch : IAdvanceSearch<DichVuCongIchDTO>
    {
        public int ID { get; set; }
        public DateTime? NGAYTAO { get; set; }
        public DateTime? HIEU_LUC_TU { get; set; }
        public string MA_DIA_BAN { get; set; }
        public string MA_TINH { get; set; }

        public string MA_HUYEN { get; set; }


        public string MA_XA { get; set; }


        public string MA_LINHVUC_CHUYENNGANH { get; set; }

        public DateTime? HIEU_LUC_DEN { get; set; }

        public decimal? DON_GIA_TU { get; set; }

        public decimal? DON_GIA_DEN { get; set; }

        public int DICHVU_CONGICH_ID { get; set; }

        public int PHUONGTHUC_THUCHIEN_ID { get; set; }

        /// <summary>
        /// The form's ID is compared with BANGGIA_QUYETDINH_ID, not with a row ID. Since ID is an
        /// int its text is never empty, so only the value 0 skips this filter.
        /// </summary>
        public List<Expression<Func<DichVuCongIchDTO, bool>>> GetPredicates()
        {
            List<Expression<Func<DichVuCongIchDTO, bool>>> predicates = new List<Expression<Func<DichVuCongIchDTO, bool>>>();
            if ((ID.ToString() ?? "") != "")
            {
                if ((ID.ToString() ?? "") != "0")
                {
                    predicates.Add(x => x.BANGGIA_QUYETDINH_ID == ID);
                }
            }
            if(!string.IsNullOrWhiteSpace(MA_LINHVUC_CHUYENNGANH))
            {
                predicates.Add(x => x.MA_LINHVUC_CHUYENNGANH == MA_LINHVUC_CHUYENNGANH);
            }
            // The two dates bound the row's own start and end. A row passes when it starts on or
            // after HIEU_LUC_TU and ends on or before HIEU_LUC_DEN, so it must lie wholly inside
            // the window.
            if (HIEU_LUC_DEN.HasValue)
            {
                predicates.Add(x => x.HIEU_LUC_DEN <= HIEU_LUC_DEN);
            }
            
            if (HIEU_LUC_TU.HasValue)
            {
                predicates.Add(x => x.HIEU_LUC_TU >= HIEU_LUC_TU);
            }
            if(!string.IsNullOrWhiteSpace(MA_DIA_BAN))
            {
                
                // Whitespace-only input is skipped by IsNullOrWhiteSpace. Unlike the province,
                // district and commune codes, the area code matches any part of the column.
                predicates.Add(x => x.MA_DIA_BAN.Contains( MA_DIA_BAN));
            }
            
            if(!string.IsNullOrWhiteSpace(MA_TINH))
            {
                predicates.Add(x => x.MA_TINH == MA_TINH);
            }
           
            if(!string.IsNullOrWhiteSpace(MA_HUYEN))
            {
                predicates.Add(x => x.MA_HUYEN == MA_HUYEN);
            }
           
            if(!string.IsNullOrWhiteSpace(MA_XA))
            {
                predicates.Add(x => x.MA_XA == MA_XA);
            }
            // Both price bounds are inclusive. With DON_GIA_TU 100 and DON_GIA_DEN 200, a price of
            // 200 passes and 200.01 does not.
            if (DON_GIA_TU.HasValue)
            {
                predicates.Add(x => x.DON_GIA >= DON_GIA_TU);
            }
            if (DON_GIA_DEN.HasValue)
            {
                predicates.Add(x => x.DON_GIA <= DON_GIA_DEN);
            }
           // These are plain ints, so 0 means "no filter" and 0 itself can't be searched for.
           if(DICHVU_CONGICH_ID!=0)
            {
                predicates.Add(x => x.DICHVU_CONGICH_ID == DICHVU_CONGICH_ID);
            }
           if(PHUONGTHUC_THUCHIEN_ID!=0)
            {
                predicates.Add(x => x.PHUONGTHUC_THUCHIEN_ID == PHUONGTHUC_THUCHIEN_ID);
            }
            return predicates;
        }
    }
}
