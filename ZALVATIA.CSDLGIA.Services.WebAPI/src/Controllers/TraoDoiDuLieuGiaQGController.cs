/*
 * Serves Web API endpoints for price tables (D_BANGGIA_QUYETDINH) and market-price reports
 * (BC_TINHHINH_GIACA_TT). Paged queries pass client paging parameters to the services with a fixed
 * status condition, then fill display fields on each returned DTO. Two download endpoints return
 * stored bytes as attachments: a zip built in memory, or a single .xlsx. Report data goes to the
 * remote API set in the urlDomainCSDLGIAQG app setting with a bearer token from GetTokenCSDLGIAQG.
 * The transfer endpoints set TRANG_THAI_TRUYEN_NHAN to 1 only after the send reports success. Unit
 * scoping selects every unit whose MaPhanCap starts with a given unit's MaPhanCap.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.CSDLGIA.Data.Dto.HeThong;
using ZALVATIA.CSDLGIA.Services.WebAPI.Base;
using Microsoft.AspNet.Identity;
using Microsoft.Owin.Security;
using Microsoft.Owin.Security.OAuth;
using Newtonsoft.Json;
using ZALVATIA.CSDLGIA.Services.WebAPI.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net;
using System.Threading.Tasks;
using System.Web.Http;
using System.Security.Claims;
using System.Configuration;
using System.Data.Entity;
using System.Net.Http.Headers;
using System.Text;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Common;
using System.IO.Compression;
using System.IO;
using ZALVATIA.CSDLGIA.Services.BangGiaQuyetDinh;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Controllers
{
    /// <summary>
    /// CurrentUser and Repository are not declared here. Methods use them for the caller's unit and
    /// user ids and for single-entity lookups, next to the injected _repository.
    /// </summary>
    public class TraoDoiDuLieuGiaQGController : BaseController
    {
        /// <summary>
        /// Holds the IRepository&lt;int&gt; argument under the non-generic interface type. It gives
        /// raw DbContext access and direct entity finds and updates that skip the DTO services.
        /// </summary>
        private readonly ZALVATIA.Utils.Repository.IRepository _repository;
        private readonly IServiceDoanhNghiep _svcDoanhNghiep;
        private readonly IServiceTinhHinhGCTT _svcTinhHinhGCTT;
        private readonly IBangGiaQuyetDinhService _BangGiaQuyetDinhService;
        private readonly IDonViService _donViService;
        private readonly IBC_CSDLQG_MOPHONG _BC_CSDLQG_MOPHONG;
        public TraoDoiDuLieuGiaQGController(
            IBangGiaQuyetDinhService BangGiaQuyetDinhService,
            IServiceTinhHinhGCTT svcTinhHinhGCTT,
            IDonViService DonViService,
            ZALVATIA.Utils.Repository.IRepository<int> repository,
            IServiceDoanhNghiep svcDoanhNghiep,
            IBC_CSDLQG_MOPHONG BC_CSDLQG_MOPHONG)
        {
            _BangGiaQuyetDinhService = BangGiaQuyetDinhService;
            _repository = repository;
            _svcDoanhNghiep = svcDoanhNghiep;
            _donViService = DonViService;
            _svcTinhHinhGCTT = svcTinhHinhGCTT;
            _BC_CSDLQG_MOPHONG = BC_CSDLQG_MOPHONG;
        }
        [HttpPost]
        public async Task<PagingResult<BangGiaQuyetDinhDTO>> GetPageBangGiaDangKy(PagingParams<BangGiaQuyetDinhAdvanceSearch, D_BANGGIA_QUYETDINH, BangGiaQuyetDinhDTO> pagingParams)
        {
            try
            {
                var result = new PagingResult<BangGiaQuyetDinhDTO>();

                // The lambda goes to ToDtoPagingParams as an extra entity condition, and
                // GetPagedAsync computes the page and total.
                result = await _BangGiaQuyetDinhService.GetPagedAsync(pagingParams.ToDtoPagingParams(x => x.TRANG_THAI == 2));

                // The comparisons are exact and case-sensitive, so a code that differs only in
                // letter case keeps its original TEN_LOAI_GIA.
                foreach (var item in result.Items)
                {
                    if (item.MA_LOAI_GIA == "khidaumo")
                    {
                        item.TEN_LOAI_GIA = "Etanol, khí tự nhiên (LNG), khí tự nhiên (CNG)";
                    }
                    if (item.MA_LOAI_GIA == "khamchuabenhnn")
                    {
                        item.TEN_LOAI_GIA = "Dịch vụ khám, chữa bệnh nhà nước";
                    }
                    if (item.MA_LOAI_GIA == "khamchuabenhtn")
                    {
                        item.TEN_LOAI_GIA = "Dịch vụ khám, chữa bệnh tư nhân";
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        [HttpPost]
        public async Task<PagingResult<BangGiaQuyetDinhDTO>> GetPageDinhThamDinh(PagingParams<BangGiaQuyetDinhAdvanceSearch, D_BANGGIA_QUYETDINH, BangGiaQuyetDinhDTO> pagingParams)
        {
            try
            {
                var result = new PagingResult<BangGiaQuyetDinhDTO>();
                if (CurrentUser.DonViId != 0)
                // Kiểm tra xem là Admin hay không
                {
                    // Clearing MA_DIA_BAN makes the unit list below the only location scope,
                    // whatever area the client sent.
                    pagingParams.Predicate.AdvanceSearchInfo.MA_DIA_BAN = null;
                    // Lấy ra danh sách cấu hình đơn vị quản lý
                    var donvi = _donViService.Find<DonViDTO>(x => x.Id == pagingParams.Predicate.AdvanceSearchInfo.donvi);
                    // If donvi matches no unit, maPC is empty and StartsWith("") matches every
                    // unit, so no unit restriction applies. With maPC "01.02", units "01.02" and
                    // "01.02.05" match but "01.03" does not.
                    String maPC = donvi != null ? donvi.MaPhanCap : "";
                    List<int> listDonViId = _donViService.Filter<DonViDTO>(x => x.MaPhanCap.StartsWith(maPC)).Select(x => x.Id).ToList();
                    // The (int) cast on DON_VI_ID runs inside the query expression. The list
                    // membership check becomes part of the store query.
                    result = await _BangGiaQuyetDinhService.GetPagedAsync(pagingParams.ToDtoPagingParams(x => listDonViId.Contains((int)x.DON_VI_ID) && x.TRANG_THAI_TDG == 1));
                }
                else
                {
                    result = await _BangGiaQuyetDinhService.GetPagedAsync(pagingParams.ToDtoPagingParams(x => x.TRANG_THAI_TDG == 1));
                }
                foreach (var item in result.Items)
                {
                    var bangGiaDetail = await Repository.FindAsync<D_BANGGIA_QUYETDINH_TTMS>(x => x.BANGGIA_QUYETDINH_ID == item.BANGGIA_QUYETDINH_ID);
                    // The label comes from TRANG_THAI and TRANG_THAI_TDG. The four conditions
                    // don't overlap, so at most one sets TRANG_THAI_MEGER, and an item matching
                    // none keeps its incoming value.
                    if (item.TRANG_THAI == 1 && item.TRANG_THAI_TDG == null)
                        item.TRANG_THAI_MEGER = "Chờ thẩm định";
                    if (item.TRANG_THAI_TDG == 0)
                        item.TRANG_THAI_MEGER = "Đang thẩm định";
                    if (item.TRANG_THAI_TDG == 1)
                        item.TRANG_THAI_MEGER = "Đã thẩm định";
                    if (item.TRANG_THAI_TDG == 2)
                        item.TRANG_THAI_MEGER = "Từ chối";
                }
                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }
        [HttpPost]
        public void CreateGiaTinhThueTN(BangGiaQuyetDinhDTO model)
        {
            var dbContext = _repository.GetDbContext<CSDLGIA2Entities>();
            var bangGiaEntity = new ZALVATIA.CSDLGIA.Data.Context.D_BANGGIA_QUYETDINH();
            bangGiaEntity.SO_QUYET_DINH = model.SO_QUYET_DINH;
            bangGiaEntity.HIEU_LUC_TU = model.HIEU_LUC_TU;
            bangGiaEntity.HIEU_LUC_DEN = model.HIEU_LUC_DEN;
            // TRANG_THAI 1 puts the row in GetPageGiaTaiNguyen's results. TRANG_THAI_TRUYEN_NHAN
            // stays 0 until TruyenDuLieu sets it to 1.
            bangGiaEntity.TRANG_THAI = 1;
            bangGiaEntity.DON_VI_ID = CurrentUser.DonViId;
            bangGiaEntity.NGAY_TAO = DateTime.Now;
            bangGiaEntity.TRANG_THAI_TRUYEN_NHAN = 0;
            bangGiaEntity.NGUOI_TAO = CurrentUser.UserId;
            bangGiaEntity.MA_DIA_BAN = "24";
            bangGiaEntity.LOAI_DICH_VU = "TTN";
            dbContext.Set<D_BANGGIA_QUYETDINH>().Add(bangGiaEntity);
            dbContext.SaveChanges();
            if (!String.IsNullOrEmpty(model.DATA_FILE))
            {
                var bangGiaFileEntity = new ZALVATIA.CSDLGIA.Data.Context.D_BANGGIA_FILE();
                bangGiaFileEntity.BANGGIA_QUYETDINH_ID = bangGiaEntity.BANGGIA_QUYETDINH_ID;
                bangGiaFileEntity.TEN_FILE = model.TEN_FILE;
                // Stores the characters of the incoming string as ASCII bytes rather than decoding
                // them. Any non-ASCII character becomes '?', while Base64 text is kept as its own
                // characters.
                bangGiaFileEntity.DATA_FILE = Encoding.ASCII.GetBytes(model.DATA_FILE);
                dbContext.Set<D_BANGGIA_FILE>().Add(bangGiaFileEntity);
            }
            dbContext.SaveChanges();
        }
        [HttpPost]
        public async Task<PagingResult<BangGiaQuyetDinhDTO>> GetPageGiaTaiNguyen(PagingParams<BangGiaQuyetDinhAdvanceSearch, D_BANGGIA_QUYETDINH, BangGiaQuyetDinhDTO> pagingParams)
        {
            try
            {
                var result = new PagingResult<BangGiaQuyetDinhDTO>();

                result = await _BangGiaQuyetDinhService.GetPagedAsync(pagingParams.ToDtoPagingParams(x => x.TRANG_THAI == 1));
                foreach (var item in result.Items)
                {
                    var fileBangGia = await Repository.FindAsync<D_BANGGIA_FILE>(x => x.BANGGIA_QUYETDINH_ID == item.BANGGIA_QUYETDINH_ID);
                    // Items without a file row keep the TEN_FILE the service mapped.
                    if (fileBangGia != null)
                    {
                        item.TEN_FILE = fileBangGia.TEN_FILE;
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        [HttpGet]
        [AllowAnonymous]
        public HttpResponseMessage GetZipFileTTN(int fileId)
        {
            using (var ms = new MemoryStream())
            {
                var result = new HttpResponseMessage(HttpStatusCode.OK);
                var db = new CSDLGIA2Entities();
                var list = db.D_BANGGIA_FILE.Where(c => c.BANGGIA_QUYETDINH_ID == fileId).ToList();
                // The download name comes from the first row, so at least one row must match or
                // indexing throws.
                var fileName = list[0].TEN_FILE;
                // Disposing the archive at the end of this block writes the zip's central
                // directory. That is why ms.ToArray() runs after the block, and
                // MemoryStream.ToArray still works once the stream is closed.
                using (ZipArchive archive = new ZipArchive(ms, ZipArchiveMode.Update, false))
                {
                    foreach (var finfo in list)
                    {
                        // Each entry is named by its row's TEN_FILE. CreateEntry does not reject
                        // repeated names, so two rows with the same name give two entries.
                        var entry = archive.CreateEntry(finfo.TEN_FILE);
                        using (var originalFileMemoryStream = new MemoryStream(finfo.DATA_FILE))
                        {
                            using (Stream entryStream = entry.Open())
                            {
                                originalFileMemoryStream.CopyTo(entryStream);
                            }
                        }
                    }
                }
                result.Content = new ByteArrayContent(ms.ToArray());
                result.Content.Headers.ContentDisposition = new ContentDispositionHeaderValue("attachment");
                // TEN_FILE "bang.pdf" on the first row gives the download name "bang.pdf.zip".
                result.Content.Headers.ContentDisposition.FileName = fileName + ".zip";
                result.Content.Headers.ContentType = new MediaTypeHeaderValue("application/zip");
                return result;
            }
        }
        [HttpPost]
        public async Task<PagingResult<TinhHinhGCTTDTO>> GetAllTinhHinhGCTT(PagingParams<TinhHinhGCTTAdvanceSearch, BC_TINHHINH_GIACA_TT, TinhHinhGCTTDTO> pagingParams)
        {
            int idDonVi = CurrentUser.DonViId;
            String maPhanCap = _donViService.Find<DonViDTO>(x => x.Id == idDonVi).MaPhanCap;
            List<int> listDonViId = _donViService.Filter<DonViDTO>(x => x.MaPhanCap.StartsWith(maPhanCap)).Select(x => x.Id).ToList();
            var tinhHinhGCTT =  await _svcTinhHinhGCTT.GetPagedAsync(pagingParams.ToDtoPagingParams(x => x.TRANG_THAI == 1 && listDonViId.Contains((int)x.DON_VI_ID)));
            foreach (var tinhHinh in tinhHinhGCTT.Items)
            {
                // Counts this report's imported BC_FILE rows (IS_IMPORT == 1). Any nonzero count
                // sets TEN_FILE to TEN_BAO_CAO plus ".rar", and otherwise TEN_FILE stays as
                // mapped.
                int countEF = Repository.Filter<BC_FILE>(x => x.BC_TINHHINH_GCTT_ID == tinhHinh.Id && x.IS_IMPORT == 1).Count();
                if (countEF > 0)
                {
                    tinhHinh.TEN_FILE = tinhHinh.TEN_BAO_CAO + ".rar";
                }
            }
            return tinhHinhGCTT;
        }
        [HttpPost]
        public List<TinhHinhGCTTDTO> GetAllGiaCaThiTruong(PagingParams<TinhHinhGCTTAdvanceSearch, BC_TINHHINH_GIACA_TT, TinhHinhGCTTDTO> pagingParams)
        {
            // The service does the filtering here and returns a materialized list rather than a
            // PagingResult.
            return _svcTinhHinhGCTT.GetAllGiaCaThiTruong(pagingParams.ToDtoPagingParams()).ToList();
        }
        [HttpPost]
        public int GetTotalGiaCaThiTruong(Predicate<TinhHinhGCTTAdvanceSearch, TinhHinhGCTTDTO> predicate)
        {
            // Each expression from the predicate is applied to GetAll() through WhereMany. The
            // count covers rows matching all of them, and an empty predicate counts every row.
            var conditions = predicate.GetLambdaExpressions().ToList();
            var response = _svcTinhHinhGCTT.GetAll().WhereMany(conditions.ToArray()).Count();
            return response;
        }
        [HttpPost]
        public async Task<bool> DongBoDuLieuGiaThiTruong(int bcId)
        {
            try
            {
                var data = _BC_CSDLQG_MOPHONG.GetTinhHinhGCTTById(bcId, CurrentUser.MaDonVi);

                    // These ServicePointManager settings are process-wide.
                    // DongBoDuLieuGiaThiTruongAll and GetTokenCSDLGIAQG do not set them
                    // themselves.
                    ServicePointManager.Expect100Continue = true;
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                    using (HttpClient client = new HttpClient())
                    {
                        String UrlDomainCSDLGIAQG = ConfigurationManager.AppSettings.Get("urlDomainCSDLGIAQG");
                        // Throws if the urlDomainCSDLGIAQG setting is missing or not an absolute
                        // URI, which the catch turns into false.
                        client.BaseAddress = new Uri(UrlDomainCSDLGIAQG);
                        client.DefaultRequestHeaders.Accept.Clear();
                        // GetTokenCSDLGIAQG returns an empty string when it gets no token, and
                        // that value is still sent as the Bearer parameter.
                        String token = await GetTokenCSDLGIAQG();
                        client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);
                        // These three headers are always present, each with an empty value.
                        client.DefaultRequestHeaders.Add("SENDER_CODE", "");
                        client.DefaultRequestHeaders.Add("TRAN_CODE", "");
                        client.DefaultRequestHeaders.Add("RECEIVER_CODE", "");
                        HttpContent content = new StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(data), Encoding.UTF8, "application/json");
                        // The relative path is resolved against BaseAddress. Only the status code
                        // decides the result, and the body read on the next line is not inspected.
                        HttpResponseMessage response = await client.PostAsync("apiCSDLGIA/1.0/hosokekhai/HoSoKeKhaiGiaThiTruong", content);
                        var responseBody = await response.Content.ReadAsStringAsync();
                        return response.IsSuccessStatusCode;
                    }
            }
            catch (Exception ex)
            {
                return false;
            }
        }
        [HttpPost]
        public async Task<bool> DongBoDuLieuGiaThiTruongAll(List<TinhHinhGCTTDTO> AllTinhHinhGCTT)
        {
            try
            {
                List<DongBoTinhHinhGCTTDTO> data = new List<DongBoTinhHinhGCTTDTO>();
    
                foreach (var id in AllTinhHinhGCTT)
                {
                    // A failure building any one report throws into the catch, so the whole batch
                    // returns false and nothing is sent.
                    var result = _BC_CSDLQG_MOPHONG.GetTinhHinhGCTTById(id.Id, CurrentUser.MaDonVi);
                    data.Add(result);
                }

                using (HttpClient client = new HttpClient())
                {
                    String UrlDomainCSDLGIAQG = ConfigurationManager.AppSettings.Get("urlDomainCSDLGIAQG");
                    client.BaseAddress = new Uri(UrlDomainCSDLGIAQG);
                    client.DefaultRequestHeaders.Accept.Clear();
                    String token = await GetTokenCSDLGIAQG();
                    client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);
                    client.DefaultRequestHeaders.Add("SENDER_CODE", "");
                    client.DefaultRequestHeaders.Add("TRAN_CODE", "");
                    client.DefaultRequestHeaders.Add("RECEIVER_CODE", "");
                    var somethingToSend = JsonConvert.SerializeObject(data);
                    var somethingToSend2 = "{ \"data\": " + somethingToSend + "}";
                    HttpContent content = new StringContent(somethingToSend2, Encoding.UTF8, "application/json");
                    HttpResponseMessage response = await client.PostAsync("apiCSDLGIA/1.0/hosokekhai/HoSoKeKhaiGiaThiTruong", content);
                    var responseBody = await response.Content.ReadAsStringAsync();
                    return response.IsSuccessStatusCode;

                }
            }
            catch (Exception ex)
            {
                return false;
            }
        }
        [HttpGet]
        public async Task<List<Select2ItemData>> GetAllDoanhNgiep()
        {

            var result = _svcDoanhNghiep.Filter<C_DOANH_NGHIEP, Select2ItemData>(x => x.TRANG_THAI == 1 && x.LOAI_DOANH_NGHIEP == 1);
            return await result.ToListAsync();
        }
        [HttpPut]
        public async Task TruyenDuLieu(int? bangGiaId)
        {
            var check = TruyenDuLieuCSDLGIAQG();
            if (check)
            {
                var bangGia = await _BangGiaQuyetDinhService.FindAsync<D_BANGGIA_QUYETDINH, BangGiaQuyetDinhDTO>(x => x.BANGGIA_QUYETDINH_ID == bangGiaId);
                if (bangGia != null)
                {
                    bangGia.TRANG_THAI_TRUYEN_NHAN = 1;
                    await _BangGiaQuyetDinhService.UpdateAsync(CurrentUser.UserId, bangGiaId, bangGia);
                }
            }
        }
        [HttpPut]
        public async Task TruyenDuLieuBC(int? bcId)
        {
            if (bcId != null)
            {
                var check = await DongBoDuLieuGiaThiTruong((int)bcId);
                if (check)
                {
                    var tinhHinhgiaca = await _svcTinhHinhGCTT.FindAsync<BC_TINHHINH_GIACA_TT, TinhHinhGCTTDTO>(x => x.Id == bcId);
                    if (tinhHinhgiaca != null)
                    {
                        tinhHinhgiaca.TRANG_THAI_TRUYEN_NHAN = 1;
                        await _svcTinhHinhGCTT.UpdateAsync(CurrentUser.UserId, bcId, tinhHinhgiaca);
                    }
                }
            }
        }
        [HttpPut]
        public async Task TruyenDuLieuAllBC()
        {
            List<TinhHinhGCTTDTO> AllTinhHinhGCTT = _svcTinhHinhGCTT.GetAllBCTinhHinhGCTT().ToList();
            if (AllTinhHinhGCTT != null) { 
                var check = await DongBoDuLieuGiaThiTruongAll(AllTinhHinhGCTT);
                if (check)
                {
                    foreach (var dt in AllTinhHinhGCTT)
                    {
                        // Updates go through _repository on the entity itself, one awaited update
                        // per report. If one update throws, reports already updated stay marked as
                        // transferred.
                        var tinhHinhgiaca = await _repository.FindAsync<BC_TINHHINH_GIACA_TT>(x => x.BC_TINHHINH_GCTT_ID == dt.Id);
                        if (tinhHinhgiaca != null)
                        {
                            tinhHinhgiaca.TRANG_THAI_TRUYEN_NHAN = 1;
                            await _repository.UpdateAsync(tinhHinhgiaca);
                        }
                    }
                        
                }
            }
        }
        [HttpPut]
        public bool TruyenDuLieuCSDLGIAQG()
        {
            System.Threading.Thread.Sleep(5000);
            return true;
        }
        private async Task<String> GetTokenCSDLGIAQG()
        {
            String UrlDomainCSDLGIAQG = ConfigurationManager.AppSettings.Get("urlDomainCSDLGIAQG");
            using (HttpClient client = new HttpClient())
            {
                String PasswordDomainCSDLGIAQG = ConfigurationManager.AppSettings.Get("PasswordDomainCSDLGIAQG");
                var pairs = new Dictionary<string, string>
                {
                    { "grant_type", PasswordDomainCSDLGIAQG },
                };
                var content = new FormUrlEncodedContent(pairs);
                var request1 = new HttpRequestMessage(HttpMethod.Post, UrlDomainCSDLGIAQG);
                request1.Content = content;
                var result = await client.SendAsync(request1);
                if (result.IsSuccessStatusCode)
                {
                    var strResult = result.Content.ReadAsStringAsync();
                    if (strResult != null)
                    {
                        // A non-null result whose Data is null throws at ToString, and that
                        // exception propagates to the sending method's catch.
                        CSDLQGApiResult token = JsonConvert.DeserializeObject<CSDLQGApiResult>(strResult.Result);
                        if (token != null)
                        {
                            return token.Data.ToString();
                        }
                    }
                }
                return "";
            }
        }
        #region BcCSDLQG
        [HttpPost]
        public async Task<PagingResult<BC_CSDLQG_MOPHONGDTO>> GetPagingMOPHONGDTO(PagingParams<BC_CSDLQG_MOPHONGAdvanceSearch, BC_CSDLQG_MOPHONG, BC_CSDLQG_MOPHONGDTO> pagingParams)
        {
            PagingResult<BC_CSDLQG_MOPHONGDTO> result = new PagingResult<BC_CSDLQG_MOPHONGDTO>();
            result = await _BC_CSDLQG_MOPHONG.GetPagedAsync(pagingParams.ToDtoPagingParams(x => true));
            // The using block disposes the context from GetDbContext once the names are filled.
            using (var dbcontext = _repository.GetDbContext<CSDLGIA2Entities>())
            {
                // Top-level areas are loaded once and matched in memory, so naming a page costs
                // one query instead of one per item.
                var listTinh = dbcontext.C_DIA_BAN.Where(x => x.MA_DIA_BAN_CHA == null).ToList();
                if (result.Items.Count > 0)
                {
                    foreach (var item in result.Items)
                    {
                        if (!String.IsNullOrEmpty(item.Ma_Tinh))
                            item.TENTINH = listTinh.Find(x => x.MA_TINH == item.Ma_Tinh).TEN_DIA_BAN;
                    }
                }
            }
            return result;
        }
        [HttpGet]
        public HttpResponseMessage GetFileById(int Id)
        {
            var result = new HttpResponseMessage(HttpStatusCode.OK);
            try
            {
                using (var dbcontext = _repository.GetDbContext<CSDLGIA2Entities>())
                {
                    // SingleOrDefault throws on duplicates and gives null when none match. Both
                    // the record and its area must exist, and the area is matched on MA_DIA_BAN
                    // here, not on MA_TINH as in the paging method.
                    var FileRecord = dbcontext.BC_CSDLQG_MOPHONG.Where(x => x.Id == Id).SingleOrDefault();
                    var tenTinh = dbcontext.C_DIA_BAN.Where(x => x.MA_DIA_BAN == FileRecord.Ma_Tinh).SingleOrDefault().TEN_DIA_BAN;
                    result = new HttpResponseMessage(HttpStatusCode.OK)
                    {
                        Content = new ByteArrayContent(FileRecord.DATA_FILE)
                    };
                    result.Content.Headers.ContentDisposition = new ContentDispositionHeaderValue("attachment")
                    {
                        FileName = FileRecord.Thang + "-" + FileRecord.Nam + "-" + tenTinh + ".xlsx"
                    };
                    // The type is a generic binary type, so the .xlsx extension in the file name
                    // is what marks it as a spreadsheet for the client.
                    result.Content.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream");
                    return result;
                }
            }
            catch (Exception ex)
            {
                // A bare throw passes the exception to the caller with its stack trace intact.
                throw;
            }
            return result;
        }
        #endregion
    }
}
