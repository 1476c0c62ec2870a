/*
 * Turns the filled-in search fields into LINQ expression filters over DinhMucSuDungDTO, one
 * expression for each field that carries a value. GetPredicates holds all the logic. Id and
 * NGUOITAO_ID match exactly unless they are zero, and MA_DINHMUC and TEN_DINHMUC match
 * case-insensitive substrings. NGAY_TAO_TU and NGAY_TAO_DEN bound a whole-day range, and TRANGTHAI
 * matches exactly when set. An object with nothing set yields an empty list.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Web;
using ZALVATIA.CSDLGIA.Data.Dto;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Models
{
    /// <summary>
    /// Class nhan tham so tim kiem
    /// </summary>
    public class ADVSearchDinhMucSuDung : IAdvanceSearch<DinhMucSuDungDTO>
    {
        public int Id { get; set; }

        public string MA_DINHMUC { get; set; }

        public string TEN_DINHMUC { get; set; }

        public DateTime? NGAY_TAO_TU { get; set; }
        public DateTime? NGAY_TAO_DEN { get; set; }

        public int? NGUOITAO_ID { get; set; }

        public int? TRANGTHAI { get; set; }

        public List<Expression<Func<DinhMucSuDungDTO, bool>>> GetPredicates()
        {
            var predicates = new List<Expression<Func<DinhMucSuDungDTO, bool>>>();

            // An int always renders as digits, so only the "0" test decides: an Id of 0 adds no
            // filter.
            if (Id + "" != "")
            {
                // The lambda reads Id through this object, so the value used is the one held when
                // the expression is evaluated, not when it was added.
                if (Id + "" != "0")
                    predicates.Add(x => x.Id == Id);
            }

            // null + "" gives "", so a null or empty code is skipped, as is the literal "0". This
            // keeps MA_DINHMUC non-null inside the lambda.
            if (MA_DINHMUC + "" != "")
            {
                if (MA_DINHMUC + "" != "0")
                    predicates.Add(x => (x.MA_DINHMUC + "").ToLower().IndexOf(MA_DINHMUC.ToLower()) >= 0);
            }

            if (TEN_DINHMUC + "" != "")
            {
                if (TEN_DINHMUC + "" != "0")
                    predicates.Add(x => (x.TEN_DINHMUC + "").ToLower().IndexOf(TEN_DINHMUC.ToLower()) >= 0);
            }

            if (NGAY_TAO_TU != null)
            {
                // The bound is copied into a local, so it is fixed at call time; taking .Date
                // starts it at midnight.
                DateTime ngayTu = NGAY_TAO_TU.Value.Date;
                predicates.Add(x => x.NGAYTAO >= ngayTu);
            }
            if (NGAY_TAO_DEN != null)
            {
                // Moving to the next day and backing off one millisecond turns an end of 15:30 on
                // some day into 23:59:59.999 of that day, so the whole day is included.
                DateTime ngayDen = NGAY_TAO_DEN.Value.AddDays(1).Date.AddMilliseconds(-1);
                predicates.Add(x => x.NGAYTAO <= ngayDen);
            }


            if (TRANGTHAI != null)
            {
                predicates.Add(x => x.TRANGTHAI == TRANGTHAI);
            }

            // Both null and 0 mean no creator filter.
            if (NGUOITAO_ID != null && NGUOITAO_ID != 0)
            {
                predicates.Add(x => x.NGUOITAO_ID == NGUOITAO_ID);
            }

            return predicates;
        }
    }
}
