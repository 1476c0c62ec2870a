/*
 * Turns optional numeric filter fields into lists of expression-tree predicates over two DTO
 * types, one equality condition per field that has a value. Each GetPredicates call builds a new
 * list, so a search with every field null returns an empty list.
 */
using ZALVATIA.CSDLGIA.Data.Dto;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Models
{
    public class CSGTieuDungAdvanceSearch : IAdvanceSearch<CSGTieuDungDTO>
    {
        public int? ID { get; set; }

        public int? TRANG_THAI { get; set; }

        public int? BANG_GIA_THANG { get; set; }

        public int? NAM { get; set; }

        /// <summary>
        /// The lambdas read TRANG_THAI and the other properties through this, so the value compared
        /// is the one present when the expression is evaluated or translated, not when it is added.
        /// </summary>
        public List<Expression<Func<CSGTieuDungDTO, bool>>> GetPredicates()
        {
            var predicates = new List<Expression<Func<CSGTieuDungDTO, bool>>>();

            #region add điều kiện vào danh sách điều kiện

            // Nhóm predicate thuộc kiểu số
            if (TRANG_THAI != null)
            {
                predicates.Add(x => x.TRANG_THAI == TRANG_THAI);
            }
            
            
            if (BANG_GIA_THANG != null)
            {
                predicates.Add(x => x.BANG_GIA_THANG == BANG_GIA_THANG);
            }
            
            
            if (NAM != null)
            {
                predicates.Add(x => x.NAM == NAM);
            }

            #endregion

            return predicates;
        }
    }

    public class TraCuuCSGTieuDungAdvanceSearch : IAdvanceSearch<Data.Dto.BCDuLieuCSGTD>
    {
        public int? BANG_GIA_THANG { get; set; }
        public int? NAM { get; set; }
        public int? DM_ID { get; set; }

        /// <summary>
        /// Only BANG_GIA_THANG and NAM produce conditions: NAM set with BANG_GIA_THANG null gives a
        /// list holding only the NAM comparison.
        /// </summary>
        public List<Expression<Func<Data.Dto.BCDuLieuCSGTD, bool>>> GetPredicates()
        {
            var predicates = new List<Expression<Func<Data.Dto.BCDuLieuCSGTD, bool>>>();
            #region add điều kiện vào danh sách điều kiện

            // Nhóm predicate thuộc kiểu số

            if (BANG_GIA_THANG != null)
            {
                predicates.Add(x => x.BANG_GIA_THANG == BANG_GIA_THANG);
            }


            if (NAM != null)
            {
                predicates.Add(x => x.NAM == NAM);
            }

            #endregion

            return predicates;
        }
    }
}
