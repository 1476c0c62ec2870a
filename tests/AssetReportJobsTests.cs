/*
 * Exercises the price-decision controllers, the market price report, the national price exchange
 * and the memcached-backed audit setting through the running server. Most facts follow one path: a
 * decision is posted with a row tagged by this instance's random tag, its id is found again
 * through a lookup page, and it is then read, updated, imported into or deleted. Binary answers
 * are fetched with the admin bearer token, and a template downloaded from one controller is fed to
 * another controller's import, which must refuse it with WrongTemplate.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using Newtonsoft.Json.Linq;
using Xunit;

namespace CSDLGIA.Tests
{
    /// <summary>Assets, declarations, market price reports, the national exchange and the cache, through the started server.</summary>
    [Collection("server")]
    public class AssetReportJobsTests
    {
        /// <summary>
        /// The exact message that an import answers in errormess when the file is not its own
        /// controller's template.
        /// </summary>
        private const string WrongTemplate = "Mẫu import dữ liệu không đúng. Vui lòng chọn đúng file mẫu.";
        private readonly ServerFixture _server;
        /// <summary>
        /// xUnit builds a new instance for each fact, so every fact gets its own 8-character tag to
        /// find its rows by.
        /// </summary>
        private readonly string _tag = Guid.NewGuid().ToString("N").Substring(0, 8);

        public AssetReportJobsTests(ServerFixture server)
        {
            _server = server;
        }

        /// <summary>
        /// Posts and requires 204; on failure the assertion message carries the path, the status
        /// and the response body.
        /// </summary>
        private void Send(string path, object json)
        {
            var (status, body) = _server.Call(HttpMethod.Post, path, json);
            Assert.True(status == 204, path + " answered " + status + ": " + body);
        }

        /// <summary>
        /// One page of up to 100000 rows with an empty advanced search, large enough that the
        /// tagged row is on it.
        /// </summary>
        private static object Page => new { Page = 0, PageSize = 100000, Predicate = new { AdvanceSearchInfo = new { } } };

        /// <summary>Creates a decision with one row carrying the tag in field, then answers the decision id found through the lookup page.</summary>
        private int Create(string controller, string create, string page, string type, string field, object extra = null)
        {
            // The tagged field holds the tag plus the field name, for example
            // "3f2a9c1bTEN_TAI_SAN", and GIA is fixed at 7.
            var row = new JObject { [field] = _tag + field, ["GIA"] = 7 };
            // Properties in extra are added or replace those already in the row, such as GIA_MOI
            // or LOAI_DICH_VU.
            if (extra != null) row.Merge(JObject.FromObject(extra));
            Send(controller + "/" + create, new { LOAI_DICH_VU = type, SO_QUYET_DINH = "QD-" + _tag, DON_VI_ID = 1, TRANG_THAI = 1, LOAI_TAI_SAN_ID = 2, ListBangGia = new[] { row } });
            // Single fails the test unless exactly one row on the page carries this tag.
            return (int)_server.Post(controller + "/" + page, Page)["Items"].Single(i => (string)i[field] == _tag + field)["BANGGIA_QUYETDINH_ID"];
        }

        private byte[] Download(string path)
        {
            // Sent by hand rather than through the fixture's JSON helpers, so the raw bytes of the
            // file can be returned.
            var request = new HttpRequestMessage(HttpMethod.Get, _server.BaseUrl + "/api/" + path);
            request.Headers.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", _server.AdminToken);
            var response = _server.Http.SendAsync(request).Result;
            Assert.Equal(200, (int)response.StatusCode);
            return response.Content.ReadAsByteArrayAsync().Result;
        }

        /// <summary>
        /// The downloaded template is sent back base64-encoded as if a user had uploaded it.
        /// </summary>
        private JToken Import(string controller, string template) =>
            _server.Post(controller + "/GetDataFromFileImport", new { TEN_FILE_IMPORT = "t.xlsx", DATA_FILE_IMPORT = Convert.ToBase64String(Download(template)) });

        [Fact]
        public void HHDVBinhOnGiaMergesRowsOfOneItemIntoTheirAverage()
        {
            var id = Create("HHDVBinhOnGia", "CreateHHDVBinhOnGia", "GetPageTraCuuBangGia", "HHDVBOG", "QUYCACH_CHATLUONG", new { LOAI_DICH_VU = "HHDVBOG", LOAI_HANGHOA_ID = "X", GIA_MOI = 100 });
            Assert.Equal("QD-" + _tag, (string)_server.Get("HHDVBinhOnGia/GetHHDVBinhOnGiabyId/" + id)["SO_QUYET_DINH"]);
            // The update sends two rows in place of the single row created above.
            var (status, body) = _server.Call(HttpMethod.Put, "HHDVBinhOnGia/UpdateHHDVBinhOnGia/" + id, new { BANGGIA_QUYETDINH_ID = id, LOAI_DICH_VU = "HHDVBOG", NGAY_TAO = DateTime.Now,
                ListBangGia = new[] { new { QUYCACH_CHATLUONG = "a", GIA_MOI = 100 }, new { QUYCACH_CHATLUONG = "b", GIA_MOI = 200 } } });
            Assert.True(status == 204, body);
            // Exactly two rows afterwards, so the update replaces the stored rows rather than
            // adding to them.
            Assert.Equal(2, _server.Get("HHDVBinhOnGia/GetHHDVBinhOnGiabyId/" + id)["ListBangGia"].Count());
            var merged = _server.Post("HHDVBinhOnGia/TongHopByListId", new[] { id });
            // The merged result is not a stored decision: its id is 0.
            Assert.Equal(0, (int)merged["BANGGIA_QUYETDINH_ID"]);
            var row = merged["ListBangGia"].Single();
            // The two rows priced 100 and 200 become one row at their average, (100 + 200) / 2 =
            // 150.
            Assert.Equal(150m, (decimal)row["GIA_MOI"]);
            // The merged row carries an empty QUYCACH_CHATLUONG.
            Assert.Equal("", (string)row["QUYCACH_CHATLUONG"]);
            // E1 holds a marker value; row 4 is a valid item and row 5 has an id that is not a
            // number before the dash.
            var read = _server.Post("HHDVBinhOnGia/GetDataFromFileImport", new { TEN_FILE_IMPORT = "t.xlsx", DATA_FILE_IMPORT = ServerFixture.Xlsx("S",
                ("E1", "HHDVDKG"), ("B4", "5-Gạo"), ("C4", _tag), ("D4", "2-kg"), ("E4", "200"), ("F4", "230"), ("G4", "x"), ("B5", "x-Sai"), ("C5", "b")) });
            // Two rows counted in all, one of them read without error.
            Assert.Equal(new[] { 2, 1 }, new[] { (int)read["tongSoBanGhi"], (int)read["soBanGhi"] });
            var first = read["ListDataPriceConfiguration"][0];
            // "5-Gạo" gives item id 5; old price 200 and new 230 give a change of 30 and a rate of
            // 30 / 200 × 100 = 15.
            Assert.Equal((5, _tag, 30m, 15m), ((int)first["HANG_HOA_ID"], (string)first["QUYCACH_CHATLUONG"], (decimal)first["GIA_TANG_GIAM"], (decimal)first["TY_LE_TANG_GIAM"]));
            // Row 5 with "x-Sai" is kept but flagged as an error.
            Assert.True((bool)read["ListDataPriceConfiguration"][1]["isError"]);
            Assert.Equal(WrongTemplate, (string)Import("HHDVBinhOnGia", "XuLyChatThai/GetFileTemplate")["errormess"]);
        }

        [Fact]
        public void KeKhaiGiaHHDVIsSavedReadAndDeleted()
        {
            var id = Create("KeKhaiGiaHHDV", "CreateKeKhaiGiaHHDV", "GetPageTraCuuBangGia", "KKGHHDV", "QUYCACH_CHATLUONG", new { LOAI_HANGHOA_ID = "X", GIA_MOI = 120 });
            var row = _server.Get("KeKhaiGiaHHDV/GetKeKhaiGiaHHDVbyId/" + id)["ListBangGia"].Single();
            Assert.Equal("KKGHHDV", (string)row["LOAI_DICH_VU"]);
            Assert.Equal(120m, (decimal)row["GIA_MOI"]);
            // Its own template imports without error; the next line shows a foreign one refused.
            Assert.False((bool)Import("KeKhaiGiaHHDV", "KeKhaiGiaHHDV/GetFileTemplate")["iserror"]);
            Assert.Equal(WrongTemplate, (string)Import("KeKhaiGiaHHDV", "HHDVBinhOnGia/GetFileTemplate")["errormess"]);
            _server.Call(HttpMethod.Delete, "KeKhaiGiaHHDV/DeleteByQuyetDinhId/" + id);
            // After deleting by decision id, no row of that decision is left on the lookup page.
            Assert.Empty(_server.Post("KeKhaiGiaHHDV/GetPageTraCuuBangGia", Page)["Items"].Where(i => (int)i["BANGGIA_QUYETDINH_ID"] == id));
        }

        [Fact]
        public void SPDVTLKeepsBothTables()
        {
            Send("SPDVTL/Create", new { LOAI_DICH_VU = "SPDVTL", SO_QUYET_DINH = "QD-" + _tag, DON_VI_ID = 1, TRANG_THAI = 1,
                ListBangGia = new[] { new { BIENPHAP_CONGTRINH = _tag, GIA = 11 } }, ListBangGia1 = new[] { new { DT_DUNG_NUOC = _tag, GIA = 21 } } });
            // SPDVTL rows are found through GetPageTraCuuBangGiaLua by the tag in
            // BIENPHAP_CONGTRINH.
            var id = (int)_server.Post("SPDVTL/GetPageTraCuuBangGiaLua", Page)["Items"].Single(i => (string)i["BIENPHAP_CONGTRINH"] == _tag)["BANGGIA_QUYETDINH_ID"];
            var form = _server.Get("SPDVTL/GetSPDVTLbyId/" + id);
            Assert.Equal(11m, (decimal)form["ListBangGia"].Single()["GIA"]);
            Assert.Equal(21m, (decimal)form["ListBangGia1"].Single()["GIA"]);
        }

        [Fact]
        public void XuLyChatThaiIsSavedAndItsTemplateReadsBack()
        {
            var id = Create("XuLyChatThai", "Create", "GetPageTraCuuBangGia", "XLVCR", "NOI_DUNG_THU", new { GIA_DB_TINH = 30 });
            Assert.Equal(30m, (decimal)_server.Get("XuLyChatThai/GetXuLyChatThaiById/" + id)["ListBangGia"].Single()["GIA_DB_TINH"]);
            Assert.False((bool)Import("XuLyChatThai", "XuLyChatThai/GetFileTemplate")["iserror"]);
            // A file sent with an update is stored; an update that flags the file changed and sends none removes it.
            foreach (var file in new[] { new { FILE_CHANGED = false, DATA_FILE = "abc" + _tag }, new { FILE_CHANGED = true, DATA_FILE = (string)null } })
            {
                // The first pass stores DATA_FILE without flagging a change; the second flags
                // FILE_CHANGED with no data.
                var (status, body) = _server.Call(HttpMethod.Put, "XuLyChatThai/Update/" + id, new { BANGGIA_QUYETDINH_ID = id, LOAI_DICH_VU = "XLVCR", SO_QUYET_DINH = "QD-" + _tag, NGAY_TAO = DateTime.Now,
                    DON_VI_ID = 1, TRANG_THAI = 1, TEN_FILE = "a.txt", file.FILE_CHANGED, file.DATA_FILE, ListBangGia = new[] { new { NOI_DUNG_THU = _tag, GIA_DB_TINH = 30 } } });
                Assert.True(status == 204, body);
                // The stored file reads back as sent: the text on the first pass, null after the
                // second.
                Assert.Equal(file.DATA_FILE, (string)_server.Get("XuLyChatThai/GetXuLyChatThaiById/" + id)["DATA_FILE"]);
            }
        }

        [Fact]
        public void TaiSanVoHinhIsSavedAndAWrongTemplateRefused()
        {
            var id = Create("TaiSanVoHinh", "CreateTaiSanVoHinh", "GetPageTraCuuBangGia", "TSVH", "TEN_TAI_SAN", new { NGUYEN_GIA = 40 });
            Assert.Equal(40m, (decimal)_server.Get("TaiSanVoHinh/GetTaiSanVoHinhbyId/" + id)["ListBangGia"].Single()["NGUYEN_GIA"]);
            Assert.Equal(WrongTemplate, (string)Import("TaiSanVoHinh", "HHDVBinhOnGia/GetFileTemplate")["errormess"]);
            // Deleting answers 204 and the decision disappears from the lookup page.
            Assert.Equal(204, _server.Call(HttpMethod.Delete, "TaiSanVoHinh/DeleteTaiSanVoHinh/" + id).Status);
            Assert.DoesNotContain(_server.Post("TaiSanVoHinh/GetPageTraCuuBangGia", Page)["Items"], i => (int)i["BANGGIA_QUYETDINH_ID"] == id);
        }

        [Fact]
        public void ThamDinhGiaSumsItsRows()
        {
            var id = Create("ThamDinhGia", "CreateThamDinhGia", "GetPageTraCuuBangGiaNDBDS", "TDG", "TEN_TAI_SAN", new { DON_GIA = 50, THANH_TIEN = 500 });
            var form = _server.Get("ThamDinhGia/GetThamDinhGiaById/" + id);
            // With one row, TONGCONG equals its THANH_TIEN of 500 and TongCong its DON_GIA of 50.
            Assert.Equal(500m, (decimal)form["TONGCONG"]);
            Assert.Equal(50m, (decimal)form["TongCong"]);
        }

        [Fact]
        public void KhungGiaThueMuaNhaOXHCVIsSavedAndAWrongTemplateRefused()
        {
            var id = Create("KhungGiaThueMuaNhaOXHCV", "CreateKhungGiaThueMuaNhaOXHCV", "GetPageTraCuuBangGia", "KOXHCV", "TEN_DONVI_HANHCHINH", new { GIA_BAN_TU = 5 });
            Assert.Equal(5m, (decimal)_server.Get("KhungGiaThueMuaNhaOXHCV/GetKhungGiaThueMuaNhaOXHCVById/" + id)["ListBangGia"].Single()["GIA_BAN_TU"]);
            // A template from ThueMuaNhaOXHCV is refused here, and the next fact refuses this
            // controller's template in return.
            Assert.Equal(WrongTemplate, (string)Import("KhungGiaThueMuaNhaOXHCV", "ThueMuaNhaOXHCV/GetFileTemplate")["errormess"]);
        }

        [Fact]
        public void ThueMuaNhaOXHCVIsSavedAndAWrongTemplateRefused()
        {
            var id = Create("ThueMuaNhaOXHCV", "CreateThueMuaNhaOXHCV", "GetPageTraCuuBangGia", "NOXH", "TEN_DONVI_HANHCHINH", new { GIA_BAN = 9 });
            Assert.Equal(9m, (decimal)_server.Get("ThueMuaNhaOXHCV/GetThueMuaNhaOXHCVById/" + id)["ListBangGia"].Single()["GIA_BAN"]);
            Assert.Equal(WrongTemplate, (string)Import("ThueMuaNhaOXHCV", "KhungGiaThueMuaNhaOXHCV/GetFileTemplate")["errormess"]);
        }

        [Fact]
        public void TemplatesOfTheAssetControllersDownloadAsWorkbooks()
        {
            // Seven controller templates plus four named ThamDinhGia templates, all checked the
            // same way.
            foreach (var path in new[] { "HHDVBinhOnGia", "KeKhaiGiaHHDV", "SPDVTL", "XuLyChatThai", "TaiSanVoHinh", "KhungGiaThueMuaNhaOXHCV", "ThueMuaNhaOXHCV" }
                .Select(c => c + "/GetFileTemplate").Concat(new[] { "TaiSan", "NhaDatBDS", "TaiSanPheDuyet", "PheDuyetNhaDatBDS" }.Select(t => "ThamDinhGia/GetFileTemplate" + t)))
                Assert.Equal("PK", Encoding.ASCII.GetString(Download(path), 0, 2));
        }

        /// <summary>
        /// Posts a report with one item priced 100 before and the given price after, then finds its
        /// Id through the tag in KY_HIEU_TEP.
        /// </summary>
        private int CreateReport(int year, decimal price)
        {
            Send("TinhHinhGCTT/CreateTinhHinhGCTT", new { KY_HIEU_TEP = _tag, TEN_BAO_CAO = "BC " + _tag, BANG_GIA_THANG = 3, NAM = year, TRANG_THAI = 1, DON_VI_ID = 1,
                listLoaiHangHoa = new[] { new { listHangHoa = new[] { new { BC_HANG_HOA_ID = 1, BC_LOAI_HANG_HOA_ID = 1, GIA_KY_TRUOC = 100, GIA_KY_SAU = price } } } } });
            return (int)_server.Post("TinhHinhGCTT/GetAllTinhHinhGCTT", Page)["Items"].Single(i => (string)i["KY_HIEU_TEP"] == _tag)["Id"];
        }

        [Fact]
        public void TinhHinhGCTTReportIsExportedAndItsCodeCheckedForDuplicates()
        {
            // The tag is unused before the report is created and taken afterwards.
            Assert.False((bool)_server.Get("TinhHinhGCTT/CheckDublicate?ma=" + _tag));
            var id = CreateReport(2024, 123.5m);
            Assert.True((bool)_server.Get("TinhHinhGCTT/CheckDublicate?ma=" + _tag));
            // Rows are grouped by item type; the item sits in group 1.
            var row = _server.Get("TinhHinhGCTT/GetTinhHinhGCTTById/" + id)["listLoaiHangHoa"].Single(l => (int)l["BC_LOAI_HANG_HOA"] == 1)["listHangHoa"].Single();
            Assert.Equal(123.5m, (decimal)row["GIA_KY_SAU"]);
            var report = Encoding.UTF8.GetString(Download("TinhHinhGCTT/GetFileById/" + id));
            Assert.Contains(_tag, report);
            // The exported file is read as UTF-8 text and must show the later price as "123.5".
            Assert.Contains("123.5", report);
            // An Id that does not exist makes the export fail with 500.
            Assert.Equal(500, _server.Call(HttpMethod.Get, "TinhHinhGCTT/GetFileById/-1").Status);
        }

        [Fact]
        public void TraoDoiDuLieuGiaQGSendsAReportToTheExchangeAndMarksIt()
        {
            // A random year from 3000 to 7999 picks out this report among every line of the
            // received file.
            var year = 3000 + new Random().Next(5000);
            var id = CreateReport(year, 77m);
            _server.Call(HttpMethod.Put, "TraoDoiDuLieuGiaQG/TruyenDuLieuBC?bcId=" + id);
            var received = Path.Combine(Environment.GetEnvironmentVariable("RUNDIR") ?? Path.Combine(ServerFixture.Root, "out", "run"), "exchange-received.jsonl");
            // Each line of the received file is one JSON record; Single fails unless exactly one
            // has this year.
            var sent = File.ReadAllLines(received).Select(JObject.Parse).Single(j => (int)j["THOI_GIAN_BC_NAM"] == year);
            Assert.Equal(77m, (decimal)sent["DS_HHDV_TT"].Single()["GIA_KY_SAU"]);
            // After sending, the report's TRANG_THAI_TRUYEN_NHAN becomes 1.
            Assert.Equal(1, (int)_server.Get("TinhHinhGCTT/GetTinhHinhGCTTById/" + id)["TRANG_THAI_TRUYEN_NHAN"]);
            // Synchronising a report Id that does not exist answers false.
            Assert.False((bool)_server.Post("TraoDoiDuLieuGiaQG/DongBoDuLieuGiaThiTruong?bcId=-1", null));
            Assert.Equal(500, _server.Call(HttpMethod.Get, "TraoDoiDuLieuGiaQG/GetFileById/-1").Status);
            // Signed in to a unit below unit 1, the reports list keeps to that unit's branch.
            var token = (string)_server.Token(("grant_type", "password"), ("username", ServerFixture.AdminUser), ("password", ServerFixture.AdminPassword),
                ("client_id", ServerFixture.ClientId), ("donvi", _server.NewUnit("T" + _tag))).Body["access_token"];
            // With null the call uses the fixture's own token; with t it uses the token signed in
            // to the new unit.
            Func<string, JToken> reports = t => JObject.Parse(_server.Call(HttpMethod.Post, "TraoDoiDuLieuGiaQG/GetAllTinhHinhGCTT", Page, token: t).Body)["Items"];
            Assert.Contains(reports(null), i => (int)i["Id"] == id);
            Assert.DoesNotContain(reports(token), i => (int)i["Id"] == id);
        }

        [Fact]
        public void CacheStoresTheAuditedModulesInMemcached()
        {
            // The currently selected modules, joined with commas, so the setting can be put back
            // at the end.
            var old = string.Join(",", _server.Get("NhatKyHeThong/GetCauHinhBangDuocLuuVet").Where(m => (bool)m["Selected"]).Select(m => (string)m["Value"]));
            _server.Call(HttpMethod.Post, "NhatKyHeThong/UpdateCauHinhBangDuocLuuVet?cauHinh=" + _tag);
            // Memcached is expected on the server's port plus 2, and it is asked with the text
            // protocol's get command.
            using (var client = new TcpClient("127.0.0.1", new Uri(_server.BaseUrl).Port + 2))
            {
                var stream = client.GetStream();
                var get = Encoding.ASCII.GetBytes("get csdlgia:AUDIT_LOG_MODULES\r\n");
                stream.Write(get, 0, get.Length);
                var buffer = new byte[4096];
                // Waits 300 ms so the whole reply has arrived before the single Read.
                System.Threading.Thread.Sleep(300);
                // The cached value of the key must contain the tag just saved.
                Assert.Contains(_tag, Encoding.ASCII.GetString(buffer, 0, stream.Read(buffer, 0, buffer.Length)));
            }
            // Puts back the modules saved at the start, so other facts see the old setting.
            _server.Call(HttpMethod.Post, "NhatKyHeThong/UpdateCauHinhBangDuocLuuVet?cauHinh=" + old);
        }
    }
}
