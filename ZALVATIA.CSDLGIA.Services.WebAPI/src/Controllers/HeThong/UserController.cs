/*
 * Exposes Web API actions for user accounts: listing and counting plain and enterprise-linked
 * accounts, creating, registering, updating, deleting, approving and locking them, and handling
 * passwords and profiles. Most reads go to IUserService with extra predicates appended, such as
 * DoanhNghiepId not null, a TrangThai value or LoaiTaiKhoan 0. Several writes go straight to the
 * inherited Repository and use CurrentUser from BaseController. Registration first creates the
 * account through the service, then reloads the entity through Repository to attach permissions
 * and file data, and saves everything in one call. The mailed reset flow stores a Guid in
 * KeyChangeCode; ChangePasswordWithMail later matches that Guid and clears it.
 */
using ZALVATIA.CSDLGIA.Services.HeThong;
using ZALVATIA.CSDLGIA.Services.WebAPI.Authorization;
using ZALVATIA.CSDLGIA.Services.WebAPI.Base;
using System.Threading.Tasks;
using System;
using ZALVATIA.CSDLGIA.Services.WebAPI.Models;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto.HeThong;
using System.Collections.Generic;
using System.Linq;
using ZALVATIA.Utils.Common;
using ZALVATIA.CSDLGIA.Services.Helper;
using System.Data.Entity;
using System.Web;
using System.Web.Http;
using System.Text.RegularExpressions;
using ZALVATIA.Utils.Email;
using System.Net.Mail;
using System.Configuration;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.CSDLGIA.Data.Dto.Common;
using System.Text;
using AutoMapper;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Controllers.HeThong
{
    /// <summary>
    /// Applied to the whole class; the actions that also carry AllowAnonymous are the entry points
    /// used without a signed-in account, such as registration and the mailed password flows.
    /// </summary>
    [CustomAuthorize]
    public class UserController : BaseController
    {

        /// <summary>
        /// Main service for ASPNETUSER queries, writes and transactions; most actions below go
        /// through it.
        /// </summary>
        private IUserService _userService;
        private readonly IRoleService _roleService;
        private readonly IServiceDoanhNghiep _doanhNghiepService;
        private readonly IDonViService _donViService;

        public UserController(IUserService userService, IRoleService roleService, IServiceDoanhNghiep doanhNghiepService, IDonViService donViService)
        {
            _userService = userService;
            _roleService = roleService;
            _doanhNghiepService = doanhNghiepService;
            _donViService = donViService;
        }

        [HttpGet]
        [CustomAuthorize]
        public UserIdentity MyIdentity()
        {
            return CurrentUser;
        }

        [AllowAnonymous]
        [HttpPost]
        public async Task Logout()
        {
            // An audit row is written only when the caller has a positive user id, so a logout
            // without a known user records nothing. The row stores the username, the unit name and
            // the client address.
            if (CurrentUser.UserId > 0)
            {

                await Repository.CreateAsync(new AUDITLOG()
                {
                    ROWID = Guid.NewGuid(),
                    ENTITYNAME = "ASPNETUSER",
                    ENTITYTEXT = CurrentUser.Username,
                    LOGBYUSERID = CurrentUser.UserId,
                    ENTITYVALUE = "1",
                    FROMVALUE = CurrentUser.TenDonVi,
                    LOGDATE = DateTime.Now,
                    LOGTYPE = 32,
                    ORIGIN = HttpContext.Current.Request.UserHostAddress,
                });
            }
        }

        [HttpPost]
        public List<UserInfo> Search(PagingParams<UserSearch, ASPNETUSER, UserInfo> pagingParams)
        {
            // The Id ordering is applied to whatever the service returns after the paging params
            // have been applied.
            return _userService.GetAllUser(pagingParams.ToDtoPagingParams()).OrderBy(x => x.Id).ToList();
        }
        [HttpPost]
        public List<DoanhNghiepUserDTO> SearchDN(PagingParams<DoanhNghiepAdvanceSearch, ASPNETUSER, DoanhNghiepUserDTO> pagingParams)
        {
            // The extra predicate limits the search to accounts linked to an enterprise.
            return _userService.GetAllDoanhNghiep(
                pagingParams.ToDtoPagingParams(
                    x => x.DoanhNghiepId != null)
                ).OrderBy(x => x.Id).ToList();
        }

        [HttpPost]
        public async Task<List<UserInfo>> GetAllUsers(PagingParams<UserSearch, ASPNETUSER, UserInfo> pagingParams)
        {
            // LoaiTaiKhoan 0 is the value RegisterUser gives to accounts with no matching
            // enterprise, so those accounts appear here.
            return _userService.GetAllUser(pagingParams.ToDtoPagingParams(x => x.LoaiTaiKhoan == 0)).ToList();
        }
        [HttpPost]
        public int GetTotalUsers(Predicate<UserSearch, UserInfo> predicate)
        {

            // Appends the same LoaiTaiKhoan filter that GetAllUsers uses, so the total matches
            // that list; the two filters must be kept in step.
            List<System.Linq.Expressions.Expression<Func<UserInfo, bool>>> lstPredicate = predicate.GetLambdaExpressions().ToList();
            lstPredicate.Add(x => x.LoaiTaiKhoan == 0);

            return _userService.GetAll().WhereMany(lstPredicate.ToArray()).Count();
        }
        [HttpPost]
        public int GetTotalDNs(Predicate<DoanhNghiepAdvanceSearch, DoanhNghiepUserDTO> predicate)
        {
            List<System.Linq.Expressions.Expression<Func<DoanhNghiepUserDTO, bool>>> lstPredicate = predicate.GetLambdaExpressions().ToList();
            // Unlike the sibling counts, no extra filter is added, so every DN row that matches
            // the client predicate is counted.
            return _userService.GetAllDN().WhereMany(lstPredicate.ToArray()).Count();
        }
        [HttpPost]
        public int GetTotalDNCD(Predicate<DoanhNghiepAdvanceSearch, DoanhNghiepUserDTO> predicate)
        {
            List<System.Linq.Expressions.Expression<Func<DoanhNghiepUserDTO, bool>>> lstPredicate = predicate.GetLambdaExpressions().ToList();
            // The filters applied after WhereMany match the predicate used by GetAllDNCD, so this
            // count lines up with that list.
            return _userService.GetAllDN().WhereMany(lstPredicate.ToArray()).Where(x => x.TrangThai == 0 && x.DoanhNghiepId != null).Count();
        }
        [HttpPost]
        public int GetTotalDNDD(Predicate<DoanhNghiepAdvanceSearch, DoanhNghiepUserDTO> predicate)
        {
            List<System.Linq.Expressions.Expression<Func<DoanhNghiepUserDTO, bool>>> lstPredicate = predicate.GetLambdaExpressions().ToList();
            // Mirrors GetAllDNDD: TrangThai 1 or 2, plus an enterprise link.
            lstPredicate.Add(x => x.TrangThai == 1 || x.TrangThai == 2);
            lstPredicate.Add(x => x.DoanhNghiepId != null);
            return _userService.GetAllDN().WhereMany(lstPredicate.ToArray()).Count();
        }
        [HttpPost]
        public List<DoanhNghiepUserDTO> GetAllDoanhNghiep(PagingParams<DoanhNghiepAdvanceSearch, ASPNETUSER, DoanhNghiepUserDTO> pagingParams)
        {
            return _userService.GetAllDoanhNghiep(
                pagingParams.ToDtoPagingParams(x => x.DoanhNghiepId != null)).ToList();
        }
        [HttpPost]
        public List<DoanhNghiepUserDTO> GetAllDNCD(PagingParams<DoanhNghiepAdvanceSearch, ASPNETUSER, DoanhNghiepUserDTO> pagingParams)
        {
            return _userService.GetAllDoanhNghiep(
                pagingParams.ToDtoPagingParams(x => x.DoanhNghiepId != null && x.TrangThai == 0)).ToList();
        }
        [HttpPost]
        public List<DoanhNghiepUserDTO> GetAllDNDD(PagingParams<DoanhNghiepAdvanceSearch, ASPNETUSER, DoanhNghiepUserDTO> pagingParams)
        {
            return _userService.GetAllDoanhNghiep(
                pagingParams.ToDtoPagingParams(x => x.DoanhNghiepId != null && (x.TrangThai == 1 || x.TrangThai == 2))).ToList();
        }
        [CustomAuthorize]
        [HttpGet]
        public async Task<IList<UserDTOSelect>> GetAllUserSelect()
        {
            // The constant ordering key does no real sorting; the order is the one the source
            // yields.
            return _userService.Filter<ASPNETUSER, UserDTOSelect>(x => true).OrderBy(x => true).ToList();
        }
        [HttpGet]
        public async Task<List<UserInfo>> GetAllUserName()
        {

            var list = await _userService.Filter<ASPNETUSER, UserInfo>().ToListAsync();
            if (list != null)
            {
                return list;

            }
            return null;

        }
        [HttpGet]
        public List<UserInfo> GetUserNameByTT(int trangthai)
        {
            List<UserInfo> list;
            // A trangthai of 0 selects rows with TrangThai 0; any other value, for example 5,
            // selects every row whose TrangThai is not 0.
            if (trangthai == 0)
            {
                list = _userService.Filter<ASPNETUSER, UserInfo>().Where(x => x.TrangThai == 0).ToList();
            }
            else
                list = _userService.Filter<ASPNETUSER, UserInfo>().Where(x => x.TrangThai != 0).ToList();
            if (list != null)
            {
                return list;

            }
            return null;

        }
        [HttpGet]
        public List<UserInfo> GetUserNameDoanhNghiepByTrangThaiDuyet(int trangthai)
        {
            List<UserInfo> list;

            // The filter is fixed to a nonzero TrangThai on enterprise-linked accounts.
            list = _userService.Filter<ASPNETUSER, UserInfo>().Where(x => x.TrangThai != 0 && x.DoanhNghiepId != null).ToList();
            if (list != null)
            {
                return list;

            }
            return null;

        }
        [HttpGet]
        public List<UserInfo> GetUserNameDoanhNghiepByTrangThaiCho(int trangthai)
        {
            List<UserInfo> list;

            // Same shape as the method above, but it selects accounts whose TrangThai is 0.
            list = _userService.Filter<ASPNETUSER, UserInfo>().Where(x => x.TrangThai == 0 && x.DoanhNghiepId != null).ToList();
            if (list != null)
            {
                return list;

            }
            return null;

        }
        [HttpGet]
        public async Task<UserInfo> GetUserById(int id)
        {
            // The DTO comes from the service, while role ids are read from the ASPNETROLES
            // navigation of the entity and copied into ListRoleId.
            var userDto = await _userService.FindAsync<UserInfo>(x => x.Id == id);
            var userRoles = Repository.Find<ASPNETUSER>(x => x.Id == id).ASPNETROLES;
            userDto.ListRoleId = userRoles.Select(x => x.Id).ToList();

            return userDto;
        }
        [HttpPost]
        public async Task<int> CreateUser(UserCreate user)
        {
            // CreateUser runs inside this transaction; if it throws, the using block disposes the
            // transaction without Commit.
            using (var ts = _userService.BeginTransaction())
            {
                var hasher = new Microsoft.AspNet.Identity.PasswordHasher();
                // NewPassword is hashed into Password before the service sees it. The returned
                // user.Id depends on the service filling it during creation.
                user.Password = hasher.HashPassword(user.NewPassword);
                await _userService.CreateUser(CurrentUser.UserId, user, CurrentUser.Username);
                ts.Commit();
                return user.Id;
            }

        }
        [AllowAnonymous]
        [HttpPost]
        public async Task<int> RegisterUser(UserCreate user)
        {
            // New registrations start with TrangThai 0, which places them in the lists and counts
            // that filter on TrangThai 0.
            user.NgayTao = DateTime.Now;
            user.TrangThai = 0;
            var hasher = new Microsoft.AspNet.Identity.PasswordHasher();
            // Here the Password field itself is replaced by its hash, whereas CreateUser hashes
            // NewPassword.
            user.Password = hasher.HashPassword(user.Password);
            var doanhNghiep = _doanhNghiepService.Find<DoanhNghiepDTO>(x => x.Id == user.ID_DN);
            // An account whose ID_DN matches an enterprise gets LoaiTaiKhoan 1 and that
            // DoanhNghiepId; any other account gets LoaiTaiKhoan 0.
            if (doanhNghiep != null)
            {
                user.DoanhNghiepId = doanhNghiep.Id;
                user.LoaiTaiKhoan = 1;
            }
            else
            {
                user.LoaiTaiKhoan = 0;
            }
            Guid GUID = Guid.NewGuid();
            user.KeyActiveCode = GUID;

            await _userService.CreateAsync(user);
            // The entity is reloaded after creation so that permissions can be added to its
            // PERMISSIONS collection and saved by the final SaveChangesAsync.
            var check = Repository.Find<ASPNETUSER>(x => x.Id == user.Id);
            var hfn = Repository.Find<C_DOANH_NGHIEP>(x => x.ID == user.ID_DN);
            // Only the first enterprise type of the enterprise is considered.
            var loaiDN = hfn != null ? hfn.C_LOAI_DOANH_NGHIEP.FirstOrDefault() : null;
            // The file text is stored as ASCII bytes, and GetUserProfile decodes it with ASCII
            // again, so the two must use the same encoding; any non-ASCII character is stored as
            // '?'.
            if (hfn != null && !string.IsNullOrEmpty(user.DATA_FILE))
            {
                hfn.DATA_FILE = Encoding.ASCII.GetBytes(user.DATA_FILE);
                hfn.TEN_FILE = user.TEN_FILE;
            }

            if (loaiDN != null && loaiDN.ID == 1)
            {



                // For enterprise type 1, permission ids come from the comma-separated
                // PERMISSION_ID text of each registered goods type. For example, "12,x,14" adds 12
                // and 14, and the entry "x" fails TryParse and is skipped.
                foreach (var dsStr in hfn.C_LOAI_HANG_HOA_DK_KK.Select(x => x.PERMISSION_ID).ToList())
                {
                    foreach (var itemStr in dsStr.Split(','))
                    {
                        int quyenId;
                        if (Int32.TryParse(itemStr, out quyenId))
                        {
                            var ds = Repository.Find<PERMISSION>(x => x.ID == quyenId);
                            check.PERMISSIONS.Add(ds);
                        }
                    }
                }

            }

            if (loaiDN != null && loaiDN.ID == 2)
            {
                // Enterprise type 2 receives the fixed permission ids 1302 and 1303.
                foreach (var itemQuyen in new List<int>() { 1302, 1303 })
                {
                    var ds = Repository.Find<PERMISSION>(x => x.ID == itemQuyen);
                    check.PERMISSIONS.Add(ds);
                }
            }

            // Every registration, whatever its enterprise, receives permission 1318.
            foreach (var itemQuyen in new List<int>() { 1318 })
            {
                var ds = Repository.Find<PERMISSION>(x => x.ID == itemQuyen);
                check.PERMISSIONS.Add(ds);
            }


            // One save persists the permission links and any file fields set on the enterprise
            // entity.
            await Repository.SaveChangesAsync();

            return user.Id;
        }

        [HttpPut]
        public async Task UpdateUser(int id, UserUpdate user)
        {
            // The password is rehashed only when NewPassword is non-empty and id is positive;
            // otherwise Password is passed on as received.
            if (!string.IsNullOrEmpty(user.NewPassword) && id > 0)
            {
                var hasher = new Microsoft.AspNet.Identity.PasswordHasher();
                user.Password = hasher.HashPassword(user.NewPassword);
            }
            await _userService.UpdateUser(id, user, CurrentUser.Username);
            // Mail goes out after the update and only when EmailDN is set (see SendEmail).
            SendEmail(user);
        }
        [HttpPut]
        public async Task ResetPasswordUser(int id, UserUpdate user)
        {
            try
            {
                // When PasswordNew is empty, id is not positive or no user matches, nothing is
                // changed and no error is raised.
                if (!string.IsNullOrEmpty(user.PasswordNew) && id > 0)
                {
                    var hasher = new Microsoft.AspNet.Identity.PasswordHasher();
                    user.Password = hasher.HashPassword(user.PasswordNew);
                    var userParam = await Repository.FindAsync<ASPNETUSER>(x => x.Id == id);
                    if (userParam != null)
                    {
                        userParam.PasswordHash = user.Password;
                        await Repository.SaveChangesAsync();
                    }

                }
            }
            catch (Exception ex)
            {
                // Any failure inside the try surfaces as a NullReferenceException with a fixed
                // message instead of the original exception.
                throw new NullReferenceException("Reset mật khẩu không thành công. Vui lòng liên hệ với quản trị viên");

            }
        }
        [HttpDelete]
        public async Task DeleteUser(int id)
        {
            await _userService.DeleteAsync(CurrentUser.UserId, id);
        }
        [HttpDelete]
        public async Task DeleteUsers(string ids)
        {
            // ids "3,7,12" become [3, 7, 12]. Convert.ToInt32 throws a FormatException for a
            // non-numeric entry such as "a" and also for an empty ids string, because Split
            // returns one empty entry.
            int[] array = ids.Split(',').Select(x => Convert.ToInt32(x)).ToArray();

            await _userService.DeleteAsync(CurrentUser.UserId, array);
        }
        [AllowAnonymous]
        [HttpGet]
        public async Task<bool> CheckUsernameExisted(int? userId, string username)
        {
            // When userId is given, that account is excluded, so editing a user does not report
            // its own name as taken. The result is true when the name is already in use.
            if (userId != null)
            {
                var current = await _userService.ContainAsync<UserInfo>(x => x.Username == username && x.Id != userId);
                return current;
            }

            return await _userService.ContainAsync<UserInfo>(x => x.Username == username);

        }

        [HttpGet]
        public async Task<IList<RoleInDV>> listAllRole()
        {
            // Lists roles that have no DeletedDate.
            return await _roleService.Filter<RoleInDV>(x => x.DeletedDate == null).ToListAsync();
        }
        [HttpGet]
        public async Task<IList<RoleInDV>> GetListAllRoleActive()
        {
            // Also requires a TRANG_THAI that has a value other than 0; a null TRANG_THAI counts
            // as inactive.
            return await _roleService.Filter<RoleInDV>(x => x.DeletedDate == null && x.TRANG_THAI.HasValue && x.TRANG_THAI.Value != 0).ToListAsync();
        }
        [HttpPut]
        public async Task UpdateUserPermission(int id, UsersPermissionUpdate user)
        {
            // The permission update is committed only if UpdateUserPermission completes without
            // throwing.
            using (var ts = _userService.BeginTransaction())
            {
                await _userService.UpdateUserPermission(user);
                ts.Commit();

            }

        }

        [HttpPut]
        public async Task ChangePassword(ChangePassword changePassword)
        {
            // The confirmation check runs before any database read, so a mismatch fails without
            // loading the user.
            if (changePassword.NewPassword != changePassword.NewPasswordConfirm)
            {
                throw new Exception("Xác nhận mật khẩu không khớp");
            }
            var hasher = new Microsoft.AspNet.Identity.PasswordHasher();
            var user = await Repository.FindAsync<ASPNETUSER>(CurrentUser.UserId);
            // Only Failed is rejected, so a SuccessRehashNeeded result is accepted and the new
            // hash replaces the old one.
            if (hasher.VerifyHashedPassword(user.PasswordHash, changePassword.OldPassword) == Microsoft.AspNet.Identity.PasswordVerificationResult.Failed)
            {
                throw new Exception("Mật khẩu cũ không đúng");
            }
            user.PasswordHash = hasher.HashPassword(changePassword.NewPassword);
            await Repository.UpdateAsync<ASPNETUSER>(CurrentUser.UserId, user);
        }

        [HttpGet]
        public async Task<UserProfile> GetUserProfile()
        {

            // The profile is filled from the linked enterprise only when DoanhNghiepId is positive
            // and the enterprise row exists.
            var userDto = await _userService.FindAsync<UserProfile>(CurrentUser.UserId);

            if (userDto != null && userDto.DoanhNghiepId > 0)
            {
                var doanhnghiep = Repository.Find<C_DOANH_NGHIEP>(x => x.ID == userDto.DoanhNghiepId);
                if (doanhnghiep != null)
                {
                    userDto.MA_SO_THUE = doanhnghiep.MA_SO_THUE;
                    userDto.TEN_TAI_KHOAN = userDto.TEN_TAI_KHOAN;
                    userDto.TEN_DOANH_NGHIEP = doanhnghiep.TEN_DOANH_NGHIEP;
                    userDto.DIEN_THOAI = doanhnghiep.DIEN_THOAI;
                    userDto.EMAIL = doanhnghiep.EMAIL;
                    userDto.DIA_CHI = doanhnghiep.DIA_CHI;
                    if (doanhnghiep.TEN_FILE != null)
                    {
                        userDto.TEN_FILE = doanhnghiep.TEN_FILE;
                        // DATA_FILE holds the ASCII bytes written by RegisterUser and is turned
                        // back into text here.
                        userDto.DATA_FILE = Encoding.ASCII.GetString(doanhnghiep.DATA_FILE);
                    }
                    // The registered goods types are mapped with AutoMapper into LoaiHangHoaDNDTO
                    // items.
                    var listLoaiHH = Mapper.Map<LoaiHangHoaDNDTO[]>(doanhnghiep.C_LOAI_HANG_HOA_DK_KK.ToArray()).ToList();

                    userDto.ListLoaiHangHoa = listLoaiHH;
                    userDto.TEN_LOAI_DOANH_NGHIEP = doanhnghiep.C_LOAI_DOANH_NGHIEP.FirstOrDefault().TEN_LOAI_DOANH_NGHIEP;
                }
            }
            return userDto;
        }
        [HttpGet]
        public async Task<checkDoanhNghiep> GetUser()
        {
            var user = await _userService.FindAsync<checkDoanhNghiep>(CurrentUser.UserId);

            // The lookup matches an info source whose name contains the fixed phrase; if none
            // matches, NguonThongTin keeps the value the service returned.
            var fromOnlineCheck = Repository.Find<C_NGUON_THONG_TIN>(x => x.TEN_NGUON_THONG_TIN.Contains("thống kê đăng ký giá, kê khai giá, thông báo giá của doanh nghiệp"));
            if (fromOnlineCheck != null)
            {
                user.NguonThongTin = fromOnlineCheck.ID;
            }

            return user;
        }

        [HttpPut]
        public async Task updateProfile(UserProfile user)
        {
            using (var ts = _userService.BeginTransaction())
            {
                // The Id is forced to the current user, so the profile update always targets the
                // caller's own account.
                user.Id = CurrentUser.UserId;
                // The avatar is touched only when AvatarChanged is set. With both data and name
                // present, the file is saved and its returned value is stored; if either is
                // missing, the avatar is cleared to null.
                if (user.AvatarChanged)
                {
                    if (!string.IsNullOrEmpty(user.AvatarData) && !string.IsNullOrEmpty(user.AvatarName))
                    {
                        user.Avatar = FileHelper.SaveFile(user.AvatarData, user.AvatarName);
                    }
                    else
                    {
                        user.Avatar = null;
                    }
                }
                await _userService.UpdateAsync(CurrentUser.UserId, user);
                ts.Commit();
            }
        }

        [AllowAnonymous]
        [HttpPost]
        public async Task ResetPasswordWithMail(string url, UserProfile model)
        {
            var smtpPrefix = "SMTP_";
            // The mailed link carries the reset key, so it only ever points at the site of the setting Host.
            if (!url.StartsWith(ConfigurationManager.AppSettings["Host"])) url = ConfigurationManager.AppSettings["Host"];
            // Everything from the first '#' onward is dropped and "#!/changepassword" is appended.
            // For example, Host followed by "/#!/login" becomes Host followed by
            // "/#!/changepassword"; a url without "#!" simply has the suffix added.
            if (url.Contains("#!"))
            {
                url = url.Split('#')[0];
                url += "#!/changepassword";
            }
            else
                url += "#!/changepassword";
            // The pattern must match the whole address. A failed match throws one message, and a
            // valid address with no account throws another; both are raised as
            // NullReferenceException.
            var regex = new Regex(@"^[\w!#$%&'*+\-/=?\^_`{|}~]+(\.[\w!#$%&'*+\-/=?\^_`{|}~]+)*@((([\-\w]+\.)+[a-zA-Z]{2,4})|(([0-9]{1,3}\.){3}[0-9]{1,3}))$");
            var match = regex.Match(model.Email);
            if (match.Success)
            {
                var user = await Repository.FindAsync<ASPNETUSER>(x => x.Email == model.Email);
                if (user != null)
                {
                    // A new Guid replaces any earlier KeyChangeCode. Because
                    // ChangePasswordWithMail matches the key by equality, only the most recently
                    // mailed link works.
                    Guid Guid = System.Guid.NewGuid();
                    // The key is appended after the changepassword fragment, giving
                    // "...#!/changepassword?key=" followed by the Guid.
                    url += "?key=" + Guid;
                    user.KeyChangeCode = Guid;
                    await Repository.UpdateAsync<ASPNETUSER>(CurrentUser.UserId, user);
                    // The sender address is read from the SMTP_SENDER app setting.
                    var message = new MailMessage(ConfigurationManager.AppSettings[smtpPrefix + "SENDER"], model.Email);
                    message.Subject = "Lấy lại mật khẩu";
                    message.Body = "Dear " + user.FullName + ",\n";
                    message.Body += "Chúng tôi nhận thấy bạn muốn lấy lại mật khẩu\n";
                    message.Body += "Vui lòng click vào link sau để đổi lại mật khẩu: " + url + "\n";
                    message.Body += "Thanks!";
                    SmtpSetting setting = null;
                    var smtp = new EmailHelper();
                    smtp.SendEmail(message, setting);
                }
                else
                {
                    throw new NullReferenceException("Email không tồn tại");
                }
            }
            else
            {
                throw new NullReferenceException("Email không hợp lệ");
            }
        }

        [AllowAnonymous]
        [HttpPost]
        public async Task ChangePasswordWithMail(ChangePassword model)
        {
            // The non-null clause keeps a request without a key from matching accounts that have
            // no pending reset.
            var user = await Repository.FindAsync<ASPNETUSER>(x => x.KeyChangeCode != null && x.KeyChangeCode == model.keyChangeCode);
            if (user != null)
            {
                var hasher = new Microsoft.AspNet.Identity.PasswordHasher();
                user.PasswordHash = hasher.HashPassword(model.NewPassword);
                // Clearing the key after the new hash is set makes each mailed link usable once.
                user.KeyChangeCode = null;
                await Repository.UpdateAsync<ASPNETUSER>(CurrentUser.UserId, user);
            }
            else
            {
                throw new NullReferenceException("Đổi mật khẩu không thành công");
            }
        }

        /// <summary>
        /// Each character draws 4 random bytes, reads them as a UInt32 and reduces that modulo the
        /// 72 valid characters (the uppercase letters without I, the lowercase letters, the digits
        /// and 11 symbols). For example, 100 % 72 = 28 selects 'd'. A negative length gives an
        /// empty string through Math.Max.
        /// </summary>
        public string GetRandomPassword(int length = 15)
        {
            string validChars = "ABCDEFGHJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789!@#$%^&*?_-";
            var chars = new char[Math.Max(length, 0)];
            using (var random = new System.Security.Cryptography.RNGCryptoServiceProvider())
            {
                var buffer = new byte[4];
                for (var i = 0; i < chars.Length; i++)
                {
                    random.GetBytes(buffer);
                    chars[i] = validChars[(int)(BitConverter.ToUInt32(buffer, 0) % (uint)validChars.Length)];
                }
            }
            return new string(chars);
        }

        [HttpPost]
        public async Task GiveBackPassword(DoanhNghiepUserDTO model)
        {
            // A 15-character password is generated before the account lookup, using the default
            // length.
            var NewPassword = GetRandomPassword();


            var smtpPrefix = "SMTP_";


            // The account is found by the email in the request; an unknown email throws.
            var user = await Repository.FindAsync<ASPNETUSER>(x => x.Email == model.Email);
            if (user != null)
            {
                var hasher = new Microsoft.AspNet.Identity.PasswordHasher();
                // The stored hash is replaced, and clearing KeyChangeCode also invalidates any
                // pending mailed reset link.
                user.PasswordHash = hasher.HashPassword(NewPassword);
                user.KeyChangeCode = null;
                await Repository.UpdateAsync<ASPNETUSER>(CurrentUser.UserId, user);
                var message = new MailMessage(ConfigurationManager.AppSettings[smtpPrefix + "SENDER"], model.Email);
                message.Subject = "Cấp lại mật khẩu";
                message.Body = "Dear " + user.FullName + ",\n";
                message.Body += "Chúng tôi nhận thấy bạn muốn cấp lại mật khẩu\n";
                // The mail carries the generated password in plain text because only its hash is
                // stored on the account.
                message.Body += "Mật khẩu mới của bạn là : " + NewPassword + "\n";
                message.Body += "Thanks!";
                SmtpSetting setting = null;
                var smtp = new EmailHelper();
                smtp.SendEmail(message, setting);
            }
            else
            {
                throw new NullReferenceException("Doanh nghiệp này chưa cung cấp tài khoản email");
            }
        }

        private void SendEmail(UserUpdate user)
        {
            // Mail is sent only when EmailDN is non-empty.
            if (!string.IsNullOrEmpty(user.EmailDN))
            {
                EmailHelper emailHelper = new EmailHelper();
                // Unlike the reset methods, the sender key here is built from the PREFIX setting
                // plus "_SENDER".
                var smtpPrefix = System.Configuration.ConfigurationManager.AppSettings["PREFIX"];

                var message = new MailMessage(System.Configuration.ConfigurationManager.AppSettings[smtpPrefix + "_SENDER"], user.EmailDN);
                // The body uses Unicode encoding so that the Vietnamese text in it is kept.
                message.BodyEncoding = System.Text.Encoding.Unicode;
                message.Subject = "Cơ sở dữ liệu giá địa phương - Thông báo tài khoản của bạn đã được duyệt";
                message.Body = "Dear " + user.UserName + ",\n";
                // The password lines are included only when NewPassword was supplied, which is the
                // same case in which UpdateUser rehashed it.
                if (!string.IsNullOrEmpty(user.NewPassword))
                {
                    message.Body += "Bạn đã đổi mật khẩu thành công\n";
                }
                message.Body += "Tài khoản:" + user.UserName + "\n";
                if (!string.IsNullOrEmpty(user.NewPassword))
                {
                    message.Body += "Mật khẩu mới:" + user.NewPassword + "\n";
                }
                message.Body += "Thanks, CSDL Giá địa phương";
                SmtpSetting setting = null;
                emailHelper.SendEmail(message, setting);
            }

        }
        #region dropdownsearc
        [AllowAnonymous]
        [HttpGet]
        public async Task<IList<DNTKDTOSelect>> GetAllDNSelect()
        {
            // Returns only enterprises that have a non-empty name; the constant ordering key
            // leaves their order unchanged.
            return _userService.Filter<C_DOANH_NGHIEP, DNTKDTOSelect>(x => true && !string.IsNullOrEmpty(x.TenDoanhNghiep)).OrderBy(x => true).ToList();
        }

        [AllowAnonymous]
        [HttpGet]
        public async Task<IList<DNTKDTOSelect>> GetAllDNSelectChoDuyet()
        {
            // This is an inner join of accounts with TrangThai 0 to named enterprises. An account
            // whose enterprise is missing or unnamed is dropped, and an enterprise with two such
            // accounts appears twice.
            var listUsersDaDuyet = _userService.Filter<ASPNETUSER, UserInfo>().Where(x => x.TrangThai == 0 && x.DoanhNghiepId != null).ToList();
            var listDoanhNghiep = _userService.Filter<C_DOANH_NGHIEP, DNTKDTOSelect>(x => true && !string.IsNullOrEmpty(x.TenDoanhNghiep)).OrderBy(x => true).ToList();
            return listUsersDaDuyet.Join(listDoanhNghiep, taiKhoan => taiKhoan.DoanhNghiepId, doanhnghiep => doanhnghiep.id, (taiKhoan, doanhnghiep) => new DNTKDTOSelect
            {
                id = doanhnghiep.id,
                TRANGTHAI = doanhnghiep.TRANGTHAI,
                TenDoanhNghiep = doanhnghiep.TenDoanhNghiep
            }).ToList();

        }

        [AllowAnonymous]
        [HttpGet]
        public async Task<IList<DNTKDTOSelect>> GetAllDNSelectDaDuyet()
        {
            // Same join as above, but for accounts whose TrangThai is not 0.
            var listUsersDaDuyet = _userService.Filter<ASPNETUSER, UserInfo>().Where(x => x.TrangThai != 0 && x.DoanhNghiepId != null).ToList();
            var listDoanhNghiep = _userService.Filter<C_DOANH_NGHIEP, DNTKDTOSelect>(x => true && !string.IsNullOrEmpty(x.TenDoanhNghiep)).OrderBy(x => true).ToList();
            return listUsersDaDuyet.Join(listDoanhNghiep, taiKhoan => taiKhoan.DoanhNghiepId, doanhnghiep => doanhnghiep.id, (taiKhoan, doanhnghiep) => new DNTKDTOSelect
            {
                id = doanhnghiep.id,
                TRANGTHAI = doanhnghiep.TRANGTHAI,
                TenDoanhNghiep = doanhnghiep.TenDoanhNghiep
            }).ToList();

        }

        [AllowAnonymous]
        [HttpGet]
        public async Task<List<Select2ItemData>> GetAllDNSelectDaDuyet2()
        {
            var listUsersDaDuyet = _userService.Filter<ASPNETUSER, UserInfo>().Where(x => x.TrangThai != 0 && x.DoanhNghiepId != null).ToList();
            var listDoanhNghiep = _userService.Filter<C_DOANH_NGHIEP, DNTKDTOSelect>(x => true && !string.IsNullOrEmpty(x.TenDoanhNghiep)).OrderBy(x => true).ToList();
            // Same data as GetAllDNSelectDaDuyet, shaped as id and text pairs for a select list.
            return listUsersDaDuyet.Join(listDoanhNghiep, taiKhoan => taiKhoan.DoanhNghiepId, doanhnghiep => doanhnghiep.id, (taiKhoan, doanhnghiep) => new Select2ItemData
            {
                id = doanhnghiep.id,
                text = doanhnghiep.TenDoanhNghiep
            }).ToList();

        }
        #endregion
        [HttpPut]
        public async Task ApproveAllUser()
        {
            // Approval of every account is done entirely by the service.
            await _userService.ApproveUserAll();
        }
        [HttpPut]
        public async Task ApproveUsers(List<int> userIDs)
        {
            EmailHelper emailHelper = new EmailHelper();
            // Approval of the given account ids is handled by the service.
            await _userService.ApproveUsers(userIDs);
        }
        [HttpPut]
        public async Task LockAndUnlock(int id, int value)
        {
            // Both the id and the value are passed to the service unchanged.
            await _userService.LockAndUnlock(id, value);
        }
        [HttpPut]
        public async Task UpdateRolePermission(int id, UsersPermissionUpdate user)
        {
            // Runs UpdateUserPermission inside a transaction obtained from the role service and
            // commits it after the update returns.
            using (var ts = _roleService.BeginTransaction())
            {
                await _userService.UpdateUserPermission(user);
                ts.Commit();

            }

        }

    }

}
