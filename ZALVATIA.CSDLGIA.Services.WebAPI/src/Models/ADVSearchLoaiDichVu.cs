/*
 * Filters LoaiDichVuDTO by optional id text, name text and order number. Each value that is set
 * and is not "0" adds one expression to the returned list.
 */
using ZALVATIA.CSDLGIA.Data.Dto;
using System;
using System.Collections.Generic;
using System.Web;
using ZALVATIA.CSDLGIA.Services.WebAPI.Models;
using System.Linq.Expressions;
namespace ZALVATIA.CSDLGIA.Services.WebAPI.Models
{
    public class ADVSearchLoaiDichVu : IAdvanceSearch<LoaiDichVuDTO>
    {
        public string ID { get; set; }
        public string TEN_LOAI_DICHVU { get; set; }
        public Nullable<int> STT { get; set; }
        public List<Expression<Func<LoaiDichVuDTO, bool>>> GetPredicates()
        {
            var predicates = new List<Expression<Func<LoaiDichVuDTO, bool>>>();
            if ((ID + "") != "")
            {
                // The ID is matched as a case-insensitive substring of the row's ID text, not
                // exactly, so "1" also matches "10" and "21".
                if ((ID + "") != "0")
                    predicates.Add(x => (x.ID + "").ToLower().IndexOf(ID.ToLower()) >= 0);
            }
            if ((TEN_LOAI_DICHVU + "") != "")
            {
                if ((TEN_LOAI_DICHVU + "") != "0")
                    predicates.Add(x => (x.TEN_LOAI_DICHVU + "").ToLower().IndexOf(TEN_LOAI_DICHVU.ToLower()) >= 0);
            }
            // A null STT gives empty text and 0 gives "0", so both add no order filter. Any other
            // value must match exactly.
            if ((STT + "") != "")
            {
                if ((STT + "") != "0")
                    predicates.Add(x => x.STT == STT);
            }
            
            return predicates;
        }
    }
}
