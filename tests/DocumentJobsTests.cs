/*
 * Drives the document, related-document, attachment, user-guide, system-notice and file
 * controllers through HTTP calls to the shared server and checks what each answers. Find reads the
 * first page of an advanced search, NewVanBan creates a document and finds its id by its number,
 * Bytes sends and reads raw bodies with the admin token, and Entry, Fill and Import open, edit and
 * upload xlsx workbooks. Each test takes fresh random suffixes from U so its records match no
 * other test's searches. The notice test writes price rows straight into the database with
 * ServerFixture.Sql before reading the charts.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using Xunit;

namespace CSDLGIA.Tests
{
    /// <summary>Documents, user guides, notices and the file controller driven through the started server.</summary>
    [Collection("server")]
    public class DocumentJobsTests
    {
        private readonly ServerFixture _s;

        public DocumentJobsTests(ServerFixture server)
        {
            _s = server;
        }

        /// <summary>
        /// Eight hex digits of a new GUID on every call, so two calls in one test give different
        /// values.
        /// </summary>
        private static string U() => Guid.NewGuid().ToString("N").Substring(0, 8);

        /// <summary>
        /// Only the first 10 items come back, which is enough because every search here uses a
        /// unique suffix.
        /// </summary>
        private JArray Find(string c, object search) =>
            (JArray)_s.Post($"{c}/GetAll{c}", new { page = 0, pageSize = 10, predicate = new { advanceSearchInfo = search } })["Items"];

        /// <summary>
        /// The create action answers 204 with no body, so the id is found afterwards by searching
        /// for the number; Single fails unless exactly one document has it. Fields in extra are
        /// merged over the defaults or added, e.g. HIEULUC_DENNGAY or HSVB_TTBS.
        /// </summary>
        private int NewVanBan(string so, object extra = null)
        {
            var dto = JObject.FromObject(new { SO_HSVB = so, TEN_HSVB = "Van ban " + so, NGAY_NHAN = "2024-01-02", COQUAN_BANHANH = "UBND", TRANGTHAI = 1 });
            if (extra != null) dto.Merge(JObject.FromObject(extra));
            Assert.Equal(204, _s.Call(HttpMethod.Post, "HoSoVanBan/CreateHoSoVanBan", dto).Status);
            return (int)Find("HoSoVanBan", new { SO_HSVB = so }).Single()["Id"];
        }

        /// <summary>
        /// Unlike _s.Call, which the tests use for JSON, this returns the status and the raw body
        /// bytes. A body is always sent, empty when none is given, and the admin bearer token is
        /// added by hand.
        /// </summary>
        private (int Status, byte[] Body) Bytes(HttpMethod method, string path, byte[] body = null)
        {
            var request = new HttpRequestMessage(method, _s.BaseUrl + "/api/" + path) { Content = new ByteArrayContent(body ?? new byte[0]) };
            request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", _s.AdminToken);
            var response = _s.Http.SendAsync(request).Result;
            return ((int)response.StatusCode, response.Content.ReadAsByteArrayAsync().Result);
        }

        /// <summary>
        /// An xlsx file is a zip archive; this reads one of its parts, e.g.
        /// xl/worksheets/sheet1.xml, as text.
        /// </summary>
        private static string Entry(byte[] xlsx, string name)
        {
            using (var zip = new ZipArchive(new MemoryStream(xlsx)))
            using (var r = new StreamReader(zip.GetEntry(name).Open())) return r.ReadToEnd();
        }

        /// <summary>Writes code and name into row 4 (columns B, C) of the first sheet of a template.</summary>
        private static byte[] Fill(byte[] xlsx, string code, string name)
        {
            // Drops any existing row 4, whether written as an empty <row .../> or with cells, so
            // row 4 does not appear twice; the new row with inline-string cells is then appended
            // at the end of sheetData.
            var x = Regex.Replace(Entry(xlsx, "xl/worksheets/sheet1.xml"), "<row r=\"4\"[^>]*?(/>|>.*?</row>)", "");
            x = x.Replace("</sheetData>", $"<row r=\"4\"><c r=\"B4\" t=\"inlineStr\"><is><t>{code}</t></is></c><c r=\"C4\" t=\"inlineStr\"><is><t>{name}</t></is></c></row></sheetData>");
            // The new archive writes into ms but leaves it open, so ms can still be read after the
            // archive is disposed, which writes the zip's closing directory; that is why ToArray
            // comes after the using.
            var ms = new MemoryStream();
            using (var src = new ZipArchive(new MemoryStream(xlsx)))
            using (var zip = new ZipArchive(ms, ZipArchiveMode.Create, true))
                foreach (var e in src.Entries)
                    using (var i = e.Open())
                    using (var o = zip.CreateEntry(e.FullName).Open())
                        if (e.FullName.EndsWith("sheet1.xml")) o.Write(Encoding.UTF8.GetBytes(x), 0, Encoding.UTF8.GetByteCount(x)); else i.CopyTo(o);
            return ms.ToArray();
        }

        /// <summary>Uploads through ImportFile: answers the stored path and the importer's message.</summary>
        private string[] Import(string loai, byte[] xlsx) => ((string)_s.Post("File/ImportFile",
            new { FileName = U() + ".xlsx", FileData = Convert.ToBase64String(xlsx), Loai = loai })).Split(new[] { "|@|" }, StringSplitOptions.None);

        [Fact]
        public void HoSoVanBanListsReplacedDocumentsAsNoLongerValid()
        {
            var u = U();
            // A is valid until 2099, and B names A in HSVB_TTBS with LOAI_QUYET_DINH 2; the
            // assertions need that to make A no longer valid despite its future end date, while B
            // stays valid.
            var a = NewVanBan("A" + u, new { HIEULUC_DENNGAY = "2099-01-01" });
            var b = NewVanBan("B" + u, new { HSVB_TTBS = a, LOAI_QUYET_DINH = 2 });
            Assert.False((bool)Find("HoSoVanBan", new { SO_HSVB = "A" + u }).Single()["CON_HIEU_LUC"]);
            Assert.True((bool)Find("HoSoVanBan", new { SO_HSVB = "B" + u }).Single()["CON_HIEU_LUC"]);
            // The replacing document is offered in the GetAllHoSoTT4Select list, whose items use a
            // lower-case id.
            Assert.Contains(_s.Get("HoSoVanBan/GetAllHoSoTT4Select"), x => (int)x["id"] == b);
            var item = (JObject)_s.Get($"HoSoVanBan/GetHoSoVanBanById/{a}");
            item["TEN_HSVB"] = "Doi " + u;
            // The full fetched record goes back with only the title changed.
            Assert.Equal(204, _s.Call(HttpMethod.Put, $"HoSoVanBan/UpdateHoSoVanBan/{a}", item).Status);
            Assert.Equal("Doi " + u, (string)_s.Get($"HoSoVanBan/GetHoSoVanBanById/{a}")["TEN_HSVB"]);
            Assert.Equal(204, _s.Call(HttpMethod.Delete, $"HoSoVanBan/DeleteHoSoVanBan/{b}").Status);
            // After the delete, the get answers a JSON null rather than an error status.
            Assert.Equal(JTokenType.Null, _s.Get($"HoSoVanBan/GetHoSoVanBanById/{b}").Type);
        }

        [Fact]
        public void HoSoVanBanLQLinksTwoDocumentsWithTheirTitles()
        {
            var u = U();
            int a = NewVanBan("A" + u), b = NewVanBan("B" + u);
            // Unlike HoSoVanBan, this create answers the new id.
            var id = (int)_s.Post("HoSoVanBanLQ/CreateHoSoVanBanLQ", new { ID = 0, HSVB_ID_GOC = a, HSVB_ID_LIENQUAN = b });
            var link = Find("HoSoVanBanLQ", new { HSVB_ID_GOC = a }).Single();
            Assert.Equal(id, (int)link["ID"]);
            // The search adds each linked document's title under RefTitleOf followed by the field
            // name.
            Assert.Equal("Van ban A" + u, (string)link["RefTitleOfHSVB_ID_GOC"]);
            Assert.Equal("Van ban B" + u, (string)link["RefTitleOfHSVB_ID_LIENQUAN"]);
            // The update swaps the two ends, so B becomes the original; after the delete, a search
            // by B finds nothing.
            Assert.Equal(204, _s.Call(HttpMethod.Put, $"HoSoVanBanLQ/UpdateHoSoVanBanLQ/{id}", new { ID = id, HSVB_ID_GOC = b, HSVB_ID_LIENQUAN = a }).Status);
            Assert.Equal(b, (int)_s.Get($"HoSoVanBanLQ/GetHoSoVanBanLQById/{id}")["HSVB_ID_GOC"]);
            Assert.Equal(204, _s.Call(HttpMethod.Delete, $"HoSoVanBanLQ/DeleteHoSoVanBanLQ/{id}").Status);
            Assert.Empty(Find("HoSoVanBanLQ", new { HSVB_ID_GOC = b }));
        }

        [Fact]
        public void HoSoVanBanQLNNKeepsFilesAndDerivesValidity()
        {
            var u = U();
            var file = "data:text/plain;base64," + Convert.ToBase64String(Encoding.ASCII.GetBytes("van ban " + u));
            // Neither create's status is checked; Q carries one file as a data URI and an end date
            // in the future, while R has no file and an end date already past.
            _s.Call(HttpMethod.Post, "HoSoVanBanQLNN/CreateHoSoVanBanQLNN", new { SO_HSVB = "Q" + u, TEN_HSVB = "Quy dinh", HIEULUC_DENNGAY = "2099-01-01", ListFileHSVB = new[] { new { FILE_NAME = "q.txt", FILE_DATA = file } } });
            _s.Call(HttpMethod.Post, "HoSoVanBanQLNN/CreateHoSoVanBanQLNN", new { SO_HSVB = "R" + u, TEN_HSVB = "Het han", HIEULUC_DENNGAY = "2001-01-01" });
            var q = Find("HoSoVanBanQLNN", new { SO_HSVB = "Q" + u }).Single();
            var r = Find("HoSoVanBanQLNN", new { SO_HSVB = "R" + u }).Single();
            Assert.True((bool)q["CON_HIEU_LUC"]);
            // No TRANGTHAI was sent, so the 0 here comes from R's past end date.
            Assert.Equal(0, (int)r["TRANGTHAI"]);
            Assert.True((bool)_s.Get($"HoSoVanBanQLNN/CheckDublicate?ma=Q{u}"));
            // The stored file comes back as the same data URI that was sent.
            Assert.Equal(file, (string)_s.Get($"HoSoVanBanQLNN/GetHoSoVanBanQLNNById/{q["Id"]}")["ListFileHSVB"].Single()["FILE_DATA"]);
            // GetByVanBanFileId is given the document's id and answers the decoded file bytes, so
            // Bytes is used rather than a JSON call.
            Assert.Equal("van ban " + u, Encoding.ASCII.GetString(Bytes(HttpMethod.Get, $"TaiLieuHDSD/GetByVanBanFileId?fileId={q["Id"]}").Body));
            // Adding a file to R answers R's own id.
            Assert.Equal((int)r["Id"], (int)_s.Post($"HoSoVanBanQLNN/CreateFileUpload/{r["Id"]}", new { FILE_NAME = "r.txt", FILE_DATA = file }));
            Assert.Equal(204, _s.Call(HttpMethod.Delete, $"HoSoVanBanQLNN/DeleteHoSoVanBanQLNN/{r["Id"]}").Status);
            // After the delete, R's number counts as unused again.
            Assert.False((bool)_s.Get($"HoSoVanBanQLNN/CheckDublicate?ma=R{u}"));
        }

        [Fact]
        public void HoSoFileDinhKemAttachesFilesToADocument()
        {
            var u = U();
            var doc = NewVanBan("F" + u);
            // Two attachments, a and b, for one document; each create answers the new ID.
            var ids = new[] { "a", "b" }.Select(n => (int)_s.Post("HoSoFileDinhKem/CreateHoSoFileDinhKem",
                new { ID = 0, HSVB_ID = doc, TEN_FILE_DINHKEM = n + u, FILE_PATH = $"2024_01_01/{n}.pdf", FILE_EXT = ".pdf" })).ToArray();
            var files = Find("HoSoFileDinhKem", new { HSVB_ID = doc });
            // Both sides are sorted, as the search order is not assumed.
            Assert.Equal(ids.OrderBy(i => i), files.Select(f => (int)f["ID"]).OrderBy(i => i));
            Assert.All(files, f => Assert.Equal("Van ban F" + u, (string)f["RefTitleOfHSVB_ID"]));
            var item = (JObject)_s.Get($"HoSoFileDinhKem/GetHoSoFileDinhKemById/{ids[0]}");
            item["TOMTAT"] = "Tom tat " + u;
            Assert.Equal(204, _s.Call(HttpMethod.Put, $"HoSoFileDinhKem/UpdateHoSoFileDinhKem/{ids[0]}", item).Status);
            Assert.Equal("Tom tat " + u, (string)_s.Get($"HoSoFileDinhKem/GetHoSoFileDinhKemById/{ids[0]}")["TOMTAT"]);
            // DeletesHoSoFileDinhKem takes a comma-separated list; the trailing comma after the
            // single id is accepted, and only that attachment is removed.
            Assert.Equal(204, _s.Call(HttpMethod.Delete, $"HoSoFileDinhKem/DeletesHoSoFileDinhKem?ids={ids[1]},").Status);
            Assert.Single(Find("HoSoFileDinhKem", new { HSVB_ID = doc }));
        }

        [Fact]
        public void TaiLieuHDSDStoresAGuideWithItsFile()
        {
            var u = U();
            var data = "data:text/plain;base64," + Convert.ToBase64String(Encoding.ASCII.GetBytes("huong dan " + u));
            // This create answers 204 with no body, so the id is found by searching for the name.
            Assert.Equal(204, _s.Call(HttpMethod.Post, "TaiLieuHDSD/CreateTaiLieuHDSD", new { TEN_TAILIEU = "HD" + u, TRANGTHAI = 1, FILE_NAME = "hd.txt", FILE_DATA = data }).Status);
            var id = (int)Find("TaiLieuHDSD", new { TEN_TAILIEU = "HD" + u }).Single()["Id"];
            Assert.True((bool)_s.Get($"TaiLieuHDSD/CheckDublicate?ma=HD{u}"));
            Assert.Contains(_s.Get("TaiLieuHDSD/GetAllTaiLieu"), x => (int)x["Id"] == id);
            // The stored data URI is served back as its decoded bytes, 'huong dan' plus the
            // suffix.
            Assert.Equal("huong dan " + u, Encoding.ASCII.GetString(Bytes(HttpMethod.Get, $"TaiLieuHDSD/GetByFileId?fileId={id}").Body));
            var item = (JObject)_s.Get($"TaiLieuHDSD/GetTaiLieuHDSDById/{id}");
            Assert.Equal(data, (string)item["FILE_DATA"]);
            item["TEN_TAILIEU"] = "Doi" + u;
            // Setting TRANGTHAI to 0 must drop the guide from the select list below, while its
            // file is still served.
            item["TRANGTHAI"] = 0;
            Assert.Equal(204, _s.Call(HttpMethod.Put, $"TaiLieuHDSD/UpdateTaiLieuHDSD/{id}", item).Status);
            Assert.DoesNotContain(_s.Get("TaiLieuHDSD/GetAllTaiLieuHDSD4Select"), x => (int)x["id"] == id);
            // The update sent FILE_DATA back unchanged, so the file is still there.
            Assert.Equal("huong dan " + u, Encoding.ASCII.GetString(Bytes(HttpMethod.Get, $"TaiLieuHDSD/GetByFileId?fileId={id}").Body));
            Assert.Equal(204, _s.Call(HttpMethod.Delete, $"TaiLieuHDSD/DeleteTaiLieuHDSD/{id}").Status);
            // Checked under the new name, which is unused again once the guide is deleted.
            Assert.False((bool)_s.Get($"TaiLieuHDSD/CheckDublicate?ma=Doi{u}"));
        }

        [Fact]
        public void ThongBaoHeThongListsTheNoticeOfAPublishedDecision()
        {
            var so = "TB" + U();
            // Creating a published land-price decision (KGD, status 1, no price tables) must also
            // post a system notice that mentions its number.
            Assert.Equal(204, _s.Call(HttpMethod.Post, "HHDVBinhOnGia/CreateHHDVBinhOnGia", new { LOAI_DICH_VU = "KGD", SO_QUYET_DINH = so, HIEU_LUC_TU = "2024-03-01", TRANG_THAI = 1, ListBangGia = new object[0] }).Status);
            var notice = Find("ThongBaoHeThong", new { NOI_DUNG = so }).Single();
            Assert.Equal(so, (string)notice["SO_QUYET_DINH"]);
            // The notice text comes from HIEU_LUC_TU: 2024-03-01 reads as day 1, month 3, year
            // 2024.
            Assert.StartsWith("Bảng Khung giá đất áp dụng từ ngày 1 tháng 3 năm 2024", (string)notice["NOI_DUNG"]);
            Assert.Contains(_s.Get("ThongBaoHeThong/GetAllThongBao"), x => (int)x["ID"] == (int)notice["ID"]);
            // No job here writes configured price cells (another system stores them): lay two published land cells of one province.
            var t = "T" + U();
            // Each run uses a new province code t and new GUID ids, so these rows match no other
            // data; the two cells hold 1000 and 2001 for land type 1 under a publicly published
            // decision (TRANG_THAI_CONG_KHAI 1).
            ServerFixture.Sql(@"INSERT INTO CH_COT (COT_ID, KIEU_GIA_TRI) VALUES (:b, 'number');
INSERT INTO CH_BANG_GIA (TEN_BANG_GIA, MA_TINH, TRANG_THAI) VALUES ('CSDLGIA', :a, 1);
INSERT INTO CH_BANG_GIA_HANG (BANG_GIA_HANG_ID, CH_BANG_GIA_ID) VALUES (:c, (SELECT CH_BANG_GIA_ID FROM CH_BANG_GIA WHERE MA_TINH = :a));
INSERT INTO D_BANGGIA_QUYETDINH (SO_QUYET_DINH, TRANG_THAI_CONG_KHAI) VALUES (:a, 1);
INSERT INTO D_DULIEU_BANGGIA_CAUHINH (ID, COT_ID, BANG_GIA_HANG_ID, LOAI_DAT_ID, GIA_TRI, BANGGIA_QUYETDINH_ID) SELECT :d, :b, :c, 1, '1000', BANGGIA_QUYETDINH_ID
  FROM D_BANGGIA_QUYETDINH WHERE SO_QUYET_DINH = :a UNION ALL SELECT :e, :b, :c, 1, '2001', BANGGIA_QUYETDINH_ID FROM D_BANGGIA_QUYETDINH WHERE SO_QUYET_DINH = :a;",
                t, Guid.NewGuid().ToString(), Guid.NewGuid().ToString(), Guid.NewGuid().ToString(), Guid.NewGuid().ToString());
            // The average (1500.5) rounds to even, then a province's districts are scaled by five quarters.
            Assert.Equal(1875m, (decimal)_s.Get("ThongBaoHeThong/GetDataForChart?maTinh=" + t).Single()["Data"]);
            // GetDataForChart1 lists provinces by label; for t it gives the rounded average
            // without the five-quarter scaling, so 1500.5 becomes 1500.
            Assert.Equal(1500m, (decimal)_s.Get("ThongBaoHeThong/GetDataForChart1").Single(x => (string)x["Label"] == t)["Data"]);
        }

        [Fact]
        public void FileUploadsDownloadsTemplatesAndImports()
        {
            // Content that is not a workbook, imported with Loai none, is stored with an empty
            // import message, and File/Get returns the exact bytes from the stored path.
            var content = Encoding.UTF8.GetBytes("tep " + U());
            var stored = Import("none", content);
            Assert.Equal("", stored[1]);
            Assert.Equal(content, Bytes(HttpMethod.Get, "File/Get?file=" + Uri.EscapeDataString(stored[0])).Body);

            var (status, template) = Bytes(HttpMethod.Get, "File/GetFileTemplate?loaiDanhMuc=DVT");
            Assert.Equal(200, status);
            // The DVT template must come back as a workbook whose first sheet has a cell C99.
            Assert.Contains("r=\"C99\"", Entry(template, "xl/worksheets/sheet1.xml"));
            var code = "T" + U();
            var result = Import("DVT", Fill(template, code, "Don vi " + code));
            // The importer answers '1/1' for the single row that Fill wrote, and the new unit then
            // appears in the unit list.
            Assert.Equal("1/1", result[1]);
            Assert.Contains(_s.Post("DonViTinh/GetAllDonViTinh", new { }).SelectToken("Items"), x => (string)x["MA_DONVI_TINH"] == code);
            // The path stored by the import also gives an error report, a workbook whose shared
            // strings include 'Thành công'.
            var report = Bytes(HttpMethod.Post, "File/DownloadErrorFile?filePath=" + Uri.EscapeDataString(result[0]));
            Assert.Contains("Thành công", Entry(report.Body, "xl/sharedStrings.xml"));
        }

        [Fact]
        public void FileRefusesOutsidePathsUnknownTemplatesAndWrongSheets()
        {
            // For a path with ../ in it, File/Get answers an empty body and DownloadErrorFile
            // answers 400.
            Assert.Empty(Bytes(HttpMethod.Get, "File/Get?file=../csdlgia.db").Body);
            Assert.Equal(400, Bytes(HttpMethod.Post, "File/DownloadErrorFile?filePath=../csdlgia.db").Status);
            var (status, body) = _s.Call(HttpMethod.Get, "File/GetFileTemplate?loaiDanhMuc=NOPE" + U());
            // An unknown template type gives 404 with the missing-file message.
            Assert.Equal(404, status);
            Assert.Contains("Could not find file", body);
            (status, body) = _s.Call(HttpMethod.Post, "File/ImportFile", new { FileName = "x.xlsx", FileData = Convert.ToBase64String(Bytes(HttpMethod.Get, "File/GetFileTemplate?loaiDanhMuc=NH").Body), Loai = "DVT" });
            // A template of another type (NH) uploaded as DVT is refused with 'Mẫu import không
            // đúng' in the answer.
            Assert.Contains("Mẫu import không đúng", body);
        }

        [Fact]
        public void DocumentRulesBadInputAnswersTheCodesErrors()
        {
            // ID 'abc' is not a number, and the server answers 500 with its validation message.
            var (status, body) = _s.Call(HttpMethod.Post, "HoSoVanBanLQ/CreateHoSoVanBanLQ", new { ID = "abc", HSVB_ID_GOC = 1 });
            Assert.Equal(500, status);
            Assert.Contains("Lỗi validating dữ liệu", body);
            (status, body) = _s.Call(HttpMethod.Get, "TaiLieuHDSD/GetByVanBanFileId?fileId=987654");
            // An id with no document gives the message that the document has no attachment yet.
            Assert.Contains("Văn bản này chưa có tệp đính kèm.", body);
            var u = U();
            var a = NewVanBan("D" + u);
            // The list a,x fails on x with a 500, yet the next assertion finds document a gone, so
            // ids before the bad one are deleted first.
            Assert.Equal(500, _s.Call(HttpMethod.Delete, $"HoSoVanBan/DeletesHoSoVanBan?ids={a},x").Status);
            Assert.Empty(Find("HoSoVanBan", new { SO_HSVB = "D" + u }));
        }
    }
}
