/*
 * Runs one create, search, read, update, lookup and delete cycle against each category controller
 * in the theory rows, through HTTP calls to the shared server. Optional row arguments switch steps
 * off or rename actions: a null select, total, update or delete uses a default action name built
 * from the controller or entity name, an empty select or delete skips that step, and a null dup
 * skips the duplicate-code check. Each row builds its codes from the controller name plus one time
 * stamp per run, so no row's search matches another row's records.
 */
using System;
using System.Linq;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using Xunit;

namespace CSDLGIA.Tests
{
    /// <summary>Category controllers (second share) through the started server.</summary>
    [Collection("server")]
    public class CategoryJobsTests2
    {
        /// <summary>
        /// Time of day to the millisecond, e.g. 142530123, fixed for the whole run; joined to the
        /// controller name, it gives each row a code that no other row shares.
        /// </summary>
        private static readonly string U = DateTime.Now.ToString("HHmmssfff");
        private readonly ServerFixture _server;

        public CategoryJobsTests2(ServerFixture server)
        {
            _server = server;
        }

        /// <summary>Create two ('#' in the body becomes a unique code), list and count them by the advanced search,
        /// get, rename, find in the select list, the duplicate-code check where the controller has one, delete the
        /// second (none of these entities is soft-deleted, so it is gone). Action names default to {n}.</summary>
        [Theory]
        [InlineData("KieuLoaiXe", null, "{ID:0,TEN_KIEULOAIXE:'Ten #',TRANGTHAI:true}", "TEN_KIEULOAIXE", "TEN_KIEULOAIXE", "", null)]
        [InlineData("LinhVuc", null, "{MA_LINH_VUC:'#',TEN_LINH_VUC:'Ten #',TRANG_THAI:1}", "MA_LINH_VUC", "TEN_LINH_VUC", null, "CheckDublicate?ma=")]
        [InlineData("LinhVucCongTrinhCKHT", null, "{ID:0,TEN_LINHVUC:'Ten #',TRANGTHAI:true}", "TEN_LINHVUC", "TEN_LINHVUC", null, null)]
        [InlineData("LoaiBatDongSan", null, "{MaLoai:'#',TenLoai:'Ten #',TRANG_THAI:1}", "MaLoai", "TenLoai", null, "checkCodeExisted?Id=&Code=", null, null, null, "LOAI_BAT_DONG_SAN_ID asc")]
        [InlineData("LoaiChiTieuChung", null, "{ID:0,LOAI_DICHVU_ID:'KGD',MA_LOAI_CHITIEU:'#',TEN_LOAI_CHITIEU:'Ten #',TRANGTHAI:true}", "MA_LOAI_CHITIEU", "TEN_LOAI_CHITIEU", null, null)]
        [InlineData("LoaiCongTrinh", null, "{MA_CONG_TRINH:'#',TEN_CONG_TRINH:'Ten #',TRANG_THAI:1}", "MA_CONG_TRINH", "TEN_CONG_TRINH", null, "CheckDublicate?ma=")]
        [InlineData("LoaiCongTrinhKCHT", null, "{ID:0,TEN_LOAI_CONGTRINH:'Ten #',TRANGTHAI:true}", "TEN_LOAI_CONGTRINH", "TEN_LOAI_CONGTRINH", null, null)]
        [InlineData("LoaiDat", null, "{NHOM_ID:'$NB',MA_LOAI:'#',TEN_LOAI:'Ten #',TRANGTHAI:1}", "MA_LOAI", "TEN_LOAI", null, "CheckDublicate?ma=")]
        [InlineData("LoaiDatKG", null, "{MA_LOAI:'#',TEN_LOAI:'Ten #',TRANGTHAI:1}", "MA_LOAI", "TEN_LOAI", null, "CheckDublicate?ma=")]
        [InlineData("LoaiDichVu", "C_LOAI_DICHVU", "{ID:'#',TEN_LOAI_DICHVU:'Ten #'}", "TEN_LOAI_DICHVU", "TEN_LOAI_DICHVU", null, null)]
        [InlineData("LoaiDuong", null, "{MA_LOAI_DUONG:'#',TEN_LOAI_DUONG:'Ten #',TRANG_THAI:1}", "MA_LOAI_DUONG", "TEN_LOAI_DUONG", null, "CheckDublicate?ma=")]
        [InlineData("LoaiGiaChung", null, "{ID:0,LOAI_DICHVU_ID:'KGD',DULIEU_REF_ID:1,MA_LOAIGIA:'#',TEN_LOAIGIA:'Ten #',TRANGTHAI:true}", "MA_LOAIGIA", "TEN_LOAIGIA", null, null)]
        [InlineData("LoaiHangHoa", null, "{ID:0,TEN_LOAI_HANGHOA:'Ten #',TRANGTHAI:true}", "TEN_LOAI_HANGHOA", "TEN_LOAI_HANGHOA", null, null)]
        [InlineData("LoaiHangHoaDichVu", null, "{Id:'#',MA_LOAI_HANG_HOA:'#',TEN_LOAI_HANG_HOA:'Ten #',TRANG_THAI:1}", "MA_LOAI_HANG_HOA", "TEN_LOAI_HANG_HOA", "GetAllLoaiHangHoaDichVuSelect", "CheckDublicate?ma=", "GetTotalLoaiHangHoa", "UpdateHangHoaDichVu", "DeleteHangHoaDichVu")]
        [InlineData("LoaiHoSo", null, "{ID:0,TEN_LOAI:'Ten #',TRANGTHAI:true}", "TEN_LOAI", "TEN_LOAI", null, null)]
        [InlineData("LoaiRung", null, "{MA_LOAI_RUNG:'#',TEN_LOAI_RUNG:'Ten #',TRANG_THAI:1}", "MA_LOAI_RUNG", "TEN_LOAI_RUNG", null, "CheckDublicate?ma=", null, null, "")]
        [InlineData("LoaiTaiSan", null, "{MA_LOAI_TAI_SAN:'#',TEN_LOAI_TAI_SAN:'Ten #',TRANG_THAI:1}", "MA_LOAI_TAI_SAN", "TEN_LOAI_TAI_SAN", "GetAllLoaiTaiSanSelect", "CheckDublicate?ma=", "GetTotalLoaiHangHoa")]
        [InlineData("LoaiTaiSanTDG", null, "{TDG_MA_LOAI_TAI_SAN:'#',TDG_TEN_LOAI_TAI_SAN:'Ten #',TRANG_THAI:1}", "TDG_MA_LOAI_TAI_SAN", "TDG_TEN_LOAI_TAI_SAN", null, "CheckDublicate?ma=")]
        [InlineData("LoaiXa", null, "{MA_LOAI_XA:'#',TEN_LOAI_XA:'Ten #',TRANG_THAI:1}", "MA_LOAI_XA", "TEN_LOAI_XA", null, "CheckDublicate?ma=")]
        public void CategoryJobWorks(string c, string n, string body, string search, string name, string select, string dup,
            string total = null, string update = null, string delete = null, string sort = null)
        {
            // Only LoaiDichVu names its entity apart from the controller, so its calls become
            // LoaiDichVu/CreateC_LOAI_DICHVU and LoaiDichVu/GetC_LOAI_DICHVUById/.
            n = n ?? c;
            string get = $"{c}/Get{n}ById/", code = c + U;
            // Only the LoaiDat body holds $NB: it needs an existing price-table group, so one is
            // created first with codes built from the same unique code, and the create action's
            // answer goes into NHOM_ID.
            if (body.Contains("$NB")) body = body.Replace("$NB", (string)_server.Post("NhomBangGia/CreateNhomBangGia", new { MA_NHOM = "N" + code, TEN_NHOM = "N" + code, TRANG_THAI = 1, LOAI_DICH_VU = "DAT" }));
            // Each '#' becomes the code plus the row index, e.g. MA_LINH_VUC 'LinhVuc1425301230'
            // and TEN_LINH_VUC 'Ten LinhVuc1425301231'. The create action's answer, as text, is
            // kept as the id for the later calls.
            var ids = Enumerable.Range(0, 2).Select(i => _server.Post($"{c}/Create{n}", JObject.Parse(body.Replace("#", code + i))).ToString()).ToArray();
            // The search value is the code both records share as a prefix, so the Count of 2 below
            // requires both to match and nothing else.
            var where = new JObject { [search] = code };
            // sort stays null except for LoaiBatDongSan, which passes its own ordering.
            var page = _server.Post($"{c}/GetAll{c}", new { sortExpression = sort, page = 0, pageSize = 10, predicate = new { advanceSearchInfo = where } });
            Assert.Equal(2, (int)page["Count"]);
            // Sorted here so the server's order does not matter: 'Ten …0' comes before 'Ten …1'.
            Assert.Equal(new[] { "Ten " + code + 0, "Ten " + code + 1 }, page["Items"].Select(x => (string)x[name]).OrderBy(x => x));
            // Kept as a function so the same total can be read again after the delete.
            Func<int> count = () => (int)_server.Post($"{c}/{total ?? "GetTotal" + n}", new { advanceSearchInfo = where });
            Assert.Equal(2, count());

            var first = (JObject)_server.Get(get + ids[0]);
            if (body.Contains("TRANGTHAI:true")) Assert.True((bool)first["TRANGTHAI"]);
            // NGAYTAO is checked only when the entity returns it, and then the create must have
            // filled it.
            if (first["NGAYTAO"] != null) Assert.NotEqual(JTokenType.Null, first["NGAYTAO"].Type);
            // The whole fetched record is sent back with only the name changed, so the update
            // keeps every other field.
            first[name] = "Sua " + code;
            Assert.Equal(204, _server.Call(HttpMethod.Put, $"{c}/{update ?? "Update" + n}/{ids[0]}", first).Status);
            Assert.Equal("Sua " + code, (string)_server.Get(get + ids[0])[name]);
            // An empty select (KieuLoaiXe) skips the lookup-list check and null uses
            // GetAll{c}4Select; list items carry their key as ID or id, compared as text with the
            // first id.
            if (select != "")
                Assert.Contains(_server.Get($"{c}/{select ?? "GetAll" + c + "4Select"}"), x => (string)(x["ID"] ?? x["id"]) == ids[0]);
            if (dup != null)
            {
                // ids[1] was created with the code followed by 1, so that code exists; the code
                // with X in front, e.g. CheckDublicate?ma=XLinhVuc142530123, was never made.
                Assert.True((bool)_server.Get($"{c}/{dup}{code}1"));
                Assert.False((bool)_server.Get($"{c}/{dup}X{code}"));
            }
            // An empty delete (LoaiRung) leaves both records; otherwise removing the second drops
            // the total to 1, and a get of it then answers a JSON null.
            if (delete != "")
            {
                Assert.Equal(204, _server.Call(HttpMethod.Delete, $"{c}/{delete ?? "Delete" + n}/{ids[1]}").Status);
                Assert.Equal(1, count());
                Assert.Equal(JTokenType.Null, _server.Get(get + ids[1]).Type);
            }
        }
    }
}
