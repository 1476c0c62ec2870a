/*
 * Runs end-to-end checks against the shared started server for file storage, Excel template
 * downloads and spreadsheet imports. Each test builds a workbook with ServerFixture.Xlsx or
 * downloads one from the server, then reads single cells or parts back out of the .xlsx zip with
 * Entry and Cell. Imports go through the fixture's authenticated Post, and the results are checked
 * through the server's own list, lookup and duplicate-check actions. Codes and names carry a
 * per-instance random suffix, so rows left by earlier tests or runs do not collide with new ones.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using Xunit;

namespace CSDLGIA.Tests
{
    /// <summary>Media downloads, templates and imports run from the started server.</summary>
    [Collection("server")]
    public class ImportJobsTests
    {
        /// <summary>
        /// Shared started server; xUnit injects the same instance into every class of the "server"
        /// collection.
        /// </summary>
        private readonly ServerFixture _s;
        /// <summary>
        /// Eight hex characters of a new GUID, made once per test instance because xUnit builds a
        /// new instance for each test. It is appended to every code and name the test creates.
        /// </summary>
        private readonly string _u = Guid.NewGuid().ToString("N").Substring(0, 8);
        /// <summary>
        /// Paging body asking for page 0 with a page size large enough to return every row in one
        /// answer.
        /// </summary>
        private static object Page => new { Page = 0, PageSize = 100000, Predicate = new { AdvanceSearchInfo = new { } } };

        public ImportJobsTests(ServerFixture server)
        {
            _s = server;
        }

        /// <summary>
        /// GETs api/{path} with the administrator's bearer token and answers the raw body bytes.
        /// Any non-success status fails the test, with the path and numeric status in the message.
        /// </summary>
        private byte[] Download(string path)
        {
            var request = new HttpRequestMessage(HttpMethod.Get, _s.BaseUrl + "/api/" + path);
            request.Headers.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", _s.AdminToken);
            var response = _s.Http.SendAsync(request).Result;
            Assert.True(response.IsSuccessStatusCode, path + " answered " + (int)response.StatusCode);
            return response.Content.ReadAsByteArrayAsync().Result;
        }

        /// <summary>
        /// Reads one part of a zip-packaged workbook as text. A missing part reads as an empty
        /// string, because the empty MemoryStream stands in for it.
        /// </summary>
        private static string Entry(byte[] xlsx, string name)
        {
            using (var zip = new ZipArchive(new MemoryStream(xlsx)))
            using (var r = new StreamReader(zip.GetEntry(name)?.Open() ?? new MemoryStream())) return r.ReadToEnd();
        }

        /// <summary>The text of one cell of sheet n of a workbook, shared or inline.</summary>
        private static string Cell(byte[] xlsx, int sheet, string cell)
        {
            // Finds the first <c> element whose r attribute is exactly the cell, either
            // self-closing or with content. Group 1 holds its other attributes and group 3 its
            // inner XML; a self-closing or missing cell leaves group 3 empty.
            var c = Regex.Match(Entry(xlsx, $"xl/worksheets/sheet{sheet}.xml"), $"<c r=\"{cell}\"([^>]*?)(/>|>(.*?)</c>)", RegexOptions.Singleline);
            // Stripping tags leaves the cell's text: for an inline string <is><t>x</t></is> this
            // gives "x", and for a shared string it gives the index.
            var v = Regex.Replace(c.Groups[3].Value, "<[^>]+>", "");
            // Only t="s" marks a shared string; every other cell answers its stripped text as it
            // stands.
            if (!c.Groups[1].Value.Contains("t=\"s\"")) return v;
            // The value is a zero-based index into the <si> items of sharedStrings.xml, so "2"
            // picks the third item, whose tags are stripped in the same way.
            return Regex.Replace(Regex.Matches(Entry(xlsx, "xl/sharedStrings.xml"), "<si>(.*?)</si>", RegexOptions.Singleline)[int.Parse(v)].Groups[1].Value, "<[^>]+>", "");
        }

        /// <summary>Imports a one-sheet workbook through ImportFile and answers the importer's message.</summary>
        private string Import(string loai, params (string, string)[] cells) =>
            ((string)_s.Post("File/ImportFile", new { FileName = "t.xlsx", Loai = loai, FileData = ServerFixture.Xlsx("S", cells) })).Split(new[] { "|@|" }, StringSplitOptions.None)[1];

        /// <summary>
        /// ImportFile with Loai "-" stores the upload as a plain file, and the part of the answer
        /// before the first '|' is its stored path.
        /// </summary>
        [Fact]
        public void MediaServerStandInHandsBackAnUploadedFile()
        {
            var bytes = Encoding.UTF8.GetBytes("media " + _u);
            var path = ((string)_s.Post("File/ImportFile", new { FileName = _u + ".txt", Loai = "-", FileData = Convert.ToBase64String(bytes) })).Split('|')[0];
            // The same bytes must come back by path, unchanged.
            Assert.Equal(bytes, Download("File/GetFileByPath?filePath=" + Uri.EscapeDataString(path)));
            // GetDownloadFile is sent the same path with each "/" replaced by "&".
            Assert.Equal(bytes, Download("File/GetDownloadFile?filePath=" + Uri.EscapeDataString(path.Replace("/", "&"))));
        }

        /// <summary>
        /// Templates for these three kinds carry their own code in E1 of sheet 1, and the LD and
        /// NHOMDAT templates are checked by their first header cell. A NHOMDAT row imported from
        /// row 2 must then show up in the NhomDat select list.
        /// </summary>
        [Fact]
        public void NewCategoryTemplatesDownloadAndLandGroupsGoToTheirTable()
        {
            foreach (var loai in new[] { "DMLCT", "NKCB", "DMLV" })
                Assert.Equal(loai, Cell(Download("File/GetFileTemplate?loaiDanhMuc=" + loai), 1, "E1"));
            Assert.Equal("Mã loại đất", Cell(Download("File/GetFileTemplate?loaiDanhMuc=LD"), 1, "B1"));
            Assert.Equal("Mã nhóm đất", Cell(Download("File/GetFileTemplate?loaiDanhMuc=NHOMDAT"), 1, "A1"));
            Import("NHOMDAT", ("A2", "N" + _u), ("B2", "Nhóm " + _u));
            Assert.Contains(_s.Get("NhomDat/GetAllNhomDat4Select"), x => (string)x["text"] == "N" + _u);
        }

        [Fact]
        public void IssuingAgencyNamedTwiceInOneFileIsStoredOnce()
        {
            // B4 and B5 hold the same name in different letter case under the C1 marker, and the
            // importer's message must read "1/2".
            Assert.Equal("1/2", Import("CQBHHS", ("C1", "CQBHHS"), ("B4", "Cơ quan " + _u), ("B5", "CƠ QUAN " + _u)));
        }

        /// <summary>
        /// Two imports of one row each: the second uses a new code but takes the first row's code
        /// as its name. Both must answer "1/1", and the second code must be reported as present by
        /// CheckDublicate.
        /// </summary>
        [Fact]
        public void ValuationAssetTypeNamedAfterATakenCodeIsStored()
        {
            (string, string)[] Sheet(string code, string name) => new[] { ("A2", "Loại tài sản thẩm định giá"), ("B3", "Mã loại tài sản"), ("C3", "Tên loại tài sản"), ("B4", code), ("C4", name) };
            Assert.Equal("1/1", Import("DMLTSTDG", Sheet("A" + _u, "Tên " + _u)));
            Assert.Equal("1/1", Import("DMLTSTDG", Sheet("B" + _u, "A" + _u)));
            Assert.True((bool)_s.Get("LoaiTaiSanTDG/CheckDublicate?ma=B" + _u));
        }

        [Fact]
        public void ForestTypeTakesClassificationAndParentAsTheTemplateListsThem()
        {
            // Creates a classification and a parent forest type and keeps the ids the create
            // actions answer; both are used in the "id-name" form the template lists.
            var pl = (int)_s.Post("PhanLoaiRung/CreatePhanLoaiRung", new { MA_PHANLOAI_RUNG = "P" + _u, TEN_PHANLOAI_RUNG = "PL" + _u, TRANG_THAI = 1 });
            var cha = (int)_s.Post("LoaiRung/CreateLoaiRung", new { MA_LOAI_RUNG = "C" + _u, TEN_LOAI_RUNG = "Cha" + _u, TRANG_THAI = 1 });
            // Once the classification and parent exist, the LR template's shared strings must list
            // them as "id-name", and the import then takes those same strings in C4 and D4.
            var lists = Entry(Download("File/GetFileTemplate?loaiDanhMuc=LR"), "xl/sharedStrings.xml");
            Assert.Contains($"{pl}-PL{_u}", lists);
            Assert.Contains($"{cha}-Cha{_u}", lists);
            Assert.Equal("1/1", Import("LR", ("F1", "LR"), ("C4", $"{pl}-PL{_u}"), ("D4", $"{cha}-Cha{_u}"), ("E4", "L" + _u), ("F4", "Rừng " + _u)));
            Assert.True((bool)_s.Get("LoaiRung/CheckDublicate?ma=L" + _u));
        }

        [Fact]
        public void BusinessTemplatesHeadRow4AndGoodsImportTheirNameFromColumnB()
        {
            // Each business template must have its header text in B4 of sheet 1.
            foreach (var (loai, head) in new[] { ("DNTDG", "Mã số thuế"), ("DNDKKK", "Mã số thuế"), ("HHDVNNDG", "Mã hàng hóa"), ("HHDV", "Tên hàng hóa") })
                Assert.Equal(head, Cell(Download("File/GetFileTemplate?loaiDanhMuc=" + loai), 1, "B4"));
            // Category 0013 is created only when it is missing, so reruns against the same
            // database do not stop on a duplicate code.
            if (!(bool)_s.Get("LoaiHangHoaDichVu/CheckDublicate?ma=0013"))
                _s.Post("LoaiHangHoaDichVu/CreateLoaiHangHoaDichVu", new { MA_LOAI_HANG_HOA = "0013", TEN_LOAI_HANG_HOA = "Khí, dầu mỏ", TRANG_THAI = 1 });
            // Two goods rows (5 and 6) under the D1 marker, each with its name in B, category text
            // "0013-x" in C and unit in D. The expected message is compared as a whole string.
            Assert.Equal("0#2/2bản ghi.", Import("HHDV", ("D1", "HHDV"), ("B5", "G" + _u), ("C5", "0013-x"), ("D5", "kg"), ("B6", "H" + _u), ("C6", "0013-x"), ("D6", "kg")));
            var names = _s.Post("HangHoaDichVu/GetAllHangHoaDichVu", Page)["Items"].Select(i => (string)i["TEN_HANG_HOA"]).ToList();
            Assert.Contains("G" + _u, names);
            Assert.Contains("H" + _u, names);
            // Goods of other categories take no place on the page and no part in its count.
            _s.Post("HangHoaDichVu/CreateHangHoaDichVu", new { MA_HANG_HOA = "F" + _u, TEN_HANG_HOA = "F" + _u, MA_LOAI_HANG_HOA = "0010", TRANG_THAI = 1 });
            // The name filter on the suffix matches all three goods, yet Count must be 2. With
            // pageSize 1 and Id descending, the single item on the page must belong to 0013.
            var first = _s.Post("HangHoaDichVu/GetAllHangHoaDichVu", new { page = 0, pageSize = 1, sortExpression = "Id desc", predicate = new { advanceSearchInfo = new { TEN_HANG_HOA = _u } } });
            Assert.Equal(2, (int)first["Count"]);
            Assert.Equal("0013", (string)first["Items"].Single()["MA_LOAI_HANG_HOA"]);
        }

        [Fact]
        public void SocialHousingTemplatesListTheirTypesOnListData()
        {
            // Both social-housing controllers must name a ListData range in their template, and D4
            // of sheet 2 must start with "3-".
            foreach (var c in new[] { "KhungGiaThueMuaNhaOXHCV", "ThueMuaNhaOXHCV" })
            {
                var t = Download(c + "/GetFileTemplate");
                Assert.Contains("name=\"ListData\"", Entry(t, "xl/workbook.xml"));
                Assert.StartsWith("3-", Cell(t, 2, "D4"));
                if (c != "ThueMuaNhaOXHCV")
                {
                    // The frame-price file is marked by Q50 and carries one row 4; C4 "7" must
                    // come back as GIA_BAN_TU 7 of the first parsed row.
                    var khung = _s.Post(c + "/GetDataFromFileImport", new { TEN_FILE_IMPORT = "t.xlsx", DATA_FILE_IMPORT = ServerFixture.Xlsx("S", ("Q50", "KGTMNOXH"), ("B4", _u), ("C4", "7")) });
                    Assert.Equal(7m, (decimal)khung["ListDataPriceConfiguration"][0]["GIA_BAN_TU"]);
                    continue;
                }
                // The rent file takes A4 from D3 of the template's sheet 2, so it names a type
                // exactly as the template lists it; D4 "5" must come back as GIA_THUE.
                var row = _s.Post(c + "/GetDataFromFileImport", new { TEN_FILE_IMPORT = "t.xlsx", DATA_FILE_IMPORT = ServerFixture.Xlsx("S", ("Q50", "TMNOXH"), ("A4", Cell(t, 2, "D3")), ("B4", _u), ("D4", "5")) });
                Assert.Equal(5m, (decimal)row["ListDataPriceConfiguration"][0]["GIA_THUE"]);
            }
        }

        [Fact]
        public void GovernmentLandPriceTemplateRowsMeetTheImporter()
        {
            // Imports a new region through PVKT so that the government land-price template has a
            // row for it.
            Import("PVKT", ("A2", "V" + _u), ("B2", "Vùng " + _u));
            var t = Download("KhungGiaDatCP/DownloadFileExcelTemplate");
            // Scans column A of sheet 1 over rows 1 to 300 for the region's name; First fails the
            // test if it is absent. A match on row 12, for example, gives B12 "7" and C12 "9" in
            // the upload.
            var row = Enumerable.Range(1, 300).First(r => Cell(t, 1, "A" + r) == "Vùng " + _u);
            var khung = _s.Post("KhungGiaDatCP/ImportFileExcelKhungGiaDatCP", new { TEN_FILE_IMPORT = "k.xlsx", DATA_FILE_IMPORT = ServerFixture.Xlsx("S", ("AQ1", "KGDCPBH"), ("B" + row, "7"), ("C" + row, "9")) });
            // Flattens the regions of every price group and treats a group without listPhanVungKT
            // as empty. Of the two values on the region's row, C must come back as GIA_TOI_DA.
            var vung = khung["listKhungGiaDat"].SelectMany(g => g["listPhanVungKT"]?.Children() ?? Enumerable.Empty<JToken>()).First(p => (string)p["TEN_PHAN_VUNG"] == "Vùng " + _u);
            Assert.Equal(9m, (decimal)vung["GIA_TOI_DA"]);
        }

        [Fact]
        public void MarketReportImportReadsTheSeededGroupAndGoods()
        {
            // Takes the list for month 3 of 2025 and uses the first group that has goods, and that
            // group's first goods item.
            var list = _s.Get("TinhHinhGCTT/GetAllHangHoa?ThangBaoCao=3&NamBaoCao=2025");
            var nhom = list.First(l => l["listHangHoa"].Any());
            var hang = nhom["listHangHoa"][0];
            // The list is sent back with the file. B6 holds the group code, B7 the goods code and
            // H7 the price, and the goods item with the same BC_HANG_HOA_ID must come back with
            // GIA_KY_SAU 16000.
            var read = _s.Post("TinhHinhGCTT/GetDataFromFileImport", new { TEN_FILE_IMPORT = "g.xlsx", listLoaiHangHoa = list,
                DATA_FILE_IMPORT = ServerFixture.Xlsx("S", ("B6", (string)nhom["BC_MA_LOAI_HANG_HOA"]), ("B7", (string)hang["BC_MA_HANG_HOA"]), ("H7", "16000")) });
            Assert.Equal(16000m, (decimal)read.SelectMany(l => l["listHangHoa"]).First(h => (int)h["BC_HANG_HOA_ID"] == (int)hang["BC_HANG_HOA_ID"])["GIA_KY_SAU"]);
        }

        [Fact]
        public void WasteImportNumbersItsRowsAfterTheWasteTable()
        {
            // Creates a waste price table with three rows through Call, which does not check the
            // status; the import that follows only needs existing rows to number after.
            _s.Call(HttpMethod.Post, "XuLyChatThai/Create", new { LOAI_DICH_VU = "XLVCR", SO_QUYET_DINH = "QD-" + _u, DON_VI_ID = 1, TRANG_THAI = 1,
                ListBangGia = new[] { new { NOI_DUNG_THU = "a" }, new { NOI_DUNG_THU = "b" }, new { NOI_DUNG_THU = "c" } } });
            // Highest existing row id across the whole table, read through the all-rows Page body.
            var max = _s.Post("XuLyChatThai/GetPageTraCuuBangGia", Page)["Items"].Max(i => (int)i["Id"]);
            var rows = _s.Post("XuLyChatThai/GetDataFromFileImport", new { TEN_FILE_IMPORT = "x.xlsx", DATA_FILE_IMPORT = ServerFixture.Xlsx("S", ("D1", "XuLyChatThai"), ("C4", "a" + _u), ("C5", "b" + _u)) })["ListDataPriceConfiguration"];
            // The two imported rows (C4 and C5) are numbered right after it: with a highest id of
            // 40 they must be 41 and 42.
            Assert.Equal(new[] { max + 1, max + 2 }, rows.Select(r => (int)r["DULIEU_BANGGIA_ID"]));
        }
    }
}
