using System;
using System.Linq;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using Xunit;

namespace CSDLGIA.Tests
{
    /// <summary>Shipped Excel templates through the started server: each downloads, and a sheet of its layout with one row imports.</summary>
    [Collection("server")]
    public class TemplateJobsTests
    {
        private readonly ServerFixture _server;
        private readonly string _tag = Guid.NewGuid().ToString("N").Substring(0, 8);

        public TemplateJobsTests(ServerFixture server)
        {
            _server = server;
        }

        private void Downloads(string path)
        {
            var (status, body) = _server.Call(HttpMethod.Get, path);
            Assert.True(status == 200 && body.StartsWith("PK"), path + ": " + status + " " + body);
        }

        [Fact]
        public void LandTemplatesDownloadAndImportOneRowAndExchangePagesList()
        {
            // Each land template: its marker in Q50, one row from row 4 whose column B comes back; another marker is refused.
            foreach (var (c, marker, field) in new[] { ("KhungThueDatMatNuoc", "KTDMN", "NOI_DUNG"), ("ThueDatMatNuoc", "TDMN", "NOI_DUNG"), ("DauGiaQSDDat", "DGSDD", "SO_VAN_BAN") })
            {
                Downloads(c + "/GetFileTemplate");
                var data = _server.Post(c + "/GetDataFromFileImport", new { TEN_FILE_IMPORT = "t.xlsx", DATA_FILE_IMPORT = ServerFixture.Xlsx("S", ("Q50", marker), ("B4", _tag), ("C4", "10"), ("D4", "20")) });
                Assert.Equal(1, (int)data["soBanGhi"]);
                Assert.Equal(_tag, (string)data["ListDataPriceConfiguration"][0][field]);
                var wrong = _server.Post(c + "/GetDataFromFileImport", new { TEN_FILE_IMPORT = "t.xlsx", DATA_FILE_IMPORT = ServerFixture.Xlsx("S", ("Q50", "X"), ("B4", _tag)) });
                Assert.True((bool)wrong["iserror"], c);
            }
            // The government land price template lists the seeded land groups and a region; its first region's prices import.
            _server.Post("File/ImportFile", new { FileName = "p.xlsx", Loai = "PVKT", FileData = ServerFixture.Xlsx("S", ("A2", "PV" + _tag), ("B2", "Vùng " + _tag)) });
            Downloads("KhungGiaDatCP/DownloadFileExcelTemplate");
            var khung = _server.Post("KhungGiaDatCP/ImportFileExcelKhungGiaDatCP", new { TEN_FILE_IMPORT = "k.xlsx", DATA_FILE_IMPORT = ServerFixture.Xlsx("S", ("AQ1", "KGDCPBH"), ("B4", "100"), ("C4", "200")) });
            Assert.Equal(1, (int)khung["SoBanGhiThanhCong"]);
            Assert.Contains(khung["listKhungGiaDat"].SelectMany(g => g["listPhanVungKT"]?.Children() ?? Enumerable.Empty<Newtonsoft.Json.Linq.JToken>()), p => (decimal?)p["GIA_TOI_DA"] == 200);
            foreach (var loai in new[] { "LX", "DMLTSTDG", "loaibatdongsan", "LR", "LTS", "DMLD" })
                Downloads("File/GetFileTemplate?loaiDanhMuc=" + loai);
            // The exchange pages project price decisions (with their appraisal members) on SQLite.
            Assert.Equal(204, _server.Call(HttpMethod.Post, "TraoDoiDuLieuGiaQG/CreateGiaTinhThueTN", new { SO_QUYET_DINH = "QD-" + _tag, TEN_FILE = _tag + ".txt", DATA_FILE = "abc" }).Status);
            var page = new { Page = 0, PageSize = 100000, Predicate = new { AdvanceSearchInfo = new { donvi = 1 } } };
            Assert.Equal(_tag + ".txt", (string)_server.Post("TraoDoiDuLieuGiaQG/GetPageGiaTaiNguyen", page)["Items"].Single(i => (string)i["SO_QUYET_DINH"] == "QD-" + _tag)["TEN_FILE"]);
            // The appraisal page lists a decision of the user's units once it is appraised.
            Assert.Equal(204, _server.Call(HttpMethod.Post, "ThamDinhGia/CreateThamDinhGia", new { SO_QUYET_DINH = "TD-" + _tag, DON_VI_ID = 1, TRANG_THAI = 1, ListBangGia = new object[0] }).Status);
            Func<JToken> appraised = () => _server.Post("TraoDoiDuLieuGiaQG/GetPageDinhThamDinh", page)["Items"].SingleOrDefault(i => (string)i["SO_QUYET_DINH"] == "TD-" + _tag);
            Assert.Null(appraised());
            var id = (int)_server.Post("BangGiaQuyetDinh/GetPageBangGiaQuyetDinhThamDinh", new { page = 0, pageSize = 100000, predicate = new { advanceSearchInfo = new { SO_QUYET_DINH = "TD-" + _tag } } })["Items"].Single()["BANGGIA_QUYETDINH_ID"];
            Assert.Equal(204, _server.Call(HttpMethod.Put, $"BangGiaQuyetDinh/PheDuyet/{id}?donViID=1").Status);
            Assert.Equal("Đã thẩm định", (string)appraised()["TRANG_THAI_MEGER"]);
        }
    }
}
