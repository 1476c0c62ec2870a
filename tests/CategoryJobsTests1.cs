/*
 * Runs each category controller through one shared job using the shared server fixture. The job
 * creates two items whose names and codes carry a fresh tag, then searches and counts the first.
 * It reads the first item, renames it and reads it again, finds the second in a select list and
 * deletes it. Job answers the renamed item so a test can check more fields. Optional arguments
 * adjust the route names, the update body and the final read for each controller. Other tests
 * cover duplicate-code checks, select lists that answer ids as text, Excel imports and template
 * downloads.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using Xunit;

namespace CSDLGIA.Tests
{
    /// <summary>Category controllers (BacHang .. KieuLoai) driven through the started server.</summary>
    [Collection("server")]
    public class CategoryJobsTests1
    {
        /// <summary>
        /// Fixture of the "server" collection; every request in this class goes through it.
        /// </summary>
        private readonly ServerFixture _s;

        public CategoryJobsTests1(ServerFixture server)
        {
            _s = server;
        }

        /// <summary>
        /// Eight hex characters of a new GUID, taken afresh on each call, so the names and codes of
        /// one job differ from rows left by earlier runs. The exact-count asserts depend on this.
        /// </summary>
        private static string U() => Guid.NewGuid().ToString("N").Substring(0, 8);

        /// <summary>
        /// Builds the create body and answers the new id. For example, u "1a2b3c4d" and i 1 give
        /// name "Ten 1a2b3c4d1" and code "M1a2b3c4d1". The code is set only when a code field is
        /// given.
        /// </summary>
        private int Create(string c, string key, string name, string code, string u, int i, object extra)
        {
            // The conditional binds looser than ??, so a delegate is called, a null extra becomes
            // an empty object, and any other object is used as it is. Because a delegate runs on
            // every call, each item gets its own body.
            var dto = JObject.FromObject(extra is Func<object> f ? f() : extra ?? new { });
            // The key goes out as 0, and the create answers the id it stored.
            dto[key] = 0;
            dto[name] = "Ten " + u + i;
            if (code != null) dto[code] = "M" + u + i;
            // The create route answers a bare number, which is read as the id and must be
            // positive.
            var id = (int)_s.Post($"{c}/Create{c}", dto);
            Assert.True(id > 0);
            return id;
        }

        /// <summary>Creates two items, finds and counts the first by the advance search on its name, reads,
        /// renames it, finds the second in the select list, deletes the second; answers the renamed item.</summary>
        private JObject Job(string c, string key, string name, string code = null, object extra = null,
            string select = null, string total = null, Action<JObject> beforeUpdate = null, bool readDeleted = true)
        {
            // Both items share the tag and differ only in the last digit, so a search for "Ten
            // {u}0" is meant to match the first item alone.
            var u = U();
            var ids = new[] { Create(c, key, name, code, u, 0, extra), Create(c, key, name, code, u, 1, extra) };
            // Asks for page 0 of 10, sorted by the key descending and filtered on the first item's
            // full name. Exactly one row and a Count of 1 are expected.
            var page = _s.Post($"{c}/GetAll{c}", new JObject
            {
                ["page"] = 0, ["pageSize"] = 10, ["sortExpression"] = key + " desc",
                ["predicate"] = new JObject { ["advanceSearchInfo"] = new JObject { [name] = "Ten " + u + "0" } }
            });
            Assert.Equal(ids[0], (int)page["Items"].Single()[key]);
            Assert.Equal(1, (int)page["Count"]);
            // When total is null the route is GetTotal{c}; an empty string skips the count; any
            // other value names the route. DMDichVuCongIch, for example, counts through
            // GetTotalLoaiHangHoa.
            if (total != "") Assert.Equal(1, (int)_s.Post($"{c}/{total ?? "GetTotal" + c}", new JObject { ["advanceSearchInfo"] = new JObject { [name] = "Ten " + u + "0" } }));
            var item = (JObject)_s.Get($"{c}/Get{c}ById/{ids[0]}");
            // The code is checked only where the controller has one; CapHoc and CoQuanBanHanhHoSo
            // pass null.
            if (code != null) Assert.Equal("M" + u + "0", (string)item[code]);
            item[name] = "Doi " + u;
            // beforeUpdate edits the item that was read, in place. The PUT therefore carries the
            // whole stored body plus those changes.
            beforeUpdate?.Invoke(item);
            // Update must answer 204. The item is then read again, so the asserted name comes from
            // storage and not from the local copy.
            Assert.Equal(204, _s.Call(HttpMethod.Put, $"{c}/Update{c}/{ids[0]}", item).Status);
            item = (JObject)_s.Get($"{c}/Get{c}ById/{ids[0]}");
            Assert.Equal("Doi " + u, (string)item[name]);
            // When select is null the route is GetAll{c}4Select. The second item, not touched so
            // far, must appear with its key under "id".
            Assert.Contains(_s.Get($"{c}/{select ?? "GetAll" + c + "4Select"}"), x => (int)x["id"] == ids[1]);
            var (status, _) = _s.Call(HttpMethod.Delete, $"{c}/Delete{c}/{ids[1]}");
            // Delete is accepted with either 200 or 204.
            Assert.True(status == 200 || status == 204);
            // readDeleted false skips the check that a deleted id reads back as JSON null.
            if (readDeleted) Assert.Equal(JTokenType.Null, _s.Get($"{c}/Get{c}ById/{ids[1]}").Type);
            return item;
        }

        /// <summary>
        /// Each fact names the controller and its key, name and code fields. It also passes a
        /// status field in the form that DTO uses, which may be 1 or true and may differ in casing.
        /// </summary>
        [Fact] public void BacHang() => Job("BacHang", "BAC_HANG_ID", "TEN_BAC_HANG", "MA_BAC_HANG", new { TRANG_THAI = 1 });
        [Fact] public void CapCongTrinh() => Job("CapCongTrinh", "CAP_CONG_TRINH_ID", "TenCap", "MaCap", new { TrangThai = 1 });
        [Fact] public void CapHoc() => Job("CapHoc", "CAP_HOC_ID", "TEN_CAP_HOC", null, new { TRANG_THAI = true });
        [Fact] public void CoQuanBanHanhHoSo() => Job("CoQuanBanHanhHoSo", "ID", "TEN_COQUAN_BANHANH", null, new { TRANGTHAI = true });
        [Fact] public void CuLy() => Job("CuLy", "CU_LY_ID", "TEN_CU_LY", "MA_CU_LY", new { TRANG_THAI = 1 });
        [Fact] public void DMDichVuCongIch() => Job("DMDichVuCongIch", "Id", "TEN_DICH_VU", "MA_DICH_VU", new { TRANG_THAI = 1 }, total: "GetTotalLoaiHangHoa");
        [Fact] public void DanhMuc() => Job("DanhMuc", "ID", "TEN_DANHMUC", "MA_DANHMUC", new { Id = 0, LOAI_DICHVU_ID = "NUOC_SH", COMPONENT_NAME = "bang-gia", TRANG_THAI = 1 });
        [Fact] public void DichVuKhamChuaBenh() => Job("DichVuKhamChuaBenh", "ID", "TEN_DVKCB", "MA_DVKCB", new { TRANG_THAI = 1 });
        [Fact] public void DinhMucSuDung() => Job("DinhMucSuDung", "Id", "TEN_DINHMUC", "MA_DINHMUC", new { TRANGTHAI = 1 });
        /// <summary>
        /// CAP is never sent here, so the 1 read back is set by the server.
        /// </summary>
        [Fact] public void DoThi() => Assert.Equal(1, (int)Job("DoThi", "LOAI_DOTHI_ID", "TEN_LOAI_DOTHI", "MA_LOAI_DOTHI", new { TRANG_THAI = 1 })["CAP"]);
        [Fact] public void DoanhNghiepBDS() => Job("DoanhNghiepBDS", "ID", "TEN_DOANHNGHIEP", "MA_DIA_BAN", new { TRANGTHAI = true });
        [Fact] public void DoiTuongSuDung() => Job("DoiTuongSuDung", "DOITUONG_SUDUNG_ID", "TEN_DOI_TUONG", "MA_DOI_TUONG", new { TRANG_THAI = 1 });
        [Fact] public void DonViCongTac() => Job("DonViCongTac", "Id", "TEN_DONVI", "MA_DONVI", new { TRANGTHAI = 1 });
        [Fact] public void DonViTinh() => Job("DonViTinh", "Id", "TEN_DON_VI_TINH", "MA_DONVI_TINH", new { TRANGTHAI = 1 });
        [Fact] public void DonViYeuCauTDG() => Job("DonViYeuCauTDG", "Id", "TEN_DONVI_YEUCAU", "MA_DONVI_YEUCAU", new { TRANGTHAI = 1 });
        [Fact] public void HinhThucChonThau() => Job("HinhThucChonThau", "Id", "TEN_HINH_THUC", "MA_HINH_THUC", new { TRANG_THAI = 1 });
        /// <summary>
        /// No extra is passed, so only the key, name and code fields are sent.
        /// </summary>
        [Fact] public void KhuVucHanhChinh() => Job("KhuVucHanhChinh", "ID", "TEN_KHUVUC_DD", "MA_KHUVUC_DD");
        [Fact] public void KieuLoai() => Job("KieuLoai", "KIEU_LOAI_ID", "TenKieuLoai", "MaKieuLoai", new { TrangThai = 1 });

        [Fact]
        public void DoanhNghiep()
        {
            // Type 1 (seeded) puts the enterprise into the price-filing select list; an unknown id reads as an empty DTO.
            var item = Job("DoanhNghiep", "Id", "TEN_DOANH_NGHIEP", "MA_SO_THUE", new { LOAI_DOANH_NGHIEP = 1, TRANG_THAI_HOAT_DONG = true },
                "GetAllDoanhNghiepSelect", "", readDeleted: false);
            // LOAI_DOANH_NGHIEP sent as 1 survives the create, the update and the read that
            // follows.
            Assert.Equal(1, (int)item["LOAI_DOANH_NGHIEP"]);
            Assert.Equal(0, (int)_s.Get("DoanhNghiep/GetDoanhNghiepById/999999")["Id"]);
            // A search by account state pages and counts the enterprises that have one.
            var u = U();
            // Two more enterprises, a and b, share tag u in both the tax code and the name. Only
            // the second gets a user account.
            var dn = new[] { "a", "b" }.Select(x => (int)_s.Post("DoanhNghiep/CreateDoanhNghiep", new { MA_SO_THUE = u + x, TEN_DOANH_NGHIEP = u + x, LOAI_DOANH_NGHIEP = 1 })).ToArray();
            // The account is tied to dn[1] through DoanhNghiepId and has no roles.
            _s.Post("User/CreateUser", new { Username = "dn" + u, NewPassword = "Pass@1", DoanhNghiepId = dn[1], TrangThai = 1, LoaiTaiKhoan = 1, ListRoleId = new int[0] });
            // MA_SO_THUE = u alone would match both a and b. Count 1 therefore shows that
            // TRANG_THAI_DANG_KY_TK = 1 leaves out dn[0], and pageSize 1 does not hide a second
            // match.
            var page = _s.Post("DoanhNghiep/GetAllDoanhNghiep", new { page = 0, pageSize = 1, predicate = new { advanceSearchInfo = new { MA_SO_THUE = u, TRANG_THAI_DANG_KY_TK = 1 } } });
            Assert.Equal(1, (int)page["Count"]);
            Assert.Equal(dn[1], (int)page["Items"].Single()["Id"]);
        }

        [Fact]
        public void FormNhap()
        {
            // A form is saved with its display and input columns; the update relinks new ones. The group's
            // select list without a service type holds it.
            JArray Cols(string kind) => new JArray(new JObject { ["key"] = Guid.NewGuid().ToString(), ["title"] = kind, ["level"] = 1, ["datatype"] = "number" });
            // The group is created first. Its create answers a string id, which goes into each
            // form's NHOM_BANG_GIA_ID and later into the select-list query.
            var nb = (string)_s.Post("NhomBangGia/CreateNhomBangGia", new { MA_NHOM = "N" + U(), TEN_NHOM = "N", TRANG_THAI = 1, LOAI_DICH_VU = "NUOC_SH" });
            // extra is passed as a delegate so that Cols runs for each item, and each create gets
            // fresh GUID column keys.
            var item = Job("FormNhap", "FORM_NHAP_ID", "TEN_FORM_NHAP", "MA_FORM_NHAP",
                (Func<object>)(() => new { TRANG_THAI = 1, LOAI_DICH_VU = "NUOC_SH", NHOM_BANG_GIA_ID = nb, ListCotHienThi = Cols("A"), ListCotNhapDuLieu = Cols("B") }),
                beforeUpdate: x => { x["ListCotHienThi"] = Cols("C"); x["ListCotNhapDuLieu"] = Cols("D"); }, readDeleted: false);
            // Single() shows the update replaced columns A and B rather than adding C and D next
            // to them.
            Assert.Equal("C", (string)item["ListCotHienThi"].Single()["title"]);
            Assert.Equal("D", (string)item["ListCotNhapDuLieu"].Single()["title"]);
            Assert.NotNull((string)item["TEN_LOAI_DICH_VU"]);
            // Job deleted the second form, so this new group's select list must hold exactly the
            // first.
            Assert.Equal((int)item["FORM_NHAP_ID"], (int)_s.Get($"FormNhap/GetAllFormNhap4Select?nhomBGId={nb}").Single()["id"]);
        }

        [Fact]
        public void DonViSelectListsAnswerTheIdAsText()
        {
            // x.Id.ToString() in the projections: a unit is found by its id as text in each list.
            var id = (JValue)_s.Get("DMDonVi/GetDonViAll").First()["id"];
            // The id must arrive as a JSON string, not as a number.
            Assert.Equal(JTokenType.String, id.Type);
            var cap = (int)_s.Get($"DMDonVi/GetDonViById/{id}")["Cap"];
            // The list for cap + 1 must still contain the unit; for example, a unit with Cap 2 is
            // expected in the list for cap=3.
            Assert.Contains(_s.Get($"DMDonVi/GetListDonViByCap?cap={cap + 1}"), x => x["id"].Equals(id));
            // Equals compares token values, so the string id from the first list must equal the
            // string id here.
            Assert.Contains(_s.Get($"DMDonVi/GetDonViChaVaDonViCon?donViId={id}"), x => x["id"].Equals(id));
        }

        [Fact]
        public void TakenCodesAreReportedAndFreeOnesNot()
        {
            // For each controller, a code M{u}0 that was just created reads as taken and M{u}9,
            // never created, reads as free. The assert message names the controller that failed.
            foreach (var (c, key, name, code, extra) in new (string, string, string, string, object)[]
            {
                ("BacHang", "BAC_HANG_ID", "TEN_BAC_HANG", "MA_BAC_HANG", null), ("CuLy", "CU_LY_ID", "TEN_CU_LY", "MA_CU_LY", null),
                ("DMDichVuCongIch", "Id", "TEN_DICH_VU", "MA_DICH_VU", null), ("DichVuKhamChuaBenh", "ID", "TEN_DVKCB", "MA_DVKCB", null),
                ("DinhMucSuDung", "Id", "TEN_DINHMUC", "MA_DINHMUC", null), ("DoThi", "LOAI_DOTHI_ID", "TEN_LOAI_DOTHI", "MA_LOAI_DOTHI", null),
                ("DoanhNghiep", "Id", "TEN_DOANH_NGHIEP", "MA_SO_THUE", null), ("DonViCongTac", "Id", "TEN_DONVI", "MA_DONVI", null),
                ("DonViTinh", "Id", "TEN_DON_VI_TINH", "MA_DONVI_TINH", null), ("DonViYeuCauTDG", "Id", "TEN_DONVI_YEUCAU", "MA_DONVI_YEUCAU", null),
                ("HinhThucChonThau", "Id", "TEN_HINH_THUC", "MA_HINH_THUC", null),
            })
            {
                var u = U();
                Create(c, key, name, code, u, 0, extra);
                Assert.True((bool)_s.Get($"{c}/CheckDublicate?ma=M{u}0"), c);
                Assert.False((bool)_s.Get($"{c}/CheckDublicate?ma=M{u}9"), c);
            }
            foreach (var (c, key, name, code) in new[] { ("CapCongTrinh", "CAP_CONG_TRINH_ID", "TenCap", "MaCap"), ("KieuLoai", "KIEU_LOAI_ID", "TenKieuLoai", "MaKieuLoai") })
            {
                // With the item's own id its code is not a clash (an edit keeps it); without, it is taken.
                var u = U();
                var id = Create(c, key, name, code, u, 0, null);
                // An empty Id stands for no item of its own, so the new code counts as taken.
                Assert.True((bool)_s.Get($"{c}/checkCodeExisted?Id=&Code=M{u}0"), c);
                Assert.False((bool)_s.Get($"{c}/checkCodeExisted?Id={id}&Code=M{u}0"), c);
                // An unknown code is free even without an id.
                Assert.False((bool)_s.Get($"{c}/checkCodeExisted?Id=&Code=M{u}9"), c);
            }
        }

        [Fact]
        public void ExcelImportsAddNewCodesRefuseTakenOnesAndTemplatesDownload()
        {
            // Each layout: marker cell, data from row 4 (row 5 for enterprises), code in B and name in C; a repeated code is refused.
            foreach (var (loai, marker, row, c, total) in new[] { ("bachang", "E1", 4, "BacHang", "GetTotalBacHang"), ("DMCL", "E1", 4, "CuLy", "GetTotalCuLy"),
                ("KL", "D1", 4, "KieuLoai", "GetTotalKieuLoai"), ("DNTDG", "E1", 5, "DoanhNghiep", null) })
            {
                var u = U();
                // DoanhNghiep has no total route; its import is checked through CheckDublicate
                // instead.
                var before = total == null ? 0 : (int)_s.Post($"{c}/{total}", new JObject());
                // The marker cell holds the kind, and two rows share code I{u}. The first row is
                // added and the repeated one refused.
                var answer = (string)_s.Post("File/ImportFile", new { FileName = "t.xlsx", Loai = loai, FileData = ServerFixture.Xlsx("S", (marker, loai),
                    ("B" + row, "I" + u), ("C" + row, "Ten " + u), ("B" + (row + 1), "I" + u), ("C" + (row + 1), "Lap " + u)) });
                // The answer ends with "|@|" and then added/read, so "1/2" means one of two rows
                // was stored.
                Assert.EndsWith("|@|1/2", answer);
                // Exactly one more row in the count confirms that only the first row was stored.
                if (total != null) Assert.Equal(before + 1, (int)_s.Post($"{c}/{total}", new JObject()));
                else Assert.True((bool)_s.Get($"{c}/CheckDublicate?ma=I{u}"));
                var (status, body) = _s.Call(HttpMethod.Get, "File/GetFileTemplate?loaiDanhMuc=" + loai);
                // An .xlsx is a ZIP archive and starts with "PK", so this shows the template body
                // is a workbook.
                Assert.True(status == 200 && body.StartsWith("PK"), loai);
            }
        }
    }
}
