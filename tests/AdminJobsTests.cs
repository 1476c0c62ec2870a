/*
 * Drives the user, role, unit, area, settings, audit-log and user-import endpoints of a running
 * server through the shared ServerFixture, one xUnit fact per administrative job. Each fact builds
 * its names from a fresh random fragment, so it does not collide with rows left by other facts or
 * earlier runs. The facts check HTTP statuses, the returned JSON and side effects such as mail
 * files on disk. Small helpers turn the fixture's raw calls into ids, sign-in statuses and the
 * server's error messages.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Security;
using System.Text;
using Newtonsoft.Json.Linq;
using Xunit;

namespace CSDLGIA.Tests
{
    /// <summary>System administration jobs driven through the started server.</summary>
    [Collection("server")]
    public class AdminJobsTests
    {
        /// <summary>
        /// Shared by every class in the "server" xUnit collection and injected through the
        /// constructor, so all facts talk to the same started server and database.
        /// </summary>
        private readonly ServerFixture _s;

        public AdminJobsTests(ServerFixture server)
        {
            _s = server;
        }

        /// <summary>
        /// The first 8 hex characters of a new GUID, for example "3f2a9c1b"; tests prefix it with a
        /// letter to get usernames, codes and names that have not been used before.
        /// </summary>
        private static string U() => Guid.NewGuid().ToString("N").Substring(0, 8);

        /// <summary>
        /// Taken from the RUNDIR environment variable when set, otherwise Root/out/run, with "mail"
        /// appended; MailTo expects the server's outgoing messages as .eml files here.
        /// </summary>
        private static readonly string MailDir = Path.Combine(Environment.GetEnvironmentVariable("RUNDIR") ?? Path.Combine(ServerFixture.Root, "out", "run"), "mail");

        /// <summary>
        /// Reads every .eml file and keeps the last whose text contains "To: " plus the address;
        /// Last throws when no file matches, which fails the calling test.
        /// </summary>
        private static string MailTo(string address) => Directory.GetFiles(MailDir, "*.eml").Select(File.ReadAllText).Last(m => m.Contains("To: " + address));

        /// <summary>
        /// For calls that must fail: asserts HTTP 500 and returns the ExceptionMessage field of the
        /// JSON error body, which facts compare with the server's exact message.
        /// </summary>
        private string Error(HttpMethod method, string path, object json = null)
        {
            var (status, body) = _s.Call(method, path, json);
            Assert.Equal(500, status);
            return (string)JObject.Parse(body)["ExceptionMessage"];
        }

        /// <summary>
        /// Posts a minimal user with password "Pass@" + name, unit 1 and no roles, and casts the
        /// response to the new user's id; email may be null, as the role fact uses it.
        /// </summary>
        private int CreateUser(string name, string email) => (int)_s.Post("User/CreateUser",
            new { Username = name, NewPassword = "Pass@" + name, FullName = "Ten " + name, Email = email, DonViTrucThuoc = 1, ListRoleId = new int[0] });

        /// <summary>
        /// Requests a password-grant token and returns only the HTTP status: 200 means signed in,
        /// and 400 is what the facts expect for a user that cannot sign in yet.
        /// </summary>
        private int SignIn(string name, string password) => _s.Token(("grant_type", "password"), ("username", name), ("password", password), ("client_id", ServerFixture.ClientId)).Status;

        [Fact]
        public void UserIsCreatedUpdatedUnlockedAndGivenPermissions()
        {
            var u = "u" + U();
            var id = CreateUser(u, u + "@x.vn");
            // With an empty userId the name counts as taken; with the user's own id it does not,
            // so the check leaves out the user being edited.
            Assert.True((bool)_s.Get($"User/CheckUsernameExisted?userId=&username={u}"));
            Assert.False((bool)_s.Get($"User/CheckUsernameExisted?userId={id}&username={u}"));
            // A freshly created user is refused until LockAndUnlock with value=1 below.
            Assert.Equal(400, SignIn(u, "Pass@" + u));
            Assert.Equal(204, _s.Call(HttpMethod.Put, $"User/LockAndUnlock/{id}?value=1").Status);
            // NewPassword and EmailDN in one update: the new password is set and mailed to
            // EmailDN, not to Email.
            Assert.Equal(204, _s.Call(HttpMethod.Put, $"User/UpdateUser/{id}", new { Id = id, UserName = u, FullName = "Doi " + u, Email = u + "@x.vn", DonViTrucThuoc = 1, TrangThai = 1, ListRoleId = new int[0], NewPassword = "New@" + u, EmailDN = u + "@dn.vn" }).Status);
            var mail = MailTo(u + "@dn.vn");
            // The mail body starts after the first blank line ("\r\n\r\n") and is base64 of UTF-16
            // text; decoded, it must contain the new password.
            Assert.Contains("New@" + u, Encoding.Unicode.GetString(Convert.FromBase64String(mail.Substring(mail.IndexOf("\r\n\r\n") + 4))));
            Assert.Equal(200, SignIn(u, "New@" + u));
            // A user with no full name and no business signs in too.
            var bare = (int)_s.Post("User/CreateUser", new { Username = "b" + u, NewPassword = "Pass@1", DonViTrucThuoc = 1, ListRoleId = new int[0] });
            // The bare user also has to be unlocked before its sign-in succeeds.
            Assert.Equal(204, _s.Call(HttpMethod.Put, $"User/LockAndUnlock/{bare}?value=1").Status);
            Assert.Equal(200, SignIn("b" + u, "Pass@1"));
            Assert.Equal(204, _s.Call(HttpMethod.Put, $"User/UpdateUserPermission/{id}", new { Id = id, Privileges = new[] { "QTHT_001", "DM_013" } }).Status);
            var user = _s.Get($"User/GetUserById/{id}");
            Assert.Equal("Doi " + u, (string)user["FullName"]);
            // Privileges come back in any order, so both sides are compared sorted.
            Assert.Equal(new[] { "DM_013", "QTHT_001" }, user["Privileges"].Select(x => (string)x).OrderBy(x => x));
            Assert.Contains(_s.Post("User/GetAllUsers", new { page = 0, pageSize = 100 }), x => (int)x["Id"] == id);
            // A wrong old password makes the call fail with 500 and this message.
            Assert.Equal("Mật khẩu cũ không đúng", Error(HttpMethod.Put, "User/ChangePassword", new { OldPassword = "wrong", NewPassword = "a", NewPasswordConfirm = "a" }));
        }

        [Fact]
        public void PasswordIsResetThroughTheMailedKey()
        {
            var u = "m" + U();
            var id = CreateUser(u, u + "@x.vn");
            // Unlocked first; the status of this call is not checked.
            _s.Call(HttpMethod.Put, $"User/LockAndUnlock/{id}?value=1");
            Assert.Equal(204, _s.Call(HttpMethod.Post, "User/ResetPasswordWithMail?url=http://app/", new { Email = u + "@x.vn" }).Status);
            var mail = MailTo(u + "@x.vn");
            Assert.Contains("http://127.0.0.1/#!/changepassword?key=", mail);
            // The reset key is the 36 characters right after the first "?key=" in the mail text.
            var key = mail.Split(new[] { "?key=" }, StringSplitOptions.None)[1].Substring(0, 36);
            Assert.Equal(204, _s.Call(HttpMethod.Post, "User/ChangePasswordWithMail", new { keyChangeCode = key, NewPassword = "Mail@" + u }).Status);
            Assert.Equal(200, SignIn(u, "Mail@" + u));
            // An address that no user has makes the call fail with 500 and this message.
            Assert.Equal("Email không tồn tại", Error(HttpMethod.Post, "User/ResetPasswordWithMail?url=http://app/", new { Email = "none" + u + "@x.vn" }));
        }

        [Fact]
        public void BusinessAccountIsApprovedWithAMail()
        {
            var u = "d" + U();
            var dn = (int)_s.Post("DoanhNghiep/CreateDoanhNghiep", new { MA_SO_THUE = u, TEN_DOANH_NGHIEP = "Cong ty " + u, EMAIL = u + "@dn.vn", LOAI_DOANH_NGHIEP = 2 });
            // TrangThai 0 with LoaiTaiKhoan 1 and a DoanhNghiepId leaves the account waiting, so
            // it shows up in the list for trangthai=0.
            var id = (int)_s.Post("User/CreateUser", new { Username = u, NewPassword = "Pass@1", FullName = "DN " + u, DoanhNghiepId = dn, TrangThai = 0, LoaiTaiKhoan = 1, ListRoleId = new int[0] });
            Assert.Contains(_s.Get("User/GetUserNameDoanhNghiepByTrangThaiCho?trangthai=0"), x => (int)x["Id"] == id);
            Assert.Equal(204, _s.Call(HttpMethod.Put, "User/ApproveUsers", new[] { id }).Status);
            // The approval mail goes to the business's EMAIL, since the user itself was given no
            // email.
            Assert.Contains("Subject:", MailTo(u + "@dn.vn"));
            // After approval the account signs in without the LockAndUnlock step that plain users
            // need.
            Assert.Equal(200, SignIn(u, "Pass@1"));
        }

        [Fact]
        public void AnAppraisalBusinessRegistersAndGetsItsPermissions()
        {
            var u = "g" + U();
            var dn = (int)_s.Post("DoanhNghiep/CreateDoanhNghiep", new { MA_SO_THUE = u, TEN_DOANH_NGHIEP = "Cong ty " + u, EMAIL = u + "@dn.vn", LOAI_DOANH_NGHIEP = 2 });
            // Called without signing in; the 200 body is the new user id as raw text and goes
            // straight into the next URL.
            var (status, body) = _s.Call(HttpMethod.Post, "User/RegisterUser", new { Username = u, Password = "Pass@1", FullName = "DN " + u, ID_DN = dn }, signedIn: false);
            Assert.Equal(200, status);
            // Registration alone gives the account exactly these three privilege codes.
            Assert.Equal(new[] { "DN_1302", "DN_1303", "DN_1318" }, _s.Get("User/GetUserById/" + body)["Privileges"].Select(x => (string)x).OrderBy(x => x));
        }

        [Fact]
        public void APendingPriceTableIsPublished()
        {
            // A random six-digit unit price marks the new decision's row, so the lookup page can
            // find it among all rows.
            var tag = new Random().Next(100000, 999999);
            _s.Call(HttpMethod.Post, "NuocSachSinhHoat/CreateNuocSachSinhHoat", new { SO_QUYET_DINH = "QD-" + tag, HIEU_LUC_TU = "2024-01-01", DON_VI_ID = 1, TRANG_THAI = 1, LOAI_DICH_VU = "NUOC_SH", ListBangGia = new[] { new { DON_GIA = tag } } });
            // A function rather than a value, so the row is read again after publishing; Single
            // fails if the price matches no row or more than one.
            Func<JToken> row = () => _s.Post("NuocSachSinhHoat/GetPageTraCuuBangGia", new { page = 0, pageSize = 100000 })["Items"].Single(x => (int)x["DON_GIA"] == tag);
            var table = new { BANGGIA_QUYETDINH_ID = (int)row()["BANGGIA_QUYETDINH_ID"], SO_QUYET_DINH = "QD-" + tag, LOAI_DICH_VU = "NUOC_SH", TRANG_THAI = 1, DON_VI_ID = 1 };
            // The body "1" is what UpdateCongKhai answers for this one-item list.
            Assert.Equal("1", _s.Call(HttpMethod.Put, "CauHinhCongKhai/UpdateCongKhai", new[] { table }).Body);
            Assert.True((bool)row()["TrangThaiCongKhai"]);
            // A second decision under "QD-N" plus the tag is created later and so has a higher Id.
            _s.Call(HttpMethod.Post, "NuocSachSinhHoat/CreateNuocSachSinhHoat", new { SO_QUYET_DINH = "QD-N" + tag, HIEU_LUC_TU = "2024-01-01", DON_VI_ID = 1, TRANG_THAI = 1, LOAI_DICH_VU = "NUOC_SH", ListBangGia = new[] { new { DON_GIA = 0 } } });
            // Sorted "Id desc" with page size 1, the newest matching decision would come first;
            // the assertion expects the published "QD-" one, so the newer "QD-N" decision must not
            // match the SO_CONG_BO filter.
            var found = _s.Post("BangGiaQuyetDinh/GetPageBangGiaQuyetDinhForSTC", new { page = 0, pageSize = 1, sortExpression = "Id desc", predicate = new { advanceSearchInfo = new { SO_CONG_BO = "QD-" + tag } } });
            Assert.Equal(new[] { "QD-" + tag }, found["Items"].Select(x => (string)x["SO_QUYET_DINH"]));
        }

        [Fact]
        public void RoleGetsPermissionsAndUsersAndPrivilegesAndModulesAreListed()
        {
            var u = "R" + U();
            var roleId = (int)_s.Post("Role/CreateRole", new { RoleName = "Nhom " + u, RoleCode = u, Description = "d", TRANG_THAI = 1 });
            Assert.True(roleId > 0);
            // Asked with u, which is the role code and part of the role name, and the answer must
            // be true.
            Assert.True((bool)_s.Get($"Role/CheckRoleNameExisted?roleId=&roleName={u}"));
            Assert.Equal(204, _s.Call(HttpMethod.Put, $"Role/UpdateRolePermission/{roleId}", new { Id = roleId, Privileges = new[] { "QTHT_002" } }).Status);
            Assert.Equal("QTHT_002", (string)_s.Get($"Role/GetRoleById/{roleId}")["Privileges"].Single());
            Assert.Contains(_s.Post($"Role/GetAllRole?keySearch={u}", new { page = 0, pageSize = 10 }), x => (int)x["Id"] == roleId);
            var userId = CreateUser("r" + u, null);
            // Gives the user the new role; the status is not checked, and the next line reads the
            // result back.
            _s.Call(HttpMethod.Put, $"User/UpdateUser/{userId}", new { Id = userId, UserName = "r" + u, FullName = "x", DonViTrucThuoc = 1, ListRoleId = new[] { roleId } });
            Assert.Equal(roleId, (int)_s.Get($"User/GetUserById/{userId}")["ListRoleId"].Single());
            Assert.Contains(_s.Get("Privilege/GetListPrivilege"), x => (string)x["Value"] == "QTHT_002");
            // Module entries keep their permission codes under "children", so these are flattened
            // before searching for DM_013.
            Assert.Contains(_s.Get("Module/GetModulePhanQuyen").SelectMany(m => m["children"]), x => (string)x["key"] == "DM_013");
        }

        [Fact]
        public void SettingsAreReadAndChanged()
        {
            var u = U();
            // The whole settings object is sent back with one field changed, so every other
            // setting keeps its value.
            var thamSo = (JObject)_s.Get("CauHinhHeThong/GetThamSoHeThong");
            thamSo["TenUngDung"] = "CSDL " + u;
            Assert.Equal(204, _s.Call(HttpMethod.Post, "CauHinhHeThong/UpdateThamSoHeThong", thamSo).Status);
            Assert.Equal("CSDL " + u, (string)_s.Get("CauHinhHeThong/GetThamSoHeThong")["TenUngDung"]);
            _s.Call(HttpMethod.Post, $"CauHinhHeThong/UpdateCauHinhTemplate?cauHinh=T{u}");
            Assert.Equal("T" + u, (string)_s.Get("CauHinhHeThong/GetCauHinhTemplate"));
            Assert.Equal(204, _s.Call(HttpMethod.Put, "CauHinhCongKhai/UpdateCauHinhCongKhai/DV_CONG_ICH", new { TRANG_THAI_CAU_HINH = 2 }).Status);
            // After setting TRANG_THAI_CAU_HINH to 2 for DV_CONG_ICH, that service is listed with
            // this status name.
            Assert.Equal("Thủ công", (string)_s.Get("CauHinhCongKhai/GetAllDichVuByMaPhanLoaiGiaId/HHDVNNDG").Single(x => (string)x["Id"] == "DV_CONG_ICH")["TEN_TRANG_THAI_CAU_HINH"]);
            Assert.True((int)_s.Post("CauHinhCongKhai/GetAllCauHinhCongKhai", new { page = 0, pageSize = 10 })["Items"].Single()["HangHoaDichVuCon"] >= 2);
            // Delete answers "1" for an existing configuration and "0" for an unknown one, as on
            // the next line.
            Assert.Equal("1", _s.Call(HttpMethod.Delete, "CauHinhCongKhai/DeleteCauHinhCongKhai/DV_CONG_ICH").Body);
            Assert.Equal("0", _s.Call(HttpMethod.Delete, "CauHinhCongKhai/DeleteCauHinhCongKhai/NONE" + u).Body);
        }

        [Fact]
        public void UnitsGetHierarchicalCodesAndTheAuditLogListsThemByDate()
        {
            var u = U();
            // Created under unit 1, whose code is "01".
            _s.Post("DMDonVi/CreateDonVi", new { MaDonVi = "A" + u, TenDonVi = "Phong " + u, DonViCha = 1, MaDonViCha = "01", Cap = 2 });
            // Looks up the new unit by its own code; the result is used below as the parent of a
            // second unit.
            var parent = _s.Get($"DMDonVi/GetMaDonViCha?maDonVi=A{u}");
            Assert.Equal((int)parent["Id"], (int)_s.Get($"DMDonVi/GetSelect2DonVi?filter=A{u}")["items"].Single()["id"]);
            Assert.NotEmpty(_s.Get("DMDonVi/GetAllByMaDonViCha"));
            // Codes chain with dots down the tree: "01" then "01.A" + u, and the grandchild below
            // gets "01.A" + u + ".B" + u.
            Assert.Equal("01.A" + u, (string)parent["MaPhanCap"]);
            _s.Post("DMDonVi/CreateDonVi", new { MaDonVi = "B" + u, TenDonVi = "To " + u, DonViCha = (int)parent["Id"], MaDonViCha = "A" + u, Cap = 3 });
            var child = (JObject)_s.Get($"DMDonVi/GetAllByMaDonViCha/{parent["Id"]}").Single();
            Assert.Equal($"01.A{u}.B{u}", (string)child["MaPhanCap"]);
            // GetListDonVi lists the children's codes under "id", not their numeric ids.
            Assert.Equal(new[] { "B" + u }, _s.Get($"DMDonVi/GetListDonVi?DonViId={parent["Id"]}").Select(x => (string)x["id"]));
            child["TenDonVi"] = "To doi " + u;
            // The child object read back is sent again with one field changed, so its other fields
            // stay as stored.
            _s.Call(HttpMethod.Put, $"DMDonVi/UpdateDonVi/{child["Id"]}", child);
            Assert.Equal("To doi " + u, (string)_s.Get($"DMDonVi/GetDonViById/{child["Id"]}")["TenDonVi"]);
            // True here because the child still exists; it is deleted on the next lines.
            Assert.True((bool)_s.Get($"DMDonVi/HasChildren/{parent["Id"]}"));
            _s.Call(HttpMethod.Delete, $"DMDonVi/DeleteDonVi/{child["Id"]}");
            Assert.False((bool)_s.Get($"DMDonVi/MaDonViIsExist?id=B{u}"));

            // Today's local date, for example "2024-05-31", used as the audit log date bound.
            var today = DateTime.Now.ToString("yyyy-MM-dd");
            // Up to 500 of today's entries by Administrator, newest first, so this fact's actions
            // are on the page.
            var log = _s.Post("NhatKyHeThong/GetAllLogData", new { page = 0, pageSize = 500, sortExpression = "LogDate desc", predicate = new { advanceSearchInfo = new { Username = "Administrator", FromDate = today } } });
            Assert.Contains(log, x => (string)x["Description"] == $"Tài khoản \"Administrator\" đã thêm mới đơn vị \"Phong {u}\"");
            Assert.Contains(log, x => (string)x["Action"] == "Xóa" && ((string)x["Description"]).Contains("To doi " + u));
            // At least the unit creations, update and delete above were logged today.
            Assert.True((int)_s.Post("NhatKyHeThong/GetTotalLogData", new { advanceSearchInfo = new { ToDate = today } }) >= 3);
            Assert.True((int)_s.Post("NhatKyHeThong/GetTotalLogData", new { advanceSearchInfo = new { LogTable = "C_DON_VI", LogType = 4 } }) >= 1);
            // A ToDate long before any logged action must count zero entries.
            Assert.Equal(0, (int)_s.Post("NhatKyHeThong/GetTotalLogData", new { advanceSearchInfo = new { ToDate = "2000-01-01" } }));
        }

        [Fact]
        public void AreasAreCreatedUnderTheirParentAndADuplicateCodeIsRefused()
        {
            // An 8-character code, "9" plus seven random digits, for example "94821736".
            var ma = "9" + new Random().Next(1000000, 9999999);
            Assert.Equal(1, (int)_s.Post("DMDiaBan/CreateDiaBan", new { MaDiaBan = ma, TenDiaBan = "Huyen " + ma, MaDiaBanCha = "01", Cap = 1 }));
            // The same code again is refused: the create answers 0 instead of 1.
            Assert.Equal(0, (int)_s.Post("DMDiaBan/CreateDiaBan", new { MaDiaBan = ma, TenDiaBan = "Trung", MaDiaBanCha = "01", Cap = 1 }));
            Assert.Equal(1, (int)_s.Post("DMDiaBan/CreateDiaBan", new { MaDiaBan = ma + "1", TenDiaBan = "Xa " + ma, MaDiaBanCha = ma, Cap = 2 }));
            var xa = _s.Get($"DMDiaBan/GetDiaBanByMaDiaBan?MaDiaBan={ma}1");
            // A child's MaPhanCap is its parent's MaPhanCap with "001" appended.
            Assert.Equal(((string)_s.Get($"DMDiaBan/GetDiaBanByMaDiaBan?MaDiaBan={ma}")["MaPhanCap"]) + "001", (string)xa["MaPhanCap"]);
            Assert.Equal(ma, (string)xa["MaHuyen"]);
            var up = _s.Get($"DMDiaBan/GetMaTinhHuyenByMaDuongPho?maDuongPho={ma}1");
            // The lookup climbs from the lower-level area to its province "01" and its district,
            // the area created first.
            Assert.Equal(new[] { "01", ma }, new[] { (string)up["tinhId"], (string)up["huyenId"] });
            _s.Post("DMDiaBan/CreateDiaBan", new { MaDiaBan = ma + "2", TenDiaBan = "Duong " + ma, MaDiaBanCha = "09190", Cap = 3 });
            up = _s.Get($"DMDiaBan/GetMaTinhHuyenByMaDuongPho?maDuongPho={ma}2");
            // An area under the existing "09190" must resolve to these province, district and
            // commune codes.
            Assert.Equal(new[] { "27", "256", "09190" }, new[] { (string)up["tinhId"], (string)up["huyenId"], (string)up["xaId"] });
            Assert.Equal("1", _s.Call(HttpMethod.Put, $"DMDiaBan/UpdateDiaBan/{ma}", new { MaDiaBan = ma, TenDiaBan = "Doi " + ma, MaDiaBanCha = "01", Cap = 1 }).Body);
            Assert.Equal("Doi " + ma, (string)_s.Get($"DMDiaBan/GetTenDiaBanByMa?ma={ma}"));
            Assert.Equal("1", _s.Call(HttpMethod.Delete, $"DMDiaBan/DeleteDiaBan/{ma}1").Body);
            // Once deleted, the lookup answers JSON null rather than an error.
            Assert.Equal(JTokenType.Null, _s.Get($"DMDiaBan/GetDiaBanByMaDiaBan?MaDiaBan={ma}1").Type);
            // The first page of GetAllDiaBan must hold exactly one area, and that area has this
            // name.
            Assert.Equal("Tỉnh Bắc Ninh", (string)_s.Post("DMDiaBan/GetAllDiaBan", new { page = 0, pageSize = 10 })["Items"].Single()["TenDiaBan"]);
            Assert.Equal("Phường Vũ Ninh", (string)_s.Get("DMDiaBan/GetDiaBanById/09190")["TenDiaBan"]);
            Assert.NotEmpty(_s.Get("DMDiaBan/GetAllByChaId"));
        }

        [Fact]
        public void UsersAreImportedFromAnExcelSheet()
        {
            var u = "i" + U();
            // A header row and three users: one with no role, one with roles "1;2", and one
            // reusing "Administrator", which already exists.
            var rows = new[] { new[] { "TEN_DANG_NHAP", "HO_TEN", "MAT_KHAU", "MA_VAI_TRO", "MA_DON_VI" },
                new[] { u + "a", "Nhap A", "Imp@1", "", "01" }, new[] { u + "b", "Nhap B", "Imp@2", "1;2", "01" }, new[] { "Administrator", "Trung", "x", "1", "01" } };
            // Each cell becomes a reference and value: row i and column j give ('A' + j) and i +
            // 1, so "MAT_KHAU" goes to C1 and the roles "1;2" of the second user go to D3.
            var result = _s.Call(HttpMethod.Put, "ImportData/ImportUser", new { FileName = "u.xlsx", FileData = ServerFixture.Xlsx("DS_USER", rows.SelectMany((r, i) => r.Select((v, j) => ((char)('A' + j) + (i + 1).ToString(), v))).ToArray()) });
            var list = JArray.Parse(result.Body);
            // The first message belongs to the duplicate Administrator row.
            Assert.Equal("Tài khoản đã tồn tại trên hệ thống.", (string)list[0]["Content"]);
            // The last element holds the totals: 3 rows read, 2 imported, 1 refused.
            Assert.Equal(new[] { 3, 2, 1 }, new[] { "FirstCount", "TotalDone", "TotalError" }.Select(k => (int)list.Last()[k]));
            Assert.True((bool)_s.Get($"User/CheckUsernameExisted?userId=&username={u}b"));
            var id = (int)_s.Post("User/GetAllUsers", new { page = 0, pageSize = 100000 }).Single(x => (string)x["Username"] == u + "b")["Id"];
            // The role codes "1;2" in the sheet end up as role ids 23 and 24 on the imported user.
            Assert.Equal(new[] { 23, 24 }, _s.Get($"User/GetUserById/{id}")["ListRoleId"].Select(x => (int)x).OrderBy(x => x));
            var path = Path.GetTempFileName();
            // A request naming a file path instead of sending data fails with 500, and the file at
            // that path must still exist afterwards.
            Assert.Equal(500, _s.Call(HttpMethod.Put, "ImportData/ImportUser", new { File = path }).Status);
            Assert.True(File.Exists(path));
        }
    }
}
