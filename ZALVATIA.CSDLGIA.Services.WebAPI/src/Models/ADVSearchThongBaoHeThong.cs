/*
 * Maps an ADVSearchThongBaoHeThong to filter expressions over ThongBaoHeThongDTO. ID matches by
 * equality unless it is 0, and NOI_DUNG matches as a case-insensitive substring unless it is empty
 * or "0". The two nullable ids match by equality whenever they are set.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using ZALVATIA.CSDLGIA.Data.Dto;
using System.ComponentModel.DataAnnotations;
namespace ZALVATIA.CSDLGIA.Services.WebAPI.Models
{
    public class ADVSearchThongBaoHeThong : IAdvanceSearch<ThongBaoHeThongDTO>
    {
        public int ID { get; set; }
        public int? BANGGIA_QUYETDINH_ID { get; set; }
        public int? NGUOI_TAO { get; set; }
        public string NOI_DUNG { get; set; }
       
        public List<Expression<Func<ThongBaoHeThongDTO, bool>>> GetPredicates()
        {
            List<Expression<Func<ThongBaoHeThongDTO, bool>>> result = new List<Expression<Func<ThongBaoHeThongDTO, bool>>>();
            if (this.ID + "" != "")
            {
                if (this.ID + "" != "0") result.Add(t => t.ID == this.ID);
            }
            if (this.NOI_DUNG + "" != "")
            {
                // The row's NOI_DUNG is joined with "" before lowering, so a null body is treated
                // as empty text.
                if (this.NOI_DUNG + "" != "0") result.Add(x => ((x.NOI_DUNG + "").ToLower().IndexOf(this.NOI_DUNG.ToLower()) >= 0));
            }
            if (this.BANGGIA_QUYETDINH_ID.HasValue)
            {
                // Only HasValue is checked, so an id of 0 still adds a filter.
                result.Add(x => x.BANGGIA_QUYETDINH_ID == this.BANGGIA_QUYETDINH_ID);
            }
            if (this.NGUOI_TAO.HasValue)
            {
                result.Add(x => x.NGUOI_TAO == this.NGUOI_TAO);
            }
            
            return result;
        }
    }
}
