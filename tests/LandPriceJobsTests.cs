/*
 * Runs the land price controllers end to end through the shared server fixture, one test per flow:
 * create, then read back or list, then update or delete, checking each step through the API. Every
 * record carries a random per-test code in its name or number, so list filters and Single()
 * lookups match only this test's rows. The Decision helper covers the price decision controllers:
 * it posts to the controller's own create action, which answers no body, and then finds the new id
 * through the common BangGiaQuyetDinh list by its unique number.
 */
using System;
using System.Linq;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using Xunit;

namespace CSDLGIA.Tests
{
    /// <summary>Land price jobs through the started server: land price catalogue, market and real-estate transactions, price decisions and their lists.</summary>
    [Collection("server")]
    public class LandPriceJobsTests
    {
        /// <summary>
        /// Supplied by xUnit through the "server" collection, so every test class in that
        /// collection talks to the same started server.
        /// </summary>
        private readonly ServerFixture _server;
        /// <summary>
        /// The first 8 of the 32 hex digits of a new Guid, for example "3f2a9c1b"; xUnit builds a
        /// new instance per test, so each test gets its own code.
        /// </summary>
        private readonly string _code = Guid.NewGuid().ToString("N").Substring(0, 8);

        public LandPriceJobsTests(ServerFixture server)
        {
            _server = server;
        }

        /// <summary>Posts to a void action, which answers 204 when it went through.</summary>
        private void Send(string path, object json) => Assert.Equal(204, _server.Call(HttpMethod.Post, path, json).Status);

        /// <summary>
        /// Wraps a search object in the paging envelope the list actions read: page 0, at most 50
        /// items, with the filter under predicate.advanceSearchInfo.
        /// </summary>
        private static object Page(object search) => new { page = 0, pageSize = 50, predicate = new { advanceSearchInfo = search } };

        /// <summary>Creates a price decision of the given service type through the controller and answers its id, found by its number.</summary>
        private int Decision(string controller, string loaiDichVu, object rows, int trangThai = 1)
        {
            // The route repeats the controller name, for example
            // "KhungThueDatMatNuoc/CreateKhungThueDatMatNuoc"; the number becomes
            // "QD-3f2a9c1bDMNUOC", unique per test and service type.
            Send(controller + "/Create" + controller, new { LOAI_DICH_VU = loaiDichVu, SO_QUYET_DINH = "QD-" + _code + loaiDichVu,
                HIEU_LUC_TU = "2024-01-01", MA_DIA_BAN = "01", DON_VI_ID = 1, TRANG_THAI = trangThai, isCapNhat = 0, ListBangGia = rows });
            // The create action answers 204 with no id, so the id has to be found by listing
            // decisions of this service type.
            var page = _server.Post("BangGiaQuyetDinh/GetPageBangGiaQuyetDinh", Page(new { LOAI_DICH_VU = loaiDichVu }));
            // Single() fails the test if the number is missing or appears twice.
            return (int)page["Items"].Single(i => (string)i["SO_QUYET_DINH"] == "QD-" + _code + loaiDichVu)["BANGGIA_QUYETDINH_ID"];
        }

        [Fact]
        public void GiaDatIsCreatedListedRenamedAndItsCodeRefusedTwice()
        {
            // Unlike the void create actions, this one answers the new id.
            var id = (int)_server.Post("GiaDat/CreateGiaDat", new { MA_GIA_DAT = "GD" + _code, TEN_GIA_DAT = "Đất ở " + _code, TRANG_THAI = 1 });
            Assert.True(_server.Get("GiaDat/CheckDublicate?ma=GD" + _code).Value<bool>());
            Assert.False(_server.Get("GiaDat/CheckDublicate?ma=XX" + _code).Value<bool>());
            // The filter is lower-case "gd" while the stored code is "GD", so it checks that the
            // code search ignores case.
            var page = _server.Post("GiaDat/GetAllGiaDat", Page(new { MA_GIA_DAT = "gd" + _code }));
            Assert.Equal(id, (int)page["Items"].Single()["Id"]);
            // A dynamic filter may carry a number for a text column.
            var number = new Random().Next(100000000, 999999999);
            var numbered = (int)_server.Post("GiaDat/CreateGiaDat", new { MA_GIA_DAT = number.ToString(), TEN_GIA_DAT = "Đất " + _code, TRANG_THAI = 1 });
            // Sends the number as a JSON number rather than a string, against the text column
            // MA_GIA_DAT.
            var byCode = _server.Post("GiaDat/GetAllGiaDat", new { page = 0, pageSize = 50, predicate = new { dynamicPredicate = new { path = "MA_GIA_DAT", condition = 1, value = number } } });
            Assert.Equal(numbered, (int)byCode["Items"].Single()["Id"]);
            // The PUT status is not checked; the read that follows proves the rename.
            _server.Call(HttpMethod.Put, "GiaDat/UpdateGiaDat/" + id, new { Id = id, MA_GIA_DAT = "GD" + _code, TEN_GIA_DAT = "Đất nông nghiệp", TRANG_THAI = 1 });
            Assert.Equal("Đất nông nghiệp", (string)_server.Get("GiaDat/GetGiaDatById/" + id)["TEN_GIA_DAT"]);
        }

        [Fact]
        public void GiaDatGDTTFiltersByPriceAndUpdates()
        {
            var cheap = (int)_server.Post("GiaDatGDTT/CreateGiaDatGDTT", new { MA_TINH = "01", TEN_TAI_SAN = "Nhà " + _code, GIA_GIAO_DICH = 900000, TRANG_THAI = 1 });
            var dear = (int)_server.Post("GiaDatGDTT/CreateGiaDatGDTT", new { MA_TINH = "01", TEN_TAI_SAN = "Nhà " + _code, GIA_GIAO_DICH = 1500000, TRANG_THAI = 1 });
            // The lower price bound of 1000000 leaves out the 900000 record and keeps the 1500000
            // one, so exactly one row matches.
            var page = _server.Post("GiaDatGDTT/GetAllGiaDatGDTT", Page(new { TEN_TAI_SAN = _code, GIA_GIAO_DICH_TU = 1000000 }));
            Assert.Equal(dear, (int)page["Items"].Single()["Id"]);
            // Only the province code "01" was sent, so the list is expected to fill in the
            // province name.
            Assert.Equal("Thành phố Hà Nội", (string)page["Items"][0]["TEN_TINH"]);
            // Raising the price to 1200000 puts the cheap record above the bound, which is why the
            // total below becomes 2.
            _server.Call(HttpMethod.Put, "GiaDatGDTT/UpdateGiaDatGDTT/" + cheap, new { Id = cheap, DULIEU_BANGGIA_ID = cheap, MA_TINH = "01", TEN_TAI_SAN = "Nhà " + _code, GIA_GIAO_DICH = 1200000 });
            // The total action takes the bare predicate, without the page envelope.
            Assert.Equal(2, _server.Post("GiaDatGDTT/GetTotalGiaDatGDTT", new { advanceSearchInfo = new { TEN_TAI_SAN = _code, GIA_GIAO_DICH_TU = 1000000 } }).Value<int>());
        }

        [Fact]
        public void GiaGiaoDichDatKeepsFileAndHistoryAndDeletesThemWithTheRecord()
        {
            Send("GiaGiaoDichDat/CreateGiaGiaoDichDat", new { MA_TINH = "01", TEN_TAI_SAN = "Thửa " + _code, LOAI_GIA = 1, GIA_GIAO_DICH = 2500000, TRANG_THAI = 1, FILE_NAME = "a.txt", FILE_DATA = "abc" });
            // Send only checks for 204, so the id is found by listing on the tagged name.
            var item = _server.Post("GiaGiaoDichDat/GetAllGiaGiaoDichDat", Page(new { TEN_TAI_SAN = _code }))["Items"].Single();
            var id = (int)item["Id"];
            Assert.Equal("a.txt", (string)_server.Get("GiaGiaoDichDat/GetGiaGiaoDichDatById/" + id)["FILE_NAME"]);
            // The creation is expected to leave exactly one history entry, whose text is built
            // from the asset name.
            var history = _server.Post("GiaGiaoDichDat/GetPageLichSuQuyetDinh?id=" + id, Page(null));
            Assert.Equal("Thêm mới tài sản Thửa " + _code, (string)history["Items"].Single()["NOI_DUNG"]);
            _server.Call(HttpMethod.Delete, "GiaGiaoDichDat/DeleteGiaGiaoDichDat/" + id);
            // After the delete, both the record and its history entries must be gone.
            Assert.Equal(0, _server.Post("GiaGiaoDichDat/GetTotalGiaGiaoDichDat", new { advanceSearchInfo = new { TEN_TAI_SAN = _code } }).Value<int>());
            Assert.Empty(_server.Post("GiaGiaoDichDat/GetPageLichSuQuyetDinh?id=" + id, Page(null))["Items"]);
        }

        [Fact]
        public void GiaGiaoDichDatBulkDeleteTakesFileAndHistoryAlong()
        {
            Send("GiaGiaoDichDat/CreateGiaGiaoDichDat", new { MA_TINH = "01", TEN_TAI_SAN = "Lô " + _code, TRANG_THAI = 1, FILE_NAME = "b.txt", FILE_DATA = "abc" });
            var id = (int)_server.Post("GiaGiaoDichDat/GetAllGiaGiaoDichDat", Page(new { TEN_TAI_SAN = _code }))["Items"].Single()["Id"];
            // The ids list ends in a comma, for example "42,", so the bulk delete must accept an
            // empty trailing item.
            Assert.Equal(204, _server.Call(HttpMethod.Delete, "GiaGiaoDichDat/DeletesGiaGiaoDichDat?ids=" + id + ",").Status);
            // Reading a deleted id answers JSON null rather than an error status.
            Assert.Equal(JTokenType.Null, _server.Get("GiaGiaoDichDat/GetGiaGiaoDichDatById/" + id).Type);
            Assert.Empty(_server.Post("GiaGiaoDichDat/GetPageLichSuQuyetDinh?id=" + id, Page(null))["Items"]);
        }

        [Fact]
        public void GiaGiaoDichBDSServesItsAttachedFileUntilBulkDeleted()
        {
            // The file arrives as a data URL with a base64 payload; the download below must answer
            // the payload's decoded text.
            Send("GiaGiaoDichBDS/CreateGiaGiaoDichBDS", new { MA_TINH = "01", NOI_DUNG = "Căn hộ " + _code, TRANG_THAI = 1, FILE_NAME = "hd.txt", FILE_DATA = "data:text/plain;base64,aGVsbG8=" });
            // With no filter, the record is picked by its tagged NOI_DUNG from the first page of
            // 50.
            var id = (int)_server.Post("GiaGiaoDichBDS/GetAllGiaGiaoDichBDS", Page(null))["Items"].Single(i => (string)i["NOI_DUNG"] == "Căn hộ " + _code)["Id"];
            // Uses the raw HttpClient because the answer is file content, not JSON; the file is
            // fetched by the record id.
            var file = _server.Http.GetAsync(_server.BaseUrl + "/api/GiaGiaoDichBDS/GetByFileId?fileId=" + id).Result;
            Assert.Equal("hello", file.Content.ReadAsStringAsync().Result);
            Assert.Equal("hd.txt", file.Content.Headers.ContentDisposition.FileName);
            Assert.Equal(204, _server.Call(HttpMethod.Delete, "GiaGiaoDichBDS/DeletesGiaGiaoDichBDS?ids=" + id).Status);
            // After the bulk delete, the same file request answers an empty body.
            Assert.Equal("", _server.Http.GetAsync(_server.BaseUrl + "/api/GiaGiaoDichBDS/GetByFileId?fileId=" + id).Result.Content.ReadAsStringAsync().Result);
        }

        [Fact]
        public void KhungThueDatMatNuocDecisionIsReadBackAndItsRowsReplacedOnUpdate()
        {
            var id = Decision("KhungThueDatMatNuoc", "DMNUOC", new[] { new { NOI_DUNG = "Ven sông " + _code, DON_GIA_TU = 1000, DON_GIA_DEN = 2000 } });
            var form = _server.Get("KhungThueDatMatNuoc/GetKhungThueDatMatNuocById/" + id);
            Assert.Equal(2000m, (decimal)form["ListBangGia"].Single()["DON_GIA_DEN"]);
            // Replaces the rows in the form that was read back and sends the whole form, so every
            // other field goes back unchanged.
            form["ListBangGia"] = JArray.FromObject(new[] { new { NOI_DUNG = "Mặt nước hồ", DON_GIA_TU = 500, DON_GIA_DEN = 800 } });
            Assert.Equal(204, _server.Call(HttpMethod.Put, "KhungThueDatMatNuoc/UpdateKhungThueDatMatNuoc/" + id, form).Status);
            // Single() shows the old row was replaced, not kept alongside the new one.
            Assert.Equal("Mặt nước hồ", (string)_server.Get("KhungThueDatMatNuoc/GetKhungThueDatMatNuocById/" + id)["ListBangGia"].Single()["NOI_DUNG"]);
        }

        [Fact]
        public void ThueDatMatNuocRowsAreLookedUpWithTheirPaymentForm()
        {
            var id = Decision("ThueDatMatNuoc", "TDMN", new[] { new { NOI_DUNG = "KCN " + _code, DON_GIA_THUE = 12000, DIEN_TICH = 100, HINH_THUC_TRA_TIEN = 1 } });
            // The lookup lists rows of all decisions, so they are narrowed to this decision's id.
            var rows = _server.Post("ThueDatMatNuoc/GetPageTraCuuBangGia", Page(null))["Items"].Where(i => (int)i["BANGGIA_QUYETDINH_ID"] == id).ToList();
            Assert.Equal(12000m, (decimal)rows.Single()["DON_GIA_THUE"]);
            // Payment form 1 is expected to come back with the display text "Hằng năm".
            Assert.Equal("Hằng năm", (string)rows.Single()["HINH_THUC_TRA_TIEN_TEXT"]);
        }

        [Fact]
        public void DauGiaQSDDatDecisionIsPublishedAndItsNumberRefusedTwice()
        {
            var id = Decision("DauGiaQSDDat", "DGSDD", new[] { new { TEN_TAI_SAN = "Lô " + _code, GIA_TRUNG_GIA = 5000000 } });
            var form = _server.Get("DauGiaQSDDat/GetDauGiaQSDDatById/" + id);
            Assert.True((bool)form["ListBangGia"].Single()["TrangThaiCongKhai"]);
            // The duplicate check here matches decision numbers, so the full number made by
            // Decision counts as taken.
            Assert.True(_server.Get("DauGiaQSDDat/CheckDublicate?ma=QD-" + _code + "DGSDD").Value<bool>());
            Assert.False(_server.Get("DauGiaQSDDat/CheckDublicate?ma=QD-" + _code + "X").Value<bool>());
        }

        [Fact]
        public void KhungGiaDatCPDecisionIsReadBack()
        {
            // This controller's create action and row list have different names
            // (CreateKhungGiaDat, listKhungGiaDat), so the Decision helper cannot be used.
            Send("KhungGiaDatCP/CreateKhungGiaDat", new { LOAI_DICH_VU = "KGD", SO_QUYET_DINH = "QD-" + _code + "KGD", MA_DIA_BAN = "01", DON_VI_ID = 1, TRANG_THAI = 1, isCapNhat = 0, listKhungGiaDat = new object[0] });
            var id = (int)_server.Post("BangGiaQuyetDinh/GetPageBangGiaQuyetDinh", Page(new { LOAI_DICH_VU = "KGD" }))["Items"].Single(i => (string)i["SO_QUYET_DINH"] == "QD-" + _code + "KGD")["BANGGIA_QUYETDINH_ID"];
            Assert.Equal("KGD", (string)_server.Get("KhungGiaDatCP/GetKhungGiaDatById/" + id)["LOAI_DICH_VU"]);
        }

        [Fact]
        public void BangGiaQuyetDinhHistoryApprovalAndDeleteWithItsRows()
        {
            // Created with state 0 instead of the default 1, so the approval call below can be
            // checked.
            var id = Decision("KhungThueDatMatNuoc", "DMNUOC", new[] { new { NOI_DUNG = "Đầm " + _code, DON_GIA_TU = 1, DON_GIA_DEN = 2 } }, 0);
            Assert.Equal("Thêm mới quyết định QD-" + _code + "DMNUOC", (string)_server.Post("BangGiaQuyetDinh/GetPageLichSuQuyetDinh?id=" + id, Page(null))["Items"].Single()["NOI_DUNG"]);
            // The approval change is sent with the DELETE verb; afterwards the decision's state is
            // expected to be 1.
            _server.Call(HttpMethod.Delete, "BangGiaQuyetDinh/UpdateHuyDuyetByQuyetDinhId?ID=" + id);
            Assert.Equal(1, (int)_server.Get("BangGiaQuyetDinh/GetSoVanBanById/" + id)["TRANG_THAI"]);
            // Once its state has changed, the decision must appear in the list for area 01 and
            // service DMNUOC, keyed by lower-case "id".
            Assert.Contains(_server.Get("BangGiaQuyetDinh/GetAllQuyetDinhBangGia?maDiaBan=01&dichVuId=DMNUOC"), s => (int)s["id"] == id);
            _server.Call(HttpMethod.Delete, "BangGiaQuyetDinh/DeleteByQuyetDinhId/" + id);
            Assert.Equal(JTokenType.Null, _server.Get("BangGiaQuyetDinh/GetSoVanBanById/" + id).Type);
            // Deleting the decision must also remove its price rows from the lookup.
            Assert.Empty(_server.Post("KhungThueDatMatNuoc/GetPageTraCuuBangGia", Page(null))["Items"].Where(i => (int)i["BANGGIA_QUYETDINH_ID"] == id));
        }

        [Fact]
        public void CauHinhHeThongListsOnlyActivePriceTablesOfTheProvince()
        {
            // Only one price table name is expected for province 79, and none for code 0.
            Assert.Equal(new[] { "Bảng giá đất" }, _server.Get("CauHinhHeThong/GetBangGia?MaTinh=79").Select(t => (string)t["text"]));
            Assert.Empty(_server.Get("CauHinhHeThong/GetBangGia?MaTinh=0"));
        }
    }
}
