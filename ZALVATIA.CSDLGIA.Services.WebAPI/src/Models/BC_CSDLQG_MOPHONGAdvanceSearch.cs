/*
 * Builds search predicates for BC_CSDLQG_MOPHONGDTO rows. These are an exact Id unless it is 0, an
 * exact month and year when given (0 included), and a substring match of TINH within Ma_Tinh when
 * TINH is non-empty.
 */
using ZALVATIA.CSDLGIA.Data.Dto;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Web;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Models
{

    public class BC_CSDLQG_MOPHONGAdvanceSearch : IAdvanceSearch<BC_CSDLQG_MOPHONGDTO>
    {
        public int ID { get; set; }
        public int? THANG { get; set; }
        public int? NAM { get; set; }
        public string TINH { get; set; }

        public List<Expression<Func<BC_CSDLQG_MOPHONGDTO, bool>>> GetPredicates()
        {
            var predicates = new List<Expression<Func<BC_CSDLQG_MOPHONGDTO, bool>>>();

            if ((ID.ToString() ?? "") != "" && (ID.ToString() ?? "") != "0")
                predicates.Add(x => x.Id == ID);
            if (THANG.HasValue)
                predicates.Add(x => x.Thang == THANG);

            if (NAM.HasValue)
                predicates.Add(x => x.Nam == NAM);

            // Contains here has no lowering, so case handling is left to whatever evaluates the
            // query.
            if (!string.IsNullOrEmpty(TINH))
                predicates.Add(x => x.Ma_Tinh.Contains(TINH));


            return predicates;
        }
    }
}
