/*
 * Turns the criteria of a DoanhNghiepAdvanceSearch into filter expressions over
 * DoanhNghiepUserDTO. Its dates are non-nullable, so the default DateTime of year 1 marks a bound
 * as unset. Strings are skipped when null or empty, and TrangThai is skipped when null or 0. Text
 * criteria become trimmed, case-insensitive substring tests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using ZALVATIA.CSDLGIA.Data.Dto.HeThong;
using System.ComponentModel.DataAnnotations;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Models
{
    public class DoanhNghiepAdvanceSearch : IAdvanceSearch<DoanhNghiepUserDTO>
    {
        public DateTime NgayTaoTu { get; set; }

        public DateTime NgayTaoDen { get; set; }
        public DateTime NgayDuyetTu { get; set; }

        public DateTime NgayDuyetDen { get; set; }
        public string NguoiTao { get; set; }

        public string DoanhNghiep { get; set; }
        public string TaiKhoan { get; set; }

        public string TenDayDu { get; set; }

        public int? TrangThai { get; set; }
        public DateTime NgayGuiTu { get; set; }

        public DateTime NgayGuiDen { get; set; }


        public List<Expression<Func<DoanhNghiepUserDTO, bool>>> GetPredicates()
        {
            List<Expression<Func<DoanhNghiepUserDTO, bool>>> predicates = new List<Expression<Func<DoanhNghiepUserDTO, bool>>>();
            // new DateTime(1, 1, 1) equals default(DateTime), the value a bound keeps when the
            // request leaves it out.
            if (this.NgayTaoTu != new DateTime(1, 1, 1))
            {
                predicates.Add(x => x.NgayTao >= this.NgayTaoTu);
            }
            if (this.NgayTaoDen != new DateTime(1, 1, 1))
            {
                // The end is widened by one day minus one tick and written back to the property,
                // which the lambda reads. An input of day D at 00:00 becomes D at
                // 23:59:59.9999999, and a time part in the input carries over into the next day.
                this.NgayTaoDen = this.NgayTaoDen.AddDays(1).AddTicks(-1);
                predicates.Add(x => x.NgayTao <= this.NgayTaoDen);
            }
            if (this.NgayDuyetTu != new DateTime(1, 1, 1))
            {
                // NgayDuyetTu is used as given, so a time part in it raises the lower bound within
                // that day.
                predicates.Add(x => x.NgayDuyet >= this.NgayDuyetTu);
            }
            if (this.NgayDuyetDen != new DateTime(1, 1, 1))
            {
                this.NgayDuyetDen = this.NgayDuyetDen.AddDays(1).AddTicks(-1);
                predicates.Add(x => x.NgayDuyet <= this.NgayDuyetDen);
            }
            if (!string.IsNullOrEmpty(this.TaiKhoan))
            {
                // Both the row's Username and the typed text are trimmed and lowered, so " Abc "
                // finds a row whose name contains "abc".
                predicates.Add(x => x.Username.Trim().ToLower().Contains(this.TaiKhoan.Trim().ToLower()));
            }

            if (!string.IsNullOrEmpty(this.NguoiTao))
            {
                predicates.Add(x => x.NguoiTao.Trim().ToLower().Contains(this.NguoiTao.Trim().ToLower()));
            }
            // A TrangThai of 0 is treated like null and means no status filter.
            if (this.TrangThai != null && this.TrangThai != 0)
            {
                predicates.Add(x => x.TrangThai == this.TrangThai);
            }
            if (!string.IsNullOrEmpty(this.DoanhNghiep))
            {
                predicates.Add(
                   x => x.TenDoanhNghiep.Trim().ToLower().Contains(this.DoanhNghiep.Trim().ToLower()));
            }
            if (!string.IsNullOrEmpty(this.TenDayDu))
            {
                predicates.Add(
                   x => x.FullName.Trim().ToLower().Contains(this.TenDayDu.Trim().ToLower()));
            }
            return predicates;
        }
        
    }
}
