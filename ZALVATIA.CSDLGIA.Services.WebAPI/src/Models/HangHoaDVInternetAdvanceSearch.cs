/*
 * Builds filter expressions over HangHoaDichVuInternetDTO from the search fields that are set. Id,
 * category and data source match exactly, and the name matches by substring. Unit price is
 * filtered by a lower and an upper bound, and each bound is used only when supplied.
 */
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.CSDLGIA.Services.WebAPI.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Web;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Models
{
    public class HangHoaDVInternetAdvanceSearch : IAdvanceSearch<HangHoaDichVuInternetDTO>
    {
        public int ID { get; set; }
        public string TEN { get; set; }
        public string PHANLOAI { get; set; }
        public string NGUONDULIEU { get; set; }        
        public decimal? GIA_TU { get; set; }
        public decimal? GIA_DEN { get; set; }

        public List<Expression<Func<HangHoaDichVuInternetDTO, bool>>> GetPredicates()
        {
            var ret = new List<Expression<Func<HangHoaDichVuInternetDTO, bool>>>();

            // An ID of 0 adds no id filter.
            if (ID.ToString() != string.Empty && ID.ToString() != "0")
            {
                ret.Add(x => x.Id == this.ID);
            }

            // Category must equal PHANLOAI exactly, unlike the name, which only has to contain
            // TEN.
            if (!string.IsNullOrEmpty(PHANLOAI))
            {
                ret.Add(x => x.PHAN_LOAI == this.PHANLOAI);
            }
            if (GIA_TU.HasValue)
            {
                ret.Add(x => x.DON_GIA >= this.GIA_TU);
            }
            if (GIA_DEN.HasValue)
            {
                // Here the upper bound is exclusive: with GIA_TU 100 and GIA_DEN 200, a price of
                // 100 passes and a price of 200 does not.
                ret.Add(x => x.DON_GIA < this.GIA_DEN);
            }
            if (!string.IsNullOrEmpty(TEN))
            {
                ret.Add(x => x.TEN.Contains(TEN));
            }
            // The data source must match exactly. An empty string adds no filter.
            if (!string.IsNullOrEmpty(NGUONDULIEU))
            {
                ret.Add(x => x.NGUON_DU_LIEU == this.NGUONDULIEU);
            }
            return ret;
        }
    }
}
