/*
 * Drives the price-decision controllers end to end through the shared server. Each decision is
 * created with its list of price rows and found again through a lookup page or by id. It is then
 * updated and checked for the rows and service type it keeps. Each test instance tags its decision
 * number and values with a random six-digit number, so Single lookups over large pages pick out
 * this test's rows. Helpers cover create-and-find, a create-then-update job for controllers
 * without a lookup page, file import and template download. Other tests cover approval and
 * refusal, bid results, seeded catalogues and that each importer accepts only its own template.
 */
using System;
using System.Linq;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using Xunit;

namespace CSDLGIA.Tests
{
    /// <summary>Goods-and-services price decisions (D_BANGGIA_QUYETDINH with D_DULIEU_BANGGIA_* rows) through the started server.</summary>
    [Collection("server")]
    public class GoodsPriceJobsTests
    {
        /// <summary>
        /// Exact error text the importers answer when given another controller's template.
        /// </summary>
        private const string WrongTemplate = "Mẫu import dữ liệu không đúng. Vui lòng chọn đúng file mẫu.";
        private readonly ServerFixture _server;
        /// <summary>
        /// A new Random for each test instance, giving a value in 100000..999999. It serves as the
        /// decision-number suffix, as a price and as a search value.
        /// </summary>
        private readonly int _tag = new Random().Next(100000, 999999);

        public GoodsPriceJobsTests(ServerFixture server)
        {
            _server = server;
        }

        /// <summary>
        /// Decision number shared by everything one test creates; tag 123456 gives "QD-123456".
        /// </summary>
        private string Qd => "QD-" + _tag;

        private void Send(HttpMethod method, string path, object json)
        {
            var (status, body) = _server.Call(method, path, json);
            // Requires 204. The message carries the path, status and body, so a failed call shows
            // the server's answer.
            Assert.True(status == 204, path + " answered " + status + ": " + body);
        }

        /// <summary>Creates a decision of the signed-in unit with the given rows and answers the page row whose field holds value.</summary>
        private JToken Create(string controller, string create, string page, string field, object value, object rows, object extra = null)
        {
            // Base form: number Qd, valid from 2024-01-01, area "01", unit 1, status 1 and the
            // given rows.
            var form = JObject.FromObject(new { SO_QUYET_DINH = Qd, HIEU_LUC_TU = "2024-01-01", MA_DIA_BAN = "01", DON_VI_ID = 1, TRANG_THAI = 1, ListBangGia = rows });
            // Merge adds the fields of extra and replaces fields of the same name, such as
            // LOAI_DICH_VU for NuocSachSinhHoat.
            if (extra != null) form.Merge(JObject.FromObject(extra));
            Send(HttpMethod.Post, controller + "/" + create, form);
            // The create is expected to answer 204 with no id, so the row is found over a
            // 100000-row page by comparing field and value as text. Single fails if the tag
            // matches no row or several.
            return _server.Post(controller + "/" + page, new { page = 0, pageSize = 100000 })["Items"].Single(i => i[field].ToString() == value.ToString());
        }

        /// <summary>Controllers without a lookup page: the decision created right after a DVCI one takes the next id.</summary>
        private JToken CreateNext(string controller, string type)
        {
            // Adding 1 to a fresh DichVuCongIch decision's id gives the id expected for the next
            // create. For that to hold, no other decision may be created between the two.
            var id = (int)Create("DichVuCongIch", "CreateDichVuCongIch", "GetPageTraCuuBangGia", "DON_GIA", _tag, new[] { new { DON_GIA = _tag } })["BANGGIA_QUYETDINH_ID"] + 1;
            // Created with no rows and a number ending in type. The controller itself must set
            // LOAI_DICH_VU to type, as the read below checks.
            Send(HttpMethod.Post, controller + "/Create" + controller, new { SO_QUYET_DINH = Qd + type, HIEU_LUC_TU = "2024-03-05", ListBangGia = new object[0] });
            var form = _server.Get(controller + "/Get" + controller + "byId/" + id);
            Assert.Equal(Qd + type, (string)form["SO_QUYET_DINH"]);
            Assert.Equal(type, (string)form["LOAI_DICH_VU"]);
            // The update renames the decision to Qd + "U" so the caller can check the number read
            // back.
            Send(HttpMethod.Put, controller + "/Update" + controller + "/" + id, new { BANGGIA_QUYETDINH_ID = id, SO_QUYET_DINH = Qd + "U", NGAY_TAO = "2024-03-06", LOAI_DICH_VU = type, ListBangGia = new object[0] });
            return _server.Get(controller + "/Get" + controller + "byId/" + id);
        }

        /// <summary>
        /// Sends the file base64-encoded under TEN_FILE_IMPORT and DATA_FILE_IMPORT and answers the
        /// parsed result.
        /// </summary>
        private JToken Import(string controller, byte[] file) =>
            _server.Post(controller + "/GetDataFromFileImport", new { TEN_FILE_IMPORT = "t.xlsx", DATA_FILE_IMPORT = Convert.ToBase64String(file) });

        private byte[] Template(string controller)
        {
            // Built by hand so the body can be read as raw bytes; the admin token goes in the
            // Bearer header.
            var request = new HttpRequestMessage(HttpMethod.Get, _server.BaseUrl + "/api/" + controller + "/GetFileTemplate");
            request.Headers.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", _server.AdminToken);
            var response = _server.Http.SendAsync(request).Result;
            Assert.Equal(200, (int)response.StatusCode);
            return response.Content.ReadAsByteArrayAsync().Result;
        }

        [Fact]
        public void DichVuCongIchUpdateReplacesAllRowsOfTheDecision()
        {
            var id = (int)Create("DichVuCongIch", "CreateDichVuCongIch", "GetPageTraCuuBangGia", "DON_GIA", _tag, new[] { new { DON_GIA = _tag } })["BANGGIA_QUYETDINH_ID"];
            Assert.Equal(Qd, (string)_server.Get("DichVuCongIch/GetDichVuCongIchbyId/" + id)["SO_QUYET_DINH"]);
            // The update sends two new rows, 1 and 2. Afterwards exactly those two remain, and the
            // original row priced at the tag is gone.
            Send(HttpMethod.Put, "DichVuCongIch/UpdateDichVuCongIch/" + id, new { BANGGIA_QUYETDINH_ID = id, SO_QUYET_DINH = Qd, NGAY_TAO = "2024-02-01", LOAI_DICH_VU = "DVCI", DON_VI_ID = 1, ListBangGia = new[] { new { DON_GIA = 1 }, new { DON_GIA = 2 } } });
            Assert.Equal(new[] { 1m, 2m }, _server.Get("DichVuCongIch/GetDichVuCongIchbyId/" + id)["ListBangGia"].Select(r => (decimal)r["DON_GIA"]).OrderBy(d => d));
        }

        [Fact]
        public void DichVuDaoTaoRefusesADuplicateDecisionNumberUntilDeleted()
        {
            // Created without LOAI_DICH_VU; the read that follows shows the controller set GDDT.
            var id = (int)Create("DichVuDaoTao", "CreateDichVuDaoTao", "GetPageTraCuuBangGia", "HOC_PHI", _tag, new[] { new { HOC_PHI = _tag } })["BANGGIA_QUYETDINH_ID"];
            Assert.Equal("GDDT", (string)_server.Get("DichVuDaoTao/GetDichVuDaoTaobyId/" + id)["LOAI_DICH_VU"]);
            // The duplicate check is scoped by service type: the same number is taken under GDDT
            // and free under DVCI.
            Assert.True((bool)_server.Get("DichVuDaoTao/CheckDublicate?ma=" + Qd + "&LoaiDichVu=GDDT"));
            Assert.False((bool)_server.Get("DichVuDaoTao/CheckDublicate?ma=" + Qd + "&LoaiDichVu=DVCI"));
            // Once the decision is deleted by its id, the number is free again.
            Send(HttpMethod.Delete, "DichVuDaoTao/DeleteByQuyetDinhId/" + id, null);
            Assert.False((bool)_server.Get("DichVuDaoTao/CheckDublicate?ma=" + Qd + "&LoaiDichVu=GDDT"));
        }

        [Theory]
        [InlineData("HHDVCSDLGIA"), InlineData("HHDVCTQLG"), InlineData("HHDVQDPL")]
        public void OtherGoodsDecisionsKeepTheirRowsAndType(string controller)
        {
            // The row name and the search value are both Qd + controller, so each theory case
            // finds its own row.
            var row = Create(controller, "Create" + controller, "GetPageTraCuuBangGia", "TEN_HANGHOA_DICHVU", Qd + controller, new[] { new { TEN_HANGHOA_DICHVU = Qd + controller, DON_GIA = _tag } });
            var form = _server.Get(controller + "/Get" + controller + "byId/" + row["BANGGIA_QUYETDINH_ID"]);
            // Each of these controllers stores its own name as LOAI_DICH_VU.
            Assert.Equal(controller, (string)form["LOAI_DICH_VU"]);
            Assert.Equal(_tag, (decimal)form["ListBangGia"].Single()["DON_GIA"]);
        }

        [Fact]
        public void LePhiTruocBaStoresAndUpdatesItsDecision() => Assert.Equal(Qd + "U", (string)CreateNext("LePhiTruocBa", "PHI")["SO_QUYET_DINH"]);

        [Fact]
        public void TroGiaTroCuocStoresAndUpdatesItsDecision() => Assert.Equal(Qd + "U", (string)CreateNext("TroGiaTroCuoc", "TCTG")["SO_QUYET_DINH"]);

        [Fact]
        public void ThueCongTrinhKCHTListsTheRentOfItsUnit()
        {
            var row = Create("ThueCongTrinhKCHT", "CreateThueCongTrinhKCHT", "GetPageTraCuuBangGia", "GIA_CHO_THUE", _tag, new[] { new { GIA_CHO_THUE = _tag, TEN_CONG_TRINH = Qd } });
            Assert.Equal(Qd, (string)_server.Get("ThueCongTrinhKCHT/GetThueCongTrinhKCHTbyId/" + row["BANGGIA_QUYETDINH_ID"])["ListBangGia"].Single()["TEN_CONG_TRINH"]);
        }

        [Fact]
        public void TrungThauHHDVListsTheWinningBid()
        {
            var row = Create("TrungThauHHDV", "CreateTrungThauHHDV", "GetPageTraCuuBangGia", "TEN_DU_AN", Qd, new[] { new { TEN_DU_AN = Qd, GIA_TRUNG_THAU = _tag } });
            // The page row itself carries the winning price.
            Assert.Equal(_tag, (decimal)row["GIA_TRUNG_THAU"]);
            Assert.Equal("TTMS", (string)_server.Get("TrungThauHHDV/GetTrungThauHHDVbyId/" + row["BANGGIA_QUYETDINH_ID"])["LOAI_DICH_VU"]);
        }

        [Fact]
        public void NuocSachSinhHoatKeepsTheSupplyAreaThroughAnUpdate()
        {
            // extra adds the service type and a tagged supply area, and the page row must show
            // that area.
            var row = Create("NuocSachSinhHoat", "CreateNuocSachSinhHoat", "GetPageTraCuuBangGia", "DON_GIA", _tag, new[] { new { DON_GIA = _tag } }, new { LOAI_DICH_VU = "NUOC_SH", KHU_VUC_CAP_NUOC = "KV-" + _tag });
            Assert.Equal("KV-" + _tag, (string)row["KHU_VUC_CAP_NUOC"]);
            var id = (int)row["BANGGIA_QUYETDINH_ID"];
            // The update changes the area text, and the read that follows must show the new one.
            Send(HttpMethod.Put, "NuocSachSinhHoat/UpdateNuocSachSinhHoat/" + id, new { BANGGIA_QUYETDINH_ID = id, LOAI_DICH_VU = "NUOC_SH", NGAY_TAO = "2024-02-01", DON_VI_ID = 1, KHU_VUC_CAP_NUOC = "KV2-" + _tag, ListBangGia = new[] { new { DON_GIA = _tag } } });
            Assert.Equal("KV2-" + _tag, (string)_server.Get("NuocSachSinhHoat/GetNuocSachSinhHoatbyId/" + id)["KHU_VUC_CAP_NUOC"]);
        }

        [Fact]
        public void VatTuVatLieuXDOffersThePreviousQuarterTableAndPublishesIt()
        {
            // The year runs from 1000 to 1999, taken from the tag's last three digits; tag 123456
            // gives 1456.
            var year = 1000 + _tag % 1000;
            Send(HttpMethod.Post, "VatTuVatLieuXD/CreateVatTuVatLieuXD", new { SO_QUYET_DINH = Qd, LOAI_DICH_VU = "VLXD", MA_DIA_BAN = "01", QUY = 1, NAM = year, ListBangGia = new[] { new { DON_GIA = _tag, STT = 1, LA_GIA_CHI_TIET = true } } });
            // A request for quarter 2 of the same year and area must offer the quarter-1 rows
            // created above.
            var rows = _server.Get($"VatTuVatLieuXD/GetListBangGia?quy=2&nam={year}&maDiaBan=01&loaiBangGia=VLXD");
            Assert.Equal(_tag, (decimal)rows.Single()["DON_GIA"]);
            var id = (int)rows.Single()["BANGGIA_QUYETDINH_ID"];
            Assert.Equal(Qd, (string)_server.Get("VatTuVatLieuXD/GetVatTuVatLieuXDbyId/" + id)["SO_QUYET_DINH"]);
            // Searches the whole public page for a row whose DON_GIA equals the tag; the body is
            // parsed from the raw call.
            Func<bool> published = () => JToken.Parse(_server.Call(HttpMethod.Post, "VatTuVatLieuXD/GetPageTraCuuBangGiaVLXD", new { page = 0, pageSize = 100000 }, false).Body)["Items"].Any(i => (decimal)i["DON_GIA"] == _tag);
            Assert.False(published());
            // Publishing lists the decision id in ListBangGia, after which the row must appear.
            Send(HttpMethod.Post, "VatTuVatLieuXD/CreateCongBoVatTuVatLieuXD", new { SO_QUYET_DINH = Qd + "CB", LOAI_DICH_VU = "VLXD", ListBangGia = new[] { id } });
            Assert.True(published());
        }

        [Fact]
        public void DienTichBHTrongGiuXeSplitsRowsIntoSalesAreaAndParking()
        {
            // Two rows with different LOAI_BANG_GIA: type 1 has a per-place price and HANG_CHO_ID
            // 2, type 2 has GIA = tag + 1. The page row is found by the type-1 price.
            var row = Create("DienTichBHTrongGiuXe", "CreateDienTichBHTrongGiuXe", "GetPageTraCuuBangGiaDTBH", "DON_GIA_THEO_LOAI_CHO", _tag,
                new object[] { new { LOAI_BANG_GIA = 1, DON_GIA_THEO_LOAI_CHO = _tag, HANG_CHO_ID = 2 }, new { LOAI_BANG_GIA = 2, GIA = _tag + 1 } }, new { LOAI_DICH_VU = "DTBH", LOAI_QUYET_DINH = 0 });
            // HANG_CHO_ID 2 must come back with this label on the page row.
            Assert.Equal("Cấp II", (string)row["HANG_CHO_TEXT"]);
            var form = _server.Get("DienTichBHTrongGiuXe/GetDienTichBHTrongGiuXebyId/" + row["BANGGIA_QUYETDINH_ID"]);
            // The type-2 row must remain in the form's row list.
            Assert.Contains(form["ListBangGia"], r => (decimal?)r["GIA"] == _tag + 1);
        }

        [Fact]
        public void KetQuaDauThauRecordsTheBidResultOfADecision()
        {
            var id = (int)Create("TrungThauHHDV", "CreateTrungThauHHDV", "GetPageTraCuuBangGia", "TEN_DU_AN", Qd, new[] { new { TEN_DU_AN = Qd } })["BANGGIA_QUYETDINH_ID"];
            // THANH_TIEN_TD is sent as 100, yet the values checked below are SO_LUONG_TT ×
            // DON_GIA_TT; tag 123456 gives 246912.
            Send(HttpMethod.Put, "KetQuaDauThau/Update/" + id, new { TEN_GOI_THAU = Qd, TRANG_THAI = 1, HINH_THUC_LCNT = 2, DON_VI_TTMS_ID = 1, ListBangGia = new[] { new { THANH_TIEN_TD = 100, SO_LUONG_TT = 2, DON_GIA_TT = _tag } } });
            var result = _server.Post("KetQuaDauThau/GetPageKetQuaDauThau", new { page = 0, pageSize = 100000 })["Items"].Single(i => (string)i["TEN_GOI_THAU"] == Qd);
            Assert.Equal(2m * _tag, (decimal)result["GIA_TRUNG_THAU"]);
            // HINH_THUC_LCNT 2 must come back with this label.
            Assert.Equal("Đấu thầu hạn chế", (string)result["TEN_HINH_THUC_LCNT"]);
            Assert.Equal(2m * _tag, (decimal)_server.Get("KetQuaDauThau/GetBangGiaKetQuaDauThauByQDId/" + id).Single()["THANH_TIEN_TT"]);
        }

        [Theory]
        [InlineData("HangHoaDichVu", "MA_LOAI_HANG_HOA"), InlineData("HangHoaDichVuNNDG", "MA_PHAN_LOAI_GIA")]
        public void GoodsCatalogueFlagsADuplicateCodeAndDeletes(string controller, string group)
        {
            var code = "G" + _tag;
            // Code is G + tag, and group is the field each controller files goods under, set to
            // "0013" in both cases.
            var id = (int)_server.Post(controller + "/Create" + controller, new JObject { ["MA_HANG_HOA"] = code, ["TEN_HANG_HOA"] = "Hàng " + code, [group] = "0013", ["TRANG_THAI"] = 1 });
            Assert.Equal(code, (string)_server.Get(controller + "/Get" + controller + "ById/" + id)["MA_HANG_HOA"]);
            Assert.True((bool)_server.Get(controller + "/CheckDublicate?ma=" + code));
            Assert.False((bool)_server.Get(controller + "/CheckDublicate?ma=X" + code));
            // Delete answers the body "1", and the id then reads as JSON null.
            Assert.Equal("1", _server.Call(HttpMethod.Delete, controller + "/Delete" + controller + "/" + id).Body);
            Assert.Equal(JTokenType.Null, _server.Get(controller + "/Get" + controller + "ById/" + id).Type);
        }

        [Theory]
        [InlineData("KhamChuaBenh/getBangGiaKhamChuaBenh", true), InlineData("GiaRung/getBangGiaGiaRung", false)]
        public void PriceTableLayoutsOfTheUsersAreaAreOfferedToTheirOwnService(string path, bool medical) =>
            Assert.Equal(medical, _server.Get(path).Any(t => (string)t["MA_BANG_GIA"] == "KCB_01"));

        [Fact]
        public void AppraisalApprovalAndRefusalAreLabelledFilteredAndListedAsStored()
        {
            // Queries the appraisal page with a given filter over 100000 rows.
            Func<object, JToken> page = search => _server.Post("BangGiaQuyetDinh/GetPageBangGiaQuyetDinhThamDinh", new { page = 0, pageSize = 100000, predicate = new { advanceSearchInfo = search } })["Items"];
            // Creates two appraisal decisions with suffixes A and R. The create answers no id, so
            // each is found on the page by its number.
            var ids = new[] { "A", "R" }.Select(s =>
            {
                Send(HttpMethod.Post, "ThamDinhGia/CreateThamDinhGia", new { SO_QUYET_DINH = Qd + s, MA_DIA_BAN = "01", DON_VI_ID = 1, TRANG_THAI = 1, ListBangGia = new object[0] });
                return (int)page(new { SO_QUYET_DINH = Qd + s }).Single()["BANGGIA_QUYETDINH_ID"];
            }).ToArray();
            // Approves the first and refuses the second, both for unit 1.
            Send(HttpMethod.Put, "BangGiaQuyetDinh/PheDuyet/" + ids[0] + "?donViID=1", null);
            Send(HttpMethod.Put, "BangGiaQuyetDinh/TuChoi/" + ids[1] + "?donViID=1", null);
            // The filter SO_QUYET_DINH = Qd matches both numbers; sorted by id, A's label comes
            // before R's.
            Assert.Equal(new[] { "Đã thẩm định", "Từ chối" }, page(new { SO_QUYET_DINH = Qd }).OrderBy(i => (int)i["BANGGIA_QUYETDINH_ID"]).Select(i => (string)i["TRANG_THAI_MEGER"]));
            // Under type TDG, TRANG_THAI 3 picks the approved decision and 4 the refused one.
            Assert.Equal(ids[0], (int)page(new { SO_QUYET_DINH = Qd, LOAI_DICH_VU = "TDG", TRANG_THAI = 3 }).Single()["BANGGIA_QUYETDINH_ID"]);
            Assert.Equal(ids[1], (int)page(new { SO_QUYET_DINH = Qd, LOAI_DICH_VU = "TDG", TRANG_THAI = 4 }).Single()["BANGGIA_QUYETDINH_ID"]);
            // The bid-result page must list the approved decision but not the refused one.
            var appraised = _server.Post("KetQuaDauThau/GetPageBangGiaQuyetDinhThamDinh", new { page = 0, pageSize = 100000 })["Items"].Select(i => (int)i["BANGGIA_QUYETDINH_ID"]).ToList();
            Assert.Contains(ids[0], appraised);
            Assert.DoesNotContain(ids[1], appraised);
            // Signed in to a unit below unit 1, the list holds its own branch only.
            var unit = _server.NewUnit("P" + Guid.NewGuid().ToString("N").Substring(0, 8));
            // Gets a new token for the admin account with donvi set to the new unit.
            var token = (string)_server.Token(("grant_type", "password"), ("username", ServerFixture.AdminUser), ("password", ServerFixture.AdminPassword),
                ("client_id", ServerFixture.ClientId), ("donvi", unit)).Body["access_token"];
            // The same page under that token must leave out decision A, which was created for unit
            // 1.
            var branch = JObject.Parse(_server.Call(HttpMethod.Post, "KetQuaDauThau/GetPageBangGiaQuyetDinhThamDinh", new { page = 0, pageSize = 100000 }, token: token).Body)["Items"];
            Assert.DoesNotContain(branch, i => (int)i["BANGGIA_QUYETDINH_ID"] == ids[0]);
        }

        [Fact]
        public void SeededCataloguesFeedTheServiceAndGoodsSelectsAndTheOlderMaterialImport()
        {
            // cauHinh 1 must list KCB, and cauHinh 2 must list NUOC_SH.
            Assert.Contains(_server.Get("LoaiDichVu/GetAllLoaiDichVu4Select?cauHinh=1"), t => (string)t["id"] == "KCB");
            Assert.Contains(_server.Get("LoaiDichVu/GetAllLoaiDichVu4Select?cauHinh=2"), t => (string)t["id"] == "NUOC_SH");
            // The goods-type select by service gives only 0013 for NL, and exactly 0010 and 0016
            // for KCB.
            Assert.Equal(new[] { "0013" }, _server.Get("LoaiHangHoaDichVu/GetLoaiHangHoaDichVuSelectByLoaiDichVu?dichVu=NL").Select(t => (string)t["id"]));
            Assert.Equal(new[] { "0010", "0016" }, _server.Get("LoaiHangHoaDichVu/GetLoaiHangHoaDichVuSelectByLoaiDichVu?dichVu=KCB").Select(t => (string)t["id"]).OrderBy(c => c));
            // Takes an existing MA_PHAN_CAP: the first material of the first material type.
            var code = (string)_server.Get("VatTuVatLieuXD/GetAllVatLieuXDByMa?ma=" + _server.Get("VatTuVatLieuXD/GetAllLoaiVatLieuXD").First()["id"]).First()["MA_PHAN_CAP"];
            // Marker VLXD goes in D1, and row 4 holds the value in D and the code in E. The parsed
            // row with that code must carry the tag as DON_GIA.
            var import = _server.Post("VatTuVatLieuXD/GetDataFromFileImport", new { TEN_FILE_IMPORT = "v.xlsx", DATA_FILE_IMPORT = ServerFixture.Xlsx("S", ("D1", "VLXD"), ("B4", "1"), ("D4", _tag.ToString()), ("E4", code)) });
            Assert.Equal(_tag, (decimal)import["ListDataPriceConfiguration"].Single(i => (string)i["MA_PHAN_CAP"] == code)["DON_GIA"]);
        }

        [Theory]
        [InlineData("DichVuCongIch"), InlineData("DichVuDaoTao"), InlineData("HHDVCSDLGIA"), InlineData("HHDVCTQLG"), InlineData("HHDVQDPL"),
         InlineData("NuocSachSinhHoat"), InlineData("ThueCongTrinhKCHT"), InlineData("TrungThauHHDV"), InlineData("VatTuVatLieuXD"), InlineData("DienTichBHTrongGiuXe")]
        public void ImportTakesOwnTemplateAndRefusesAnother(string controller)
        {
            // The controller's own template must parse without error.
            var own = Import(controller, Template(controller));
            Assert.False((bool)own["iserror"], own.ToString());
            // Another controller's template is refused with WrongTemplate: HHDVQDPL's for
            // DichVuCongIch, and DichVuCongIch's for all the others.
            var other = Import(controller, Template(controller == "DichVuCongIch" ? "HHDVQDPL" : "DichVuCongIch"));
            Assert.True((bool)other["iserror"]);
            Assert.Equal(WrongTemplate, (string)other["errormess"]);
        }
    }
}
