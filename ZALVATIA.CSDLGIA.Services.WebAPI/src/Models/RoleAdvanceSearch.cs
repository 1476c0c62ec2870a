/*
 * Builds filter expressions over RoleInfo from a RoleAdvanceSearch. The creation-date range treats
 * an end that holds the default DateTime of year 1 as unset. RoleCode, RoleName and NguoiTao
 * become trimmed, case-insensitive substring tests, each skipped when null or empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using ZALVATIA.CSDLGIA.Data.Dto.HeThong;
using System.ComponentModel.DataAnnotations;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Models
{
    public class RoleAdvanceSearch : IAdvanceSearch<RoleInfo>
    {
        public DateTime NgayTaoTu { get; set; }

        public DateTime NgayTaoDen { get; set; }

        public string NguoiTao { get; set; }

        public string RoleCode { get; set; }

        public string RoleName { get; set; }

        public List<Expression<Func<RoleInfo, bool>>> GetPredicates()
        {
            List <Expression<Func<RoleInfo, bool>>> predicates = new List<Expression<Func<RoleInfo, bool>>>();
            // new DateTime(1, 1, 1) equals default(DateTime), the value left when no start date is
            // bound.
            if(this.NgayTaoTu != new DateTime(1, 1, 1))
            {
                predicates.Add(x => x.NgayTao >= this.NgayTaoTu);
            }
            if(this.NgayTaoDen != new DateTime(1, 1, 1))
            {
                // Overwrites NgayTaoDen with the last tick of its day for a midnight input, and
                // the lambda reads this property, so it sees the widened value. For example, day D
                // at 00:00 becomes D at 23:59:59.9999999.
                this.NgayTaoDen = this.NgayTaoDen.AddDays(1).AddTicks(-1);
                predicates.Add(x => x.NgayTao <= this.NgayTaoDen);
            }
            if(!string.IsNullOrEmpty(this.RoleCode))
            {
                predicates.Add(x => x.RoleCode.Trim().ToLower().Contains(this.RoleCode.Trim().ToLower()));
            }
            if(!string.IsNullOrEmpty(this.RoleName))
            {
                predicates.Add
                    (x => x.RoleName.Trim().ToLower().Contains(this.RoleName.Trim().ToLower()));
            }
            if(!string.IsNullOrEmpty(this.NguoiTao))
            {
                predicates.Add
                    (x => x.NguoiTao.Trim().ToLower().Contains(this.NguoiTao.Trim().ToLower()));
            }

            return predicates;
        }

    }
}
