/*
 * Holds the signed-in user's profile, unit, role and privilege data, rebuilt from the claims of
 * HttpContext.Current.User by the static GetCurrentUserIdentity. Each call creates a fresh
 * instance: scalar claims are copied or parsed when present, and comma-separated claims are split
 * into lists of roles, Permission values, approval steps and unit Guids. For an unauthenticated
 * user the instance keeps its defaults, with every list null. CustomAuthorize and BaseController
 * both obtain the identity through this method.
 */
using ZALVATIA.TSNNTT.Data.Context;
using ZALVATIA.Utils.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Security.Claims;
using Microsoft.AspNet.Identity;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Base
{
    public class UserIdentity
    {
        public bool IsSuperAdmin
        {
            get
            {
                // ToLower makes the match case-insensitive, so "Administrator" and "ADMINISTRATOR"
                // both qualify; a null Username never does.
                return this.Username != null && this.Username.ToLower() == "administrator";
            }
        }

        /// <summary>
        /// Id của người dùng
        /// </summary>
        public int UserId { get; set; }
        /// <summary>
        /// Tên tài khoản
        /// </summary>
        public string Username { get; set; }

        /// <summary>
        /// Họ tên người dùng
        /// </summary>
        public string FullName { get; set; }

        /// <summary>
        /// Mã đơn vị
        /// </summary>
        public string MaDonVi { get; set; }

        /// <summary>
        /// Tên đơn vị
        /// </summary>
        public string TenDonVi { get; set; }

        /// <summary>
        /// Id đơn vị
        /// </summary>
        public int DonViId { get; set; }

        /// <summary>
        /// Mã địa bàn
        /// </summary>
        public string MaDiaBan { get; set; }

        /// <summary>
        /// Mã tỉnh
        /// </summary>
        public string MaTinh { get; set; }

        /// <summary>
        /// Vai trò
        /// </summary>
        public List<string> Roles { get; set; }

        /// <summary>
        /// Quyền
        /// </summary>
        public List<Permission> Privileges { get; set; }

        /// <summary>
        /// StartDate and EndDate keep the raw BusinessUnitStartDate and BusinessUnitEndDate claim
        /// text; nothing here parses them as dates.
        /// </summary>
        public string StartDate { get; set; }

        public string EndDate { get; set; }

        public string CheDoNhapLieu { get; set; }

        public bool LaDonViNhapLieu { get; set; }

        public short LoaiHinhDonVi { get; set; }

        /// <summary>
        /// Danh Sách bước phê duyệt
        /// </summary>
        public List<string> QuyTrinhPheDuyet { get; set; }
        /// <summary>
        /// Danh sách đơn vị có thẩm quyền
        /// </summary>
        public List<Guid> DanhSachDonViCoThamQuyen { get; set; }

        /// <summary>
        /// Id doanh nghiệp
        /// </summary>
        public int? DoanhNghiepId { get; set; }

        /// <summary>
        /// Needs a live HttpContext.Current and fails on a null context outside a request. The
        /// result is not cached, so each call walks the claims again.
        /// </summary>
        public static UserIdentity GetCurrentUserIdentity()
        {
            var userInfoSecurity = new UserIdentity();

            var user = HttpContext.Current.User;
            if (user.Identity.IsAuthenticated)
            {
                // GetUserId<int> reads the name-identifier claim and converts it to int.
                userInfoSecurity.UserId = user.Identity.GetUserId<int>();
                userInfoSecurity.Username = user.Identity.Name;

                // The as cast gives null for a principal that is not a ClaimsPrincipal, and
                // reading Claims from it then throws.
                var claims = (user as ClaimsPrincipal).Claims;

                // Every lookup below uses FirstOrDefault, so only the first claim of each type
                // counts, and a missing claim leaves the property at its default (null, 0 or
                // false).
                var fullName = claims.FirstOrDefault((x) => x.Type == "http://schemas.xmlsoap.org/ws/2005/05/identity/claims/givenname");
                if (fullName != null)
                {
                    userInfoSecurity.FullName = fullName.Value;
                }

                var doanhNghiepId = claims.FirstOrDefault((x) => x.Type== "DoanhNghiepId");
                if (doanhNghiepId != null)
                {
                    // int.Parse throws FormatException on a non-numeric value, which aborts the
                    // whole build; the same holds for BusinessUnitId below.
                    userInfoSecurity.DoanhNghiepId = int.Parse(doanhNghiepId.Value);
                }

                var businessUnitId = claims.FirstOrDefault((x) => x.Type== "BusinessUnitId");
                if (businessUnitId != null)
                {
                    userInfoSecurity.DonViId = int.Parse(businessUnitId.Value);
                }

                var businessUnitCode = claims.FirstOrDefault((x) => x.Type== "BusinessUnitCode");
                if (businessUnitCode != null)
                {
                    userInfoSecurity.MaDonVi = businessUnitCode.Value;
                }

                var businessUnitName = claims.FirstOrDefault((x) => x.Type== "BusinessUnitName");
                if (businessUnitName != null)
                {
                    userInfoSecurity.TenDonVi = businessUnitName.Value;
                }

                var maDiaBan = claims.FirstOrDefault((x) => x.Type== "MaDiaBan");
                if (maDiaBan != null)
                {
                    userInfoSecurity.MaDiaBan = maDiaBan.Value;
                }

                var maTinh = claims.FirstOrDefault((x) => x.Type== "MaTinh");
                if (maTinh != null)
                {
                    userInfoSecurity.MaTinh = maTinh.Value;
                }

                var loaiHinhDonVi = claims.FirstOrDefault((x) => x.Type== "LoaiHinhDonVi");
                if (loaiHinhDonVi != null)
                {
                    userInfoSecurity.LoaiHinhDonVi = Convertion.To<short>(loaiHinhDonVi.Value);
                }

                var businessUnitStartDate = claims.FirstOrDefault((x) => x.Type== "BusinessUnitStartDate");
                if (businessUnitStartDate != null)
                {
                    userInfoSecurity.StartDate = businessUnitStartDate.Value;
                }

                var businessUnitEndDate = claims.FirstOrDefault((x) => x.Type== "BusinessUnitEndDate");
                if (businessUnitEndDate != null)
                {
                    userInfoSecurity.EndDate = businessUnitEndDate.Value;
                }

                var daLaDonViNhapLieu = claims.FirstOrDefault((x) => x.Type== "DonViNhapLieu");
                if (daLaDonViNhapLieu != null)
                {
                    userInfoSecurity.LaDonViNhapLieu = Convertion.To<bool>(daLaDonViNhapLieu.Value);
                }

                var cheDoNhapLieu = claims.FirstOrDefault((x) => x.Type== "CheDoNhapLieu");
                if (cheDoNhapLieu != null)
                {
                    userInfoSecurity.CheDoNhapLieu = cheDoNhapLieu.Value;
                }

                // Set before the lookup so that an authenticated user always gets a list, left
                // empty when the claim is absent or blank.
                userInfoSecurity.Roles = new List<string>();
                var roles = claims.FirstOrDefault((x) => x.Type == "http://schemas.microsoft.com/ws/2008/06/identity/claims/role");
                if (roles != null && !string.IsNullOrEmpty(roles.Value))
                {
                    // All roles come from one claim split on commas without trimming, so "A, B"
                    // yields "A" and " B".
                    userInfoSecurity.Roles = roles.Value.Split(',').ToList();
                }

                userInfoSecurity.Privileges = new List<Permission>();
                var permissions = claims.FirstOrDefault((x) => x.Type == "Privilege");
                if (permissions != null && !string.IsNullOrEmpty(permissions.Value))
                {
                    foreach (var add in permissions.Value.Split(','))
                    {
                        try
                        {
                            // Parsing ignores case. A token that names no Permission member throws
                            // and the empty catch drops it, so "X,Y" with only X valid yields one
                            // entry; a numeric token parses even when no member has that value.
                            userInfoSecurity.Privileges.Add((Permission)Enum.Parse(typeof(Permission), add, true));
                        }
                        catch
                        {
                        }
                    }
                }

                Claim quyTrinhPheDuyet = claims.FirstOrDefault((x) => x.Type == "QuyTrinhPheDuyet");
                // Unlike the other lists, a missing or empty claim gives a one-item list holding
                // "", because "".Split(',') returns one empty string.
                userInfoSecurity.QuyTrinhPheDuyet = (quyTrinhPheDuyet == null || quyTrinhPheDuyet.Value == null ? "" : quyTrinhPheDuyet.Value).Split(',').ToList();

                Claim danhSachDonViCaNhanCoThamQuyen = claims.FirstOrDefault((x) => x.Type == "DanhSachDonViCoThamQuyen");
                if (danhSachDonViCaNhanCoThamQuyen != null && !string.IsNullOrEmpty(danhSachDonViCaNhanCoThamQuyen.Value))
                {
                    // Guid.Parse throws on any malformed entry, so a single bad Guid fails the
                    // whole call rather than being skipped.
                    userInfoSecurity.DanhSachDonViCoThamQuyen = danhSachDonViCaNhanCoThamQuyen.Value.Split(',').Select(x => Guid.Parse(x)).ToList();
                }
                else
                {
                    userInfoSecurity.DanhSachDonViCoThamQuyen = new List<Guid>();
                }
            }
            return userInfoSecurity;
        }
    }
}
