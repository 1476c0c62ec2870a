/*
 * Builds LINQ filters for MucDichSuDungDTO searches, adding one expression per supplied field in
 * GetPredicates. Id and NGUOITAO_ID are ignored at zero, MA_MUCDICH and TEN_MUCDICH become
 * case-insensitive contains tests, and TRANGTHAI matches exactly when set. NGAY_TAO_TU and
 * NGAY_TAO_DEN cover whole days at both ends. With no fields set the returned list is empty.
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
    public class ADVSearchMucDichSuDung : IAdvanceSearch<MucDichSuDungDTO>
    {
        public int Id { get; set; }

        public string MA_MUCDICH { get; set; }

        public string TEN_MUCDICH { get; set; }



        public DateTime? NGAY_TAO_TU { get; set; }
        public DateTime? NGAY_TAO_DEN { get; set; }

        public int? NGUOITAO_ID { get; set; }

        public int? TRANGTHAI { get; set; }

        public List<Expression<Func<MucDichSuDungDTO, bool>>> GetPredicates()
        {
            var predicates = new List<Expression<Func<MucDichSuDungDTO, bool>>>();

            // For an int the string is never empty, so Id 0 is the one value that skips the
            // filter.
            if (Id + "" != "")
            {
                // The lambda refers to Id through this object, so changing Id before the
                // expression is evaluated changes the filter.
                if (Id + "" != "0")
                    predicates.Add(x => x.Id == Id);
            }

            // Null, empty and "0" codes are all skipped, so MA_MUCDICH is non-null when ToLower
            // runs inside the lambda.
            if (MA_MUCDICH + "" != "")
            {
                if (MA_MUCDICH + "" != "0")
                    predicates.Add(x => (x.MA_MUCDICH + "").ToLower().IndexOf(MA_MUCDICH.ToLower()) >= 0);
            }

            if (TEN_MUCDICH + "" != "")
            {
                if (TEN_MUCDICH + "" != "0")
                    predicates.Add(x => (x.TEN_MUCDICH + "").ToLower().IndexOf(TEN_MUCDICH.ToLower()) >= 0);
            }

            if (NGAY_TAO_TU != null)
            {
                // Held in a local so the bound is fixed now; .Date puts it at midnight.
                DateTime ngayTu = NGAY_TAO_TU.Value.Date;
                predicates.Add(x => x.NGAYTAO >= ngayTu);
            }
            if (NGAY_TAO_DEN != null)
            {
                // The end bound is pushed to 23:59:59.999 of the given day, e.g. an end of 10:00
                // still admits rows created at 22:00 that day.
                DateTime ngayDen = NGAY_TAO_DEN.Value.AddDays(1).Date.AddMilliseconds(-1);
                predicates.Add(x => x.NGAYTAO <= ngayDen);
            }


            if (TRANGTHAI != null)
            {
                predicates.Add(x => x.TRANGTHAI == TRANGTHAI);
            }

            // Zero is treated like null, so no creator filter.
            if (NGUOITAO_ID != null && NGUOITAO_ID != 0)
            {
                predicates.Add(x => x.NGUOITAO_ID == NGUOITAO_ID);
            }

            return predicates;
        }
    }
}
