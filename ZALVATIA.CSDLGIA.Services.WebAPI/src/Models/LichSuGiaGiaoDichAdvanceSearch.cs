/*
 * Produces filter expressions over LichSuGiaGiaoDichDTO. Only the ID field is turned into a
 * predicate, and it selects the history rows whose BANGGIA_GDTT_ID equals it. With ID at 0 the
 * list comes back empty.
 */
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.CSDLGIA.Services.WebAPI.Models;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Web;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Models
{
    public class LichSuGiaGiaoDichAdvanceSearch : IAdvanceSearch<LichSuGiaGiaoDichDTO>
    {
        public int ID { get; set; }
        public string LOAI_DICH_VU { get; set; }
        public string SO_QUYET_DINH { get; set; }
        public string NGUOI_TAO { get; set; }
        public string MA_TINH { get; set; }
        public int? NGUOITAO_ID { get; set; }
        public DateTime? NGAYTAO { get; set; }
        public DateTime? HIEU_LUC_TU { get; set; }
        public DateTime? HIEU_LUC_DEN { get; set; }

        public List<Expression<Func<LichSuGiaGiaoDichDTO, bool>>> GetPredicates()
        {
            var ret = new List<Expression<Func<LichSuGiaGiaoDichDTO, bool>>>();
               
            // ID is a non-null int, so the empty-text test never fails. Only 0 skips the filter,
            // and that is also the default when the caller sends no id.
            if (ID.ToString() != string.Empty && ID.ToString() != "0")
            {
                // The id is compared with BANGGIA_GDTT_ID rather than the row's own key, so it
                // picks out every history row linked to one transaction price record.
                ret.Add(x => x.BANGGIA_GDTT_ID == this.ID);
            }

            return ret;
        }
    }
}
