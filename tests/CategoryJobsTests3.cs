/*
 * Runs one theory over many category controllers: create, search and count, read, rename, select
 * list, duplicate check and delete. Two flags turn off the duplicate check or the delete for some
 * controllers. U is one time-of-day stamp for the whole class, and combined with the controller
 * name it keeps each case's codes and names apart. Further facts check that creation-date searches
 * include the whole end day and a fixed two-entry select list. They also drive several Excel
 * imports through a helper that prefixes codes and checks the answer and the resulting count.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Security;
using Newtonsoft.Json.Linq;
using Xunit;

namespace CSDLGIA.Tests
{
    /// <summary>Category controllers (third share) through the started server, then the rules they rest on.</summary>
    [Collection("server")]
    public class CategoryJobsTests3
    {
        /// <summary>
        /// Time of day down to milliseconds, taken once when the class is first used; for example
        /// 14:30:15.123 gives "143015123".
        /// </summary>
        private static readonly string U = DateTime.Now.ToString("HHmmssfff");
        private readonly ServerFixture _server;

        public CategoryJobsTests3(ServerFixture server)
        {
            _server = server;
        }

        /// <summary>Create two, list and count them by the advanced search, get, rename, find in the select list,
        /// the duplicate-code check, delete the second (none of these entities is soft-deleted).</summary>
        [Theory]
        [InlineData("MucDichSuDung", "MA_MUCDICH", "TEN_MUCDICH", "{TRANGTHAI:1}", "GetAllMucDichSuDung4Select", true, true)]
        [InlineData("NhanHieu", "MA_NHAN_HIEU", "TEN_NHAN_HIEU", "{TRANG_THAI:1}", "GetAllNhanHieu4Select", true, true)]
        [InlineData("NhomBangGia", "MA_NHOM", "TEN_NHOM", "{TRANG_THAI:1,LOAI_DICH_VU:'DAT'}", "GetAllNhomBangGia4Select", true, true)]
        [InlineData("NhomChiTieuChung", "MA_NHOM_CHITIEU", "TEN_NHOM_CHITIEU", "{ID:0,TRANGTHAI:true,LOAI_DICHVU_ID:'DAT'}", "GetAllNhomChiTieuChung4Select", false, true)]
        [InlineData("NhomDat", "MA_NHOM", "TEN_NHOM", "{TRANGTHAI:1}", "GetAllNhomDat4Select", false, true)]
        [InlineData("NhomTaiSan", "MA_NHOM_TAI_SAN", "TEN_NHOM_TAI_SAN", "{TRANG_THAI:1}", "GetAllNhomTaiSan4Select", true, true)]
        [InlineData("PhanLoaiGia", "MA_PHAN_LOAI_GIA", "TEN_PHAN_LOAI_GIA", "{TRANG_THAI:1}", "GetAllPhanLoaiGiaSelect", false, true)]
        [InlineData("PhanLoaiRung", "MA_PHANLOAI_RUNG", "TEN_PHANLOAI_RUNG", "{TRANG_THAI:1}", "GetAllPhanLoaiRung4Select", true, false)]
        [InlineData("PhanVungKinhTe", "MA_PHAN_VUNG", "TEN_PHAN_VUNG", "{TRANG_THAI:1}", "GetAllPhanVungKinhTe4Select", true, true)]
        [InlineData("PhuongPhapTDG", "MA_PHUONG_PHAP", "TEN_PHUONG_PHAP", "{TRANG_THAI:1}", "GetAllPhuongPhapTDG4Select", true, true)]
        [InlineData("PhuongThucThucHien", "MA_PHUONG_THUC", "TEN_PHUONG_THUC", "{TRANG_THAI:1}", "GetAllPhuongThucThucHien4Select", true, true)]
        [InlineData("ThoiGianSuDung", "MA_THOIGIAN_SUDUNG", "THOIGIAN_SUDUNG", "{TRANG_THAI:1}", "GetAllThoiGianSuDung4Select", true, true)]
        [InlineData("TrangThaiHoSo", null, "TEN_HS_TRANGTHAI", "{ID:0,TRANGTHAI:true}", "GetAllTrangThaiHoSo4Select", false, true)]
        [InlineData("TrangThaiRung", "MA_TRANGTHAI_RUNG", "TEN_TRANGTHAI_RUNG", "{TRANG_THAI:1}", "GetAllTrangThaiRung4Select", true, false)]
        [InlineData("TuoiCay", "MA_TUOI_RUNG", "TEN_TUOI_RUNG", "{TRANG_THAI:1}", "GetAllTuoiCay4Select", true, false)]
        [InlineData("ViTriDat", "MA_VI_TRI", "TEN_VI_TRI", "{TRANG_THAI:1,VI_TRI:1}", "GetAllViTriDat4Select", true, true)]
        [InlineData("VungDat", "MA_VUNG", "TEN_VUNG", "{ID:0,TRANGTHAI:true}", "GetAllVungDat4Select", false, true)]
        public void CategoryJobWorks(string c, string code, string name, string extra, string select, bool dup, bool delete)
        {
            // Ids are kept as text so they compare directly with the text ids of page rows and
            // select entries.
            var ids = new string[2];
            for (int i = 0; i < 2; i++)
            {
                // extra is parsed again for every item because the object is changed below.
                // Json.NET accepts its unquoted names and single-quoted strings.
                var item = JObject.Parse(extra);
                // Codes and names end in c + U + i; for example, NhanHieu with U "143015123" gives
                // code "NhanHieu1430151230". TrangThaiHoSo has no code and sets only the name.
                if (code != null) item[code] = c + U + i;
                item[name] = "Ten " + c + U + i;
                ids[i] = _server.Post(c + "/Create" + c, item).ToString();
            }
            // Searches on the code, or on the name when there is no code, by the shared prefix c +
            // U, which both items carry.
            var search = new JObject { [code ?? name] = c + U };
            var page = _server.Post(c + "/GetAll" + c, new { page = 0, pageSize = 10, predicate = new { advanceSearchInfo = search } });
            Assert.Equal(2, (int)page["Count"]);
            // Rows may name their key Id or ID. Both sides are sorted, so the page order does not
            // matter.
            Assert.Equal(ids.OrderBy(x => x), page["Items"].Select(x => (string)(x["Id"] ?? x["ID"])).OrderBy(x => x));
            // Kept as a delegate so the same count can run again after the delete.
            Func<int> total = () => (int)_server.Post(c + "/GetTotal" + c, new { advanceSearchInfo = search });
            Assert.Equal(2, total());

            var first = (JObject)_server.Get($"{c}/Get{c}ById/{ids[0]}");
            Assert.Equal("Ten " + c + U + 0, (string)first[name]);
            first[name] = "Sua " + c + U + 0;
            Assert.Equal(204, _server.Call(HttpMethod.Put, $"{c}/Update{c}/{ids[0]}", first).Status);
            Assert.Equal("Sua " + c + U + 0, (string)_server.Get($"{c}/Get{c}ById/{ids[0]}")[name]);
            // The select entry must carry the first id and text that still contains c + U after
            // the rename to "Sua ...".
            Assert.Contains(_server.Get(c + "/" + select), x => (string)x["id"] == ids[0] && ((string)x["text"]).Contains(c + U));

            if (dup)
            {
                // The second item's code c + U + 1 must read as taken, while X + c + U, never
                // created, reads as free.
                Assert.True((bool)_server.Get($"{c}/CheckDublicate?ma={c}{U}1"));
                Assert.False((bool)_server.Get($"{c}/CheckDublicate?ma=X{c}{U}"));
            }
            if (delete)
            {
                // Any status below 300 passes. The same search must then count 1 instead of 2.
                Assert.True(_server.Call(HttpMethod.Delete, $"{c}/Delete{c}/{ids[1]}").Status < 300);
                Assert.Equal(1, total());
            }
        }

        [Fact]
        public void SearchesByCreationDateTakeTheWholeEndDay()
        {
            // Both NGAY_TAO_DEN and NGAYTAO_DEN carry today's date. A row created moments earlier
            // must still fall inside the range.
            var today = new { MA_PHUONG_PHAP = "D" + U, NGAY_TAO_DEN = DateTime.Today.ToString("yyyy-MM-dd"), NGAYTAO_DEN = DateTime.Today.ToString("yyyy-MM-dd") };
            _server.Post("PhuongPhapTDG/CreatePhuongPhapTDG", new { MA_PHUONG_PHAP = "D" + U, TEN_PHUONG_PHAP = "D", TRANG_THAI = 1 });
            // The code D + U narrows the search, so exactly one row is expected.
            Assert.Equal(1, (int)_server.Post("PhuongPhapTDG/GetAllPhuongPhapTDG", new { page = 0, pageSize = 10, predicate = new { advanceSearchInfo = today } })["Count"]);
            _server.Post("LoaiHangHoaDichVu/CreateLoaiHangHoaDichVu", new { MA_LOAI_HANG_HOA = "D" + U, TEN_LOAI_HANG_HOA = "D", TRANG_THAI = 1 });
            // The large page size keeps the new row from being pushed off the page by other rows
            // created today.
            Assert.Contains(_server.Post("LoaiHangHoaDichVu/GetAllLoaiHangHoaDichVu", new { page = 0, pageSize = 100000, predicate = new { advanceSearchInfo = today } })["Items"],
                i => (string)i["MA_LOAI_HANG_HOA"] == "D" + U);
        }

        [Fact]
        public void HeSoBacHangListsTheRankLabelsOfFormTGTC3()
        {
            var list = _server.Get("HeSoBacHang/GetAllHoSoBacHang4Select");
            // The list is fixed: ids and texts 1 and 2, in that order.
            Assert.Equal(new[] { "1:1", "2:2" }, list.Select(x => x["id"] + ":" + x["text"]));
        }

        /// <summary>Each importer of these categories adds the new codes of its sheet; taken codes, codes repeated
        /// in the file and unknown asset types are refused; the templates download.</summary>
        [Fact]
        public void ImportsAddNewCodesAndRefuseTakenOnes()
        {
            // This create's answer is used in the NTS sheet as lts + "-x", next to "0-x".
            var lts = _server.Post("LoaiTaiSan/CreateLoaiTaiSan", new { MA_LOAI_TAI_SAN = "LTS" + U, TEN_LOAI_TAI_SAN = "Loai " + U, TRANG_THAI = 1 });
            // A code IMD{U}t exists beforehand, so the sheet row "t", which becomes IMD{U}t after
            // prefixing, is refused as taken.
            _server.Post("MucDichSuDung/CreateMucDichSuDung", new { MA_MUCDICH = "IMD" + U + "t", TEN_MUCDICH = "co san", TRANGTHAI = 1 });
            // The MDSD rows are a, b, t, a, c. t is taken and the second a repeats within the
            // file, so 3 of 5 are added. Four rows then carry the prefix, counting the t that
            // already existed.
            Import("MDSD", "MucDichSuDung", "MA_MUCDICH", "IMD" + U, "3/5", 4, "E1", "MDSD", "B4", "a", "C4", "A", "B5", "b", "C5", "B", "B6", "t", "C6", "taken", "B7", "a", "C7", "again", "B8", "c", "C8", "C");
            Import("phuongphaptdg", "PhuongPhapTDG", "MA_PHUONG_PHAP", "IPP" + U, "2/2", 2, "E1", "phuongphaptdg", "B4", "a", "C4", "A", "B5", "b", "C5", "B");
            Import("NH", "NhanHieu", "MA_NHAN_HIEU", "INH" + U, "2/2", 2, "E1", "NH", "B4", "a", "C4", "A", "D4", "Xe máy", "B5", "b", "C5", "B", "D5", "Ô tô");
            Import("phanloaigia", "PhanLoaiGia", "MA_PHAN_LOAI_GIA", "IPLG" + U, "2/2", 2, "C1", "phanloaigia", "B4", "a", "C4", "A", "B5", "b", "C5", "B");
            // Only row a refers to the type created above, so 1 of 2 is added.
            Import("NTS", "NhomTaiSan", "MA_NHOM_TAI_SAN", "INTS" + U, "1/2", 1, "D1", "NTS", "B4", "a", "C4", "A", "D4", lts + "-x", "B5", "b", "C5", "B", "D5", "0-x");
            // PVKT has no marker cell. Codes sit in column A from row 2, and the part of the
            // answer after the marker is expected to be empty.
            Import("PVKT", "PhanVungKinhTe", "MA_PHAN_VUNG", "IPV" + U, "", 2, "A2", "a", "B2", "A", "A3", "b", "B3", "B");
            foreach (var template in new[] { "MDSD", "PVKT", "phuongphaptdg" })
            {
                var (status, body) = _server.Call(HttpMethod.Get, "File/GetFileTemplate?loaiDanhMuc=" + template);
                Assert.True(status == 200 && body.StartsWith("PK"), template + ": " + status);
            }
        }

        /// <summary>Uploads a sheet of the given kind (cell, value...; a code cell in column A/B gets the prefix), checks
        /// the importer's "added/read" answer and how many rows now carry the prefix.</summary>
        private void Import(string loai, string c, string code, string prefix, string answer, int rows, params string[] cells)
        {
            // Prefixes each value of a column-B cell, or a column-A cell for PVKT, changing cells
            // in place. For example, ("B4","a") with prefix "IMDx" becomes ("B4","IMDxa"); marker
            // and name cells stay as they are.
            for (int i = 0; i < cells.Length; i += 2)
                if (cells[i][0] == (loai == "PVKT" ? 'A' : 'B')) cells[i + 1] = prefix + cells[i + 1];
            // Pairs the array two by two into (cell, value) tuples for a sheet named S.
            var result = (string)_server.Post("File/ImportFile", new { FileName = loai + ".xlsx", Loai = loai, FileData = ServerFixture.Xlsx("S", Enumerable.Range(0, cells.Length / 2).Select(i => (cells[2 * i], cells[2 * i + 1])).ToArray()) });
            // Compares only the text after the first "|@|", such as "3/5" for three of five rows
            // added.
            Assert.Equal(answer, result.Substring(result.IndexOf("|@|") + 3));
            // Counts the stored rows whose code matches the prefix, including rows that existed
            // before the import.
            Assert.Equal(rows, (int)_server.Post(c + "/GetTotal" + c, new { advanceSearchInfo = new JObject { [code] = prefix } }));
        }
    }
}
