/*
 * Turns an optional ID and two optional HSVB links into exact-match predicates over
 * HoSoVanBanLQDTO. A field is left out when it is 0 or, for the nullable ones, unset, so with
 * nothing supplied the list is empty.
 */
using ZALVATIA.CSDLGIA.Data.Dto;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Web;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Models
{
    public class ADVSearchHoSoVanBanLQ : IAdvanceSearch<HoSoVanBanLQDTO>
    {
        public int ID { get; set; }
        public Nullable<int> HSVB_ID_GOC { get; set; }
        public Nullable<int> HSVB_ID_LIENQUAN { get; set; }

        public List<Expression<Func<HoSoVanBanLQDTO, bool>>> GetPredicates()
        {
            var predicates = new List<Expression<Func<HoSoVanBanLQDTO, bool>>>();


            if ((ID.ToString() ?? "") != "" && (ID.ToString() ?? "") != "0")
                predicates.Add(x => x.ID == ID);

            // A null Nullable<int> prints as an empty string, so both null and 0 are skipped.
            if ((HSVB_ID_GOC.ToString() ?? "") != "" && (HSVB_ID_GOC.ToString() ?? "") != "0")
                predicates.Add(x => x.HSVB_ID_GOC == HSVB_ID_GOC);
            
            if ((HSVB_ID_LIENQUAN.ToString() ?? "") != "" && (HSVB_ID_LIENQUAN.ToString() ?? "") != "0")
                predicates.Add(x => x.HSVB_ID_LIENQUAN == HSVB_ID_LIENQUAN);


            return predicates;
        }
    }
}
