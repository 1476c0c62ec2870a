/*
 * Turns the filled-in search fields into a list of expression-tree conditions on CapCongTrinhDTO,
 * one per field that was set. An instance left at its defaults yields an empty list. Dates still
 * at the year-1 default (DateTime.MinValue) add nothing, and neither do null or empty strings.
 */
using ZALVATIA.CSDLGIA.Data.Dto;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Models
{
    public class ADVSearchCapCongTrinh : IAdvanceSearch<CapCongTrinhDTO>
    {
        public DateTime NgayTaoTu { get; set; }
        public DateTime NgayTaoDen { get; set; }
        public string NguoiTao { get; set; }
        public string TenCap { get; set; }
        public string MaCap { get; set; }
        public int? TrangThai { get; set; }
        public List<Expression<Func<CapCongTrinhDTO, bool>>> GetPredicates()
        {
            var predicates = new List<Expression<Func<CapCongTrinhDTO, bool>>>();
            if (NgayTaoTu != new DateTime(0001, 1, 1))
            {
                predicates.Add(x => x.NgayTao >= NgayTaoTu);
            }
            if (NgayTaoDen != new DateTime(0001, 1, 1))
            {
                // The end date is overwritten in place. A value at midnight of a day becomes one
                // tick before the next midnight, so the whole day is included. A second call
                // pushes it one more day.
                NgayTaoDen = NgayTaoDen.AddDays(1).AddTicks(-1);
                predicates.Add(x => x.NgayTao <= NgayTaoDen);
            }
            if (!string.IsNullOrEmpty(TenCap))
            {
                // Text matches are case-insensitive substring tests after trimming both sides.
                // Input made only of spaces trims to empty and then matches every row.
                predicates.Add(x => x.TenCap.Trim().ToLower().Contains(TenCap.Trim().ToLower()));
            }
            if (!string.IsNullOrEmpty(NguoiTao))
            {
                predicates.Add(x => x.NguoiTao.Trim().ToLower().Contains(NguoiTao.Trim().ToLower()));
            }
            if (!string.IsNullOrEmpty(MaCap))
            {
                predicates.Add(x => x.MaCap.Trim().ToLower().Contains(MaCap.Trim().ToLower()));
            }
            if (TrangThai != null)
            {
                // The lambda captures this, so status is read when the query is evaluated, not
                // when this list is built.
                predicates.Add(x => x.TrangThai == TrangThai);
            }
            return predicates;
        }
    }
}
