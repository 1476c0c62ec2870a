/*
 * Turns the optional filters of a real-estate-type search into a list of LINQ expression
 * predicates over LoaiBatDongSanDTO. The two dates use the default DateTime to mean "not set".
 * Name, code and creator match as trimmed, lower-cased substrings, and the status matches exactly.
 */
using ZALVATIA.CSDLGIA.Data.Dto;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Models
{
    public class LoaiBatDongSanAdvanceSearch : IAdvanceSearch<LoaiBatDongSanDTO>
    {
        public DateTime NgayTaoTu { get; set; }
        public DateTime NgayTaoDen { get; set; }
        public string NguoiTao { get; set; }
        public string TenLoai { get; set; }
        public string MaLoai { get; set; }
        public int? TrangThai { get; set; }

        public List<Expression<Func<LoaiBatDongSanDTO, bool>>> GetPredicates()
        {
            List<Expression<Func<LoaiBatDongSanDTO, bool>>> ListWHERE = new List<Expression<Func<LoaiBatDongSanDTO, bool>>>();
            // The default DateTime, equal to new DateTime(1, 1, 1), means no lower bound.
            if (NgayTaoTu != new DateTime(1, 1, 1))
            {
                ListWHERE.Add(x => x.NgayTao >= NgayTaoTu);
            }
            if (NgayTaoDen != new DateTime(1, 1, 1))
            {
                // Replaces the property with its value plus one day minus one tick, which the
                // lambda then reads. From midnight of D, this gives D at 23:59:59.9999999.
                NgayTaoDen = NgayTaoDen.AddDays(1).AddTicks(-1);
                ListWHERE.Add(x => x.NgayTao <= NgayTaoDen);
            }

            if (!string.IsNullOrEmpty(TenLoai))
            {
                // Trimming and lower-casing both sides makes the substring test ignore case and
                // outer spaces.
                ListWHERE.Add(x => x.TenLoai.Trim().ToLower().Contains(TenLoai.Trim().ToLower()));
            }

            if (!string.IsNullOrEmpty(NguoiTao))
            {
                ListWHERE.Add(x => x.NguoiTao.Trim().ToLower().Contains(NguoiTao.Trim().ToLower()));
            }

            if (!string.IsNullOrEmpty(MaLoai))
            {
                ListWHERE.Add(x => x.MaLoai.Trim().ToLower().Contains(MaLoai.Trim().ToLower()));
            }


            if (TrangThai.HasValue)
            {
                // The TrangThai input is compared with the DTO's TRANG_THAI property. Any set
                // value, 0 included, filters.
                ListWHERE.Add(x => x.TRANG_THAI == TrangThai);
            }
            return ListWHERE;
        }
    }
}
