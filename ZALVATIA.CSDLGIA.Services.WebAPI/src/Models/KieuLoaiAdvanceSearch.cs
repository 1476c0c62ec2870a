/*
 * Turns the optional filters of a type search into a list of LINQ expression predicates over
 * KieuLoaiDTO. The creation dates are non-nullable, so GetPredicates treats the default DateTime
 * as "not set". Text inputs match as trimmed, lower-cased substrings, and the status matches
 * exactly.
 */
using ZALVATIA.CSDLGIA.Data.Dto;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Models
{
    public class KieuLoaiAdvanceSearch : IAdvanceSearch<KieuLoaiDTO>
    {
        public DateTime NgayTaoTu { get; set; }
        public DateTime NgayTaoDen { get; set; }
        public string NguoiTao { get; set; }
        public string TenKieuLoai { get; set; }
        public string MaKieuLoai { get; set; }
        public string TenNhanHieu { get; set; }
        public int? TrangThai { get; set; }
        public List<Expression<Func<KieuLoaiDTO, bool>>> GetPredicates()
        {
            List<Expression<Func<KieuLoaiDTO, bool>>> ListWHERE = new List<Expression<Func<KieuLoaiDTO, bool>>>();
            // An unset DateTime property keeps its default value, which equals new DateTime(1, 1,
            // 1). That value means no lower bound.
            if (NgayTaoTu != new DateTime(1, 1, 1))
            {
                ListWHERE.Add(x => x.NgayTao >= NgayTaoTu);
            }
            if (NgayTaoDen != new DateTime(1, 1, 1))
            {
                // Overwrites the property with the inclusive end, and the lambda below reads the
                // updated property. The time of day is not cleared, so D at 00:00 becomes D at
                // 23:59:59.9999999, while D at 14:00 becomes D+1 at 13:59:59.9999999.
                NgayTaoDen = NgayTaoDen.AddDays(1).AddTicks(-1);
                ListWHERE.Add(x => x.NgayTao <= NgayTaoDen);
            }

            if (!string.IsNullOrEmpty(TenKieuLoai))
            {
                // Both sides are trimmed and lower-cased, so an input of " Ab " finds a stored
                // "xaBc". A value of "0" is searched like any other text.
                ListWHERE.Add(x => x.TenKieuLoai.Trim().ToLower().Contains(TenKieuLoai.Trim().ToLower()));
            }

            if (!string.IsNullOrEmpty(NguoiTao))
            {
                ListWHERE.Add(x => x.NguoiTao.Trim().ToLower().Contains(NguoiTao.Trim().ToLower()));
            }

            if (!string.IsNullOrEmpty(MaKieuLoai))
            {
                ListWHERE.Add(x => x.MaKieuLoai.Trim().ToLower().Contains(MaKieuLoai.Trim().ToLower()));
            }

            if (!string.IsNullOrEmpty(TenNhanHieu))
            {
                ListWHERE.Add(x => x.TenNhanHieu.Trim().ToLower().Contains(TenNhanHieu.Trim().ToLower()));
            }

            if (TrangThai.HasValue)
            {
                // Only null skips the status filter, so 0 still filters.
                ListWHERE.Add(x => x.TrangThai == TrangThai);
            }
            return ListWHERE;
        }
    }
}
