/*
 * Builds predicates for filtering UserInfo accounts by a creation-date range, by case-insensitive
 * substrings of username, creator and full name, and by an exact unit id. Each filter appears only
 * when its field is set.
 */
using ZALVATIA.CSDLGIA.Data.Dto.HeThong;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Web;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Models
{
    public class UserSearch : IAdvanceSearch<UserInfo>
    {
        public DateTime? NgayTaoTu { get; set; }
        public DateTime? NgayTaoDen { get; set; }
        public string NguoiTao { get; set; }
        public string TaiKhoan { get; set; }
        public string TenDayDu { get; set; }
        public int DonViTrucThuoc { get; set; }

        public List<Expression<Func<UserInfo, bool>>> GetPredicates()
        {
            var predicates = new List<Expression<Func<UserInfo, bool>>>();
          
            if (NgayTaoTu.HasValue)
                predicates.Add(x => x.NgayTao >= NgayTaoTu);
            if (NgayTaoDen.HasValue)
            {
                // The property itself is overwritten with the widened bound, one tick before the
                // same clock time on the next day. A midnight input becomes the last tick of that
                // day.
                NgayTaoDen = NgayTaoDen.Value.AddDays(1).AddTicks(-1);
                predicates.Add(x => x.NgayTao <= NgayTaoDen);
            }
            // Both sides are trimmed and lowered, so "  Admin" matches a username containing
            // "admin".
            if (!String.IsNullOrEmpty(TaiKhoan))
                predicates.Add(x => x.Username.Trim().ToLower().Contains(TaiKhoan.Trim().ToLower()));
            if (!String.IsNullOrEmpty(NguoiTao))
                predicates.Add(x => x.NguoiTao.Trim().ToLower().Contains(NguoiTao.Trim().ToLower()));
            if (!String.IsNullOrEmpty(TenDayDu))
                predicates.Add(x => x.FullName.Trim().ToLower().Contains(TenDayDu.Trim().ToLower()));
            if(!String.IsNullOrEmpty(DonViTrucThuoc.ToString())&& DonViTrucThuoc !=0)
            {
                predicates.Add(x => x.DonViTrucThuoc == DonViTrucThuoc);
            }
            return predicates;
        }
    }
}
