/*
 * Serves one kind of price decision whose price rows come in two tables: type 1 rows, from the
 * sheet marked "DTBH", and type 2 rows, from the sheet marked "TGX". GetFileTemplate builds the
 * Excel template with dropdown lists. GetDataFromFileImport and GetData parse a filled template
 * into DTOs that carry per-row error flags, and Create and Update save a decision inside a service
 * transaction. GetDienTichBHTrongGiuXebyId and the two paged lookups read the data back. The two
 * in-memory lists listDonViTinh and listHangCho are shared by every step: the template writes
 * their entries as "id-text", the import splits that text on '-' back to an id, and the read
 * actions turn stored ids back into display text.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Context.Commons;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.CSDLGIA.Data.Dto.Common;
using ZALVATIA.CSDLGIA.Services.BangGiaQuyetDinh;
using ZALVATIA.CSDLGIA.Services.GiaHangHoaDichVu;
using ZALVATIA.CSDLGIA.Services.HHDVNhaNuocDinhGia;
using ZALVATIA.CSDLGIA.Services.Helper;
using ZALVATIA.CSDLGIA.Services.WebAPI.Authorization;
using ZALVATIA.CSDLGIA.Services.WebAPI.Base;
using ZALVATIA.CSDLGIA.Services.WebAPI.Models;
using ZALVATIA.Utils.Repository;
using OfficeOpenXml;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.Entity;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using System.Web;
using System.Web.Http;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Controllers
{
    /// <summary>
    /// The authorization attribute applies to every action in the class; the template download and
    /// the two paged lookups also carry AllowAnonymous.
    /// </summary>
    [CustomAuthorize]
    public class DienTichBHTrongGiuXeController : BaseController
    {
        private readonly IThongKeTruyCapService _ThongKeTruyCapService;
        private readonly IBangGiaQuyetDinhService _BangGiaQuyetDinhService;
        /// <summary>
        /// Used only by GetData, which needs the raw database context to read the current maximum
        /// row ids of both price tables.
        /// </summary>
        private readonly IRepository _repository;
        private readonly IDienTichBHTrongGiuXeService _DienTichBHTrongGiuXeService;
        /// <summary>
        /// All four dependencies are injected, and each is used unchanged for the life of the
        /// controller instance.
        /// </summary>
        public DienTichBHTrongGiuXeController(
            IBangGiaQuyetDinhService BangGiaQuyetDinhService,
            IRepository<int> repository,  IThongKeTruyCapService thongKeTruyCapService,IDienTichBHTrongGiuXeService DienTichBHTrongGiuXeService)
        {
            _ThongKeTruyCapService = thongKeTruyCapService;
            _BangGiaQuyetDinhService = BangGiaQuyetDinhService;
            _repository = repository;
            _DienTichBHTrongGiuXeService = DienTichBHTrongGiuXeService;
        }
        /// <summary>
        /// Unit ids must stay stable. The template offers entries such as "3-m2/tháng", the import
        /// stores the number before '-', and the read actions map that number back here, so
        /// renumbering an entry changes the meaning of rows already stored.
        /// </summary>
        List<Select2ItemData> listDonViTinh = new List<Select2ItemData>
        {
            new Select2ItemData { id = 1, text = "m2/ngày" },
            new Select2ItemData { id = 2, text = "xe/lượt" },
            new Select2ItemData { id = 3, text = "m2/tháng" },
            new Select2ItemData { id = 4, text = "gian/tháng" },
            new Select2ItemData { id = 5, text = "đồng/hộ/ngày" },
            new Select2ItemData { id = 6, text = "ngày/xe" },
            new Select2ItemData { id = 7, text = "con/ngày" },
            new Select2ItemData { id = 8, text = "đồng/lượt" },
            new Select2ItemData { id = 9, text = "xe/tháng" }
        };

        /// <summary>
        /// Same id contract as listDonViTinh. The template's hidden sheet lists these as "1-Cấp I",
        /// "2-Cấp II" and "3-Đầu mối", and the import keeps only the leading number as HANG_CHO_ID.
        /// </summary>
        List<Select2ItemData> listHangCho = new List<Select2ItemData>
        {
            new Select2ItemData { id = 1, text = "Cấp I" },
            new Select2ItemData { id = 2, text = "Cấp II" },
            new Select2ItemData { id = 3, text = "Đầu mối" }
        };
        /// <summary>
        /// Returns the controller's own list instance rather than a copy, so the ids a client sees
        /// are exactly the ones the import and the lookups use.
        /// </summary>
        [HttpGet]
        public List<Select2ItemData> GetDonViTinh()
        {
            return listDonViTinh;
        }
        [HttpPost]
        public async Task CreateDienTichBHTrongGiuXe(BangGiaQuyetDinhFormDTO<DienTichBHTrongGiuXeDTO> model)
        {
            // The service call and the commit share one transaction. If CreateDienTichBHTrongGiuXe
            // throws, Commit is skipped and the using block disposes the transaction uncommitted.
            using (var trans = _DienTichBHTrongGiuXeService.BeginTransaction())
            {
                // The current user's id is passed down so the service can record who created the
                // decision.
                var userId = CurrentUser.UserId;

                await _DienTichBHTrongGiuXeService.CreateDienTichBHTrongGiuXe(model, userId);
                trans.Commit();
            }
        }
        [HttpPut]
        public async Task UpdateDienTichBHTrongGiuXe(int id, BangGiaQuyetDinhFormDTO<DienTichBHTrongGiuXeDTO> model)
        {
            // Same pattern as create: if the service update throws, the transaction is disposed
            // without Commit.
            using (var trans = _DienTichBHTrongGiuXeService.BeginTransaction())
            {
                var userId = CurrentUser.UserId;

                await _DienTichBHTrongGiuXeService.UpdateDienTichBHTrongGiuXe(id, model, userId);
                trans.Commit();
            }
        }
        /// <summary>
        /// Builds the edit form for one decision. It loads the header mapped to the form DTO, fills
        /// the decision-type name, attaches the stored file if there is one, then appends the type
        /// 1 rows followed by the type 2 rows and resolves their unit and market-class ids to text.
        /// </summary>
        [HttpGet]
        public async Task<BangGiaQuyetDinhFormDTO<DienTichBHTrongGiuXeDTO>> GetDienTichBHTrongGiuXebyId(int id)
        {
            var data = new BangGiaQuyetDinhFormDTO<DienTichBHTrongGiuXeDTO>();
            data = await _BangGiaQuyetDinhService.FindAsync<BangGiaQuyetDinhFormDTO<DienTichBHTrongGiuXeDTO>>(x => x.BANGGIA_QUYETDINH_ID == id);
            // The stored numeric decision type is cast to int and turned into its display name by
            // LoaiQuyetDinh.GetTenLoaiQD.
            data.TEN_LOAI_QUYET_DINH = (LoaiQuyetDinh.GetTenLoaiQD((int)data.LOAI_QUYET_DINH));
            // The file table's key is compared as int? to match the nullable column. When no file
            // row exists, DATA_FILE and TEN_FILE keep their defaults.
            var dataFile = await _BangGiaQuyetDinhService.FindAsync<D_BANGGIA_FILE, FileDTO>(x => x.BANGGIA_QUYETDINH_ID == (int?)id);
            if (dataFile != null)
            {
                data.DATA_FILE = dataFile.DATA_FILE;
                data.TEN_FILE = dataFile.TEN_FILE;
            }
            //DM bang gia
            var dataBangGiaDTBH = await _DienTichBHTrongGiuXeService.GetDuLieuBangGia(id, 1);
            // The second argument selects the table: 1 matches LOAI_BANG_GIA = 1 set by the import
            // for the DTBH sheet, and 2 matches the TGX sheet. Concat keeps all type 1 rows ahead
            // of the type 2 rows.
            var dataBangGiaTGX = await _DienTichBHTrongGiuXeService.GetDuLieuBangGia(id, 2);

            data.ListBangGia = dataBangGiaDTBH.Concat(dataBangGiaTGX).ToList();
            foreach (var item in data.ListBangGia)
            {
                if (item.DON_VI_TINH_ID != null)
                {
                    // A DON_VI_TINH_ID that is not in listDonViTinh leaves the text null.
                    item.DON_VI_TINH_TEXT = listDonViTinh.Find(x => x.id == item.DON_VI_TINH_ID)?.text;
                }
                if (item.HANG_CHO_ID != null)
                {
                    // A HANG_CHO_ID that is not in listHangCho leaves the text null.
                    item.HANG_CHO_TEXT = listHangCho.Find(x => x.id == item.HANG_CHO_ID)?.text;
                }
            }
            return data;
        }
        /// <summary>
        /// Paged lookup over the type 1 table. Each call first bumps the shared access counter,
        /// then applies a visibility filter that depends on whether a user is signed in, and
        /// finally fills the unit and market-class text on the returned page only.
        /// </summary>
        [HttpPost]
        [AllowAnonymous]
        public async Task<PagingResult<DienTichBHTrongGiuXeDTO>> GetPageTraCuuBangGiaDTBH(PagingParams<DienTichBHTrongGiuXeAdvanceSearch, D_DULIEU_BANGGIA_DTBH, DienTichBHTrongGiuXeDTO> pagingParams)
        {
            PagingResult<DienTichBHTrongGiuXeDTO> data = new PagingResult<DienTichBHTrongGiuXeDTO>();
            // Both lookups in this controller count against the same key "DTBHTGX". The first call
            // creates the counter record and later calls update it.
            var thongkeTruyCap = _ThongKeTruyCapService.Find<TK_LUOT_TRUY_CAP, ThongKeTruyCapDTO>(x => x.LOAI_DICH_VU == "DTBHTGX");
            if (thongkeTruyCap == null)
            {
                _ThongKeTruyCapService.CreateThongKeTruyCap("DTBHTGX", thongkeTruyCap);
            }
            else
            {
                _ThongKeTruyCapService.UpdateThongKeTruyCap(thongkeTruyCap.ID, thongkeTruyCap);
            }

            // A UserId above zero is the test for a signed-in caller; an anonymous caller falls
            // through to the public-only filter.
            if (CurrentUser.UserId > 0)
            {
                int donViId = CurrentUser.DonViId;
                // A signed-in user sees public rows plus their own unit's non-public rows. With
                // donViId 5, a row whose TrangThaiCongKhai is false and DON_VI_ID is 5 is
                // returned, the same row with DON_VI_ID 7 is not, and a null TrangThaiCongKhai
                // counts as not public.
                data = await _DienTichBHTrongGiuXeService.GetPagedAsync(pagingParams.ToDtoPagingParams(x => x.TrangThaiCongKhai == true || (x.TrangThaiCongKhai != true && x.DON_VI_ID == donViId)));
            }
            else
            {
                data = await _DienTichBHTrongGiuXeService.GetPagedAsync(pagingParams.ToDtoPagingParams(x => x.TrangThaiCongKhai == true));
            }
            // Only the items on the current page are enriched; an empty page returns unchanged.
            if (data.Items.Count > 0)
            {
                foreach (var item in data.Items)
                {
                    if (item.DON_VI_TINH_ID != null)
                    {
                        item.DON_VI_TINH_TEXT = listDonViTinh.Find(x => x.id == item.DON_VI_TINH_ID)?.text;
                    }
                    if (item.HANG_CHO_ID != null)
                    {
                        item.HANG_CHO_TEXT = listHangCho.Find(x => x.id == item.HANG_CHO_ID)?.text;
                    }
                }
            }
            return data;
        }
        /// <summary>
        /// Paged lookup over the type 2 table, with the same counter key and enrichment as the type
        /// 1 lookup. Visibility here is decided by TRANG_THAI == 1 instead of the TrangThaiCongKhai
        /// flag.
        /// </summary>
        [HttpPost]
        [AllowAnonymous]
        public async Task<PagingResult<DienTichBHTrongGiuXeDTO>> GetPageTraCuuBangGiaTGX(PagingParams<DienTichBHTrongGiuXeAdvanceSearch, D_DULIEU_BANGGIA_TGX, DienTichBHTrongGiuXeDTO> pagingParams)
        {
            PagingResult<DienTichBHTrongGiuXeDTO> data = new PagingResult<DienTichBHTrongGiuXeDTO>();
            var thongkeTruyCap = _ThongKeTruyCapService.Find<TK_LUOT_TRUY_CAP, ThongKeTruyCapDTO>(x => x.LOAI_DICH_VU == "DTBHTGX");
            if (thongkeTruyCap == null)
            {
                _ThongKeTruyCapService.CreateThongKeTruyCap("DTBHTGX", thongkeTruyCap);
            }
            else
            {
                _ThongKeTruyCapService.UpdateThongKeTruyCap(thongkeTruyCap.ID, thongkeTruyCap);
            }

            if (CurrentUser.UserId > 0)
            {
                int donViId = CurrentUser.DonViId;
                // The entity and DTO types are given explicitly because this table differs from
                // the one the service's default GetPagedAsync overload targets above. Signed-in
                // users also see their own unit's rows when TRANG_THAI is not 1.
                data = await _DienTichBHTrongGiuXeService.GetPagedAsync<D_DULIEU_BANGGIA_TGX, DienTichBHTrongGiuXeDTO>(pagingParams.ToDtoPagingParams(x => x.TRANG_THAI == 1 || (x.TRANG_THAI != 1 && x.DON_VI_ID == donViId)));
            }
            else
            {
                data = await _DienTichBHTrongGiuXeService.GetPagedAsync<D_DULIEU_BANGGIA_TGX, DienTichBHTrongGiuXeDTO>(pagingParams.ToDtoPagingParams(x => x.TRANG_THAI == 1));
            }
            if (data.Items.Count > 0)
            {
                foreach (var item in data.Items)
                {
                    if (item.DON_VI_TINH_ID != null)
                    {
                        item.DON_VI_TINH_TEXT = listDonViTinh.Find(x => x.id == item.DON_VI_TINH_ID)?.text;
                    }
                    if (item.HANG_CHO_ID != null)
                    {
                        item.HANG_CHO_TEXT = listHangCho.Find(x => x.id == item.HANG_CHO_ID)?.text;
                    }
                }
            }
            return data;
        }
        /// <summary>
        /// The uploaded bytes are written to disk first, because GetData reads the workbook from a
        /// file path rather than from memory.
        /// </summary>
        [HttpPost]
        public async Task<DataPriceConfigurationDTO<DienTichBHTrongGiuXeDTO>> GetDataFromFileImport(BangGiaQuyetDinhFormDTO<DienTichBHTrongGiuXeDTO> model)
        {
            DataPriceConfigurationDTO<DienTichBHTrongGiuXeDTO> result = new DataPriceConfigurationDTO<DienTichBHTrongGiuXeDTO>();

            string tenFile = string.Empty;
            // SaveFile receives the raw bytes and file name, and the path it returns is joined to
            // the upload root below.
            string savePath = FileHelper.SaveFile(model.DATA_FILE_IMPORT, model.TEN_FILE_IMPORT, null);
            string rootUploadFolder = ConfigurationManager.AppSettings["FileUploadPath"];
            // A relative FileUploadPath setting such as "~/Uploads" is resolved against the web
            // application through Server.MapPath; an absolute setting is used as is.
            if (!Path.IsPathRooted(rootUploadFolder))
                rootUploadFolder = System.Web.HttpContext.Current.Server.MapPath(rootUploadFolder);

            string serverPath = Path.Combine(rootUploadFolder, savePath);

            return await GetData(serverPath);
        }

        /// <summary>
        /// Public so it can be called directly, but NonAction keeps Web API from routing to it.
        /// Rows that fail to parse are still returned with isError set, so the caller can list
        /// them. soBanGhi counts only rows without errors, while tongSoBanGhi counts every row read
        /// across both sheets.
        /// </summary>
        [NonAction]
        public async Task<DataPriceConfigurationDTO<DienTichBHTrongGiuXeDTO>> GetData(string filePath)
        {
            DataPriceConfigurationDTO<DienTichBHTrongGiuXeDTO> result = new DataPriceConfigurationDTO<DienTichBHTrongGiuXeDTO>();
            result.ListDataPriceConfiguration = new List<DienTichBHTrongGiuXeDTO>();
            using (ExcelPackage excelPackage = new ExcelPackage(new FileInfo(filePath)))
            {
                ////Doc du lieu tu file excel
                var currentSheetDtbh = excelPackage.Workbook.Worksheets[1]; //get the worksheet in excelfile
                var currentSheetTgx = excelPackage.Workbook.Worksheets[2]; //get the worksheet in excelfile
                CSDLGIA2Entities db = _repository.GetDbContext<CSDLGIA2Entities>();
                int DULIEU_BANGGIA_ID_DTBH = 0;
                int DULIEU_BANGGIA_ID_TGX = 0;

                //// lay mã dia bàn
                string madiaban = CurrentUser.MaDiaBan;
                // The (int?) cast lets Max return null on an empty table, which becomes 0 instead
                // of raising an exception. New rows then continue numbering from the current
                // maximum of each table separately.
                DULIEU_BANGGIA_ID_DTBH = db.D_DULIEU_BANGGIA_DTBH.Max(x => (int?)x.DULIEU_BANGGIA_ID) ?? 0;
                DULIEU_BANGGIA_ID_TGX = db.D_DULIEU_BANGGIA_TGX.Max(x => (int?)x.DULIEU_BANGGIA_ID) ?? 0;

                bool iserror_form = false;
                // Both sheets must carry their marker in F1, "DTBH" on the first and "TGX" on the
                // second, with an exact case-sensitive match. Otherwise no rows are read and only
                // the error message is returned.
                if (currentSheetDtbh.Cells["F1"].Value == null || currentSheetTgx.Cells["F1"].Value == null)
                {
                    iserror_form = true;
                }
                else
                {
                    string form_dtbh = currentSheetDtbh.Cells["F1"].Value.ToString();
                    string form_tgx = currentSheetTgx.Cells["F1"].Value.ToString();
                    if (form_dtbh != "DTBH" || form_tgx != "TGX")
                    {
                        iserror_form = true;
                    }
                }
                if (!iserror_form)
                {
                    try
                    {
                        // Data starts at row 4, below the headers and the row 3 cells that the
                        // template annotates. Reading stops at the first row where both column B
                        // and column C are empty, so rows after a blank gap are never read.
                        int rowIndex_dtbh = 4;
                        while (
                           currentSheetDtbh.Cells[rowIndex_dtbh, 2].Value != null ||
                           currentSheetDtbh.Cells[rowIndex_dtbh, 3].Value != null
                           )
                        {
                            DienTichBHTrongGiuXeDTO item = new DienTichBHTrongGiuXeDTO();
                            try
                            {
                                // A cell that is empty after trimming is treated as not filled in:
                                // the field stays unset and the row is not marked as an error.
                                if (currentSheetDtbh.Cells[rowIndex_dtbh, 2].Value != null && currentSheetDtbh.Cells[rowIndex_dtbh, 2].Value.ToString().Trim() != "")
                                {
                                    try
                                    {
                                        // The dropdown value "2-Cấp II" splits to "2", which gives
                                        // HANG_CHO_ID 2. A bare "2" also works, while text with a
                                        // non-numeric prefix makes Convert throw and marks the row
                                        // as an error.
                                        string[] loaiHangCho = currentSheetDtbh.Cells[rowIndex_dtbh, 2].Value.ToString().Trim().Split('-');
                                        item.HANG_CHO_ID = Convert.ToInt32(loaiHangCho[0]);
                                    }
                                    catch
                                    {
                                        item.isError = true;
                                    }

                                }
                                if (currentSheetDtbh.Cells[rowIndex_dtbh, 3].Value != null && currentSheetDtbh.Cells[rowIndex_dtbh, 3].Value.ToString().Trim() != "")
                                {
                                    try
                                    {
                                        // The price text is parsed by Convert.ToDecimal using the
                                        // server's current culture, so the accepted decimal
                                        // separator follows that culture.
                                        item.DON_GIA_THEO_LOAI_CHO = Convert.ToDecimal(currentSheetDtbh.Cells[rowIndex_dtbh, 3].Value.ToString().Trim());
                                    }
                                    catch
                                    {
                                        item.isError = true;
                                    }

                                }
                                // LOAI_BANG_GIA 1 is the value GetDienTichBHTrongGiuXebyId later
                                // passes to GetDuLieuBangGia to read these rows back.
                                item.LOAI_BANG_GIA = 1;
                                item.MA_DIA_BAN = madiaban;
                                // Ids follow the sheet row. With a current maximum of 120, row 4
                                // gets 121 and row 5 gets 122.
                                item.DULIEU_BANGGIA_ID = DULIEU_BANGGIA_ID_DTBH + rowIndex_dtbh - 3;

                                // Only rows without a parse error count toward soBanGhi, but every
                                // row is added to the list.
                                if (!item.isError)
                                {
                                    result.soBanGhi++;
                                }
                                result.ListDataPriceConfiguration.Add(item);
                                rowIndex_dtbh++;
                            }
                            catch (Exception ex)
                            {
                                // Any other failure still records the row as an error and advances
                                // the row index. Without the advance, the while condition would
                                // test the same row again forever.
                                var innerException = ex.InnerException;
                                item.isError = true;
                                result.ListDataPriceConfiguration.Add(item);
                                rowIndex_dtbh++;
                            }

                        }
                        // Row count for the DTBH sheet. If the loop stops at row 9, rows 4 to 8
                        // were read and the count is 5.
                        result.tongSoBanGhi = rowIndex_dtbh - 4;

                        // TGX sheet columns: B is the area text, C the vehicle type ("id-text"), D
                        // the price and E the unit ("id-text"). The loop stop rule looks only at
                        // columns B and C.
                        int rowIndex_tgx = 4;
                        while (
                           currentSheetTgx.Cells[rowIndex_tgx, 2].Value != null ||
                           currentSheetTgx.Cells[rowIndex_tgx, 3].Value != null
                           )
                        {
                            DienTichBHTrongGiuXeDTO item = new DienTichBHTrongGiuXeDTO();
                            try
                            {
                                if (currentSheetTgx.Cells[rowIndex_tgx, 2].Value != null && currentSheetTgx.Cells[rowIndex_tgx, 2].Value.ToString().Trim() != "")
                                {
                                    try
                                    {
                                        // The area is stored as trimmed free text with no lookup.
                                        item.KHU_VUC_TGX = currentSheetTgx.Cells[rowIndex_tgx, 2].Value.ToString().Trim();
                                    }
                                    catch
                                    {
                                        item.isError = true;
                                    }

                                }
                                if (currentSheetTgx.Cells[rowIndex_tgx, 3].Value != null && currentSheetTgx.Cells[rowIndex_tgx, 3].Value.ToString().Trim() != "")
                                {
                                    try
                                    {
                                        string[] loaiHangCho = currentSheetTgx.Cells[rowIndex_tgx, 3].Value.ToString().Trim().Split('-');
                                        // The vehicle type code is kept as the string before the
                                        // first '-', matching the "id-text" entries that
                                        // GetFileTemplate writes into ListData column B.
                                        item.MA_LOAI_XE = loaiHangCho[0];
                                    }
                                    catch
                                    {
                                        item.isError = true;
                                    }

                                }
                                if (currentSheetTgx.Cells[rowIndex_tgx, 4].Value != null && currentSheetTgx.Cells[rowIndex_tgx, 4].Value.ToString().Trim() != "")
                                {
                                    try
                                    {
                                        item.GIA = Convert.ToDecimal(currentSheetTgx.Cells[rowIndex_tgx, 4].Value.ToString().Trim());
                                    }
                                    catch
                                    {
                                        item.isError = true;
                                    }

                                }
                                if (currentSheetTgx.Cells[rowIndex_tgx, 5].Value != null && currentSheetTgx.Cells[rowIndex_tgx, 5].Value.ToString().Trim() != "")
                                {
                                    try
                                    {
                                        string[] loaiHangCho = currentSheetTgx.Cells[rowIndex_tgx, 5].Value.ToString().Trim().Split('-');
                                        // Like the market class on the first sheet, only the
                                        // leading number of the "id-text" unit entry is kept as
                                        // DON_VI_TINH_ID.
                                        item.DON_VI_TINH_ID = Convert.ToInt32(loaiHangCho[0]);
                                    }
                                    catch
                                    {
                                        item.isError = true;
                                    }

                                }
                                item.LOAI_BANG_GIA = 2;
                                item.MA_DIA_BAN = madiaban;
                                // Numbering here starts from the TGX table's own maximum,
                                // independent of the ids given to DTBH rows.
                                item.DULIEU_BANGGIA_ID = DULIEU_BANGGIA_ID_TGX + rowIndex_tgx - 3;

                                if (!item.isError)
                                {
                                    result.soBanGhi++;
                                }
                                result.ListDataPriceConfiguration.Add(item);
                                rowIndex_tgx++;
                            }
                            catch (Exception ex)
                            {
                                var innerException = ex.InnerException;
                                item.isError = true;
                                result.ListDataPriceConfiguration.Add(item);
                                rowIndex_tgx++;
                            }

                        }
                        // Save writes the package back to the uploaded file at filePath.
                        excelPackage.Save();
                        // The TGX row count is added to the DTBH count, so tongSoBanGhi covers
                        // both sheets.
                        result.tongSoBanGhi += rowIndex_tgx - 4;
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }

                }
                else
                {
                    // The form-error path leaves ListDataPriceConfiguration empty and both
                    // counters at zero.
                    result.iserror = true;
                    result.errormess = "Mẫu import dữ liệu không đúng. Vui lòng chọn đúng file mẫu.";
                }
            }

            return result;
        }
        /// <summary>
        /// Builds the import template from the base file "dientichbhtronggiuxe.xlsx". It adds a
        /// hidden ListData sheet with the dropdown sources, attaches list and type validations to
        /// the data rows of both sheets, protects all three sheets and streams the result back. The
        /// base file on disk is only read and never saved.
        /// </summary>
        [AllowAnonymous]
        [HttpGet]
        public async Task<HttpResponseMessage> GetFileTemplate()
        {
            string rootUploadFolder = ConfigurationManager.AppSettings["FileTemplatePath"];
            if (!Path.IsPathRooted(rootUploadFolder))
                rootUploadFolder = System.Web.HttpContext.Current.Server.MapPath(rootUploadFolder);
            string serverPath = Path.Combine(rootUploadFolder, "dientichbhtronggiuxe.xlsx");
            // Only vehicle types with TRANG_THAI == 1 are offered in the template's vehicle
            // dropdown.
            var listLoaiXe = await _DienTichBHTrongGiuXeService.Filter<C_LOAI_XE, LoaiXeDTOSelect>
                                (x => x.TRANG_THAI == 1).OrderBy(x => true).ToListAsync();
            using (ExcelPackage excelPackage = new ExcelPackage(new FileInfo(serverPath)))
            {
                var currentSheetDtbh = excelPackage.Workbook.Worksheets[1]; //get the worksheet in excelfile
                var currentSheetTgx = excelPackage.Workbook.Worksheets[2]; //get the worksheet in excelfile

                // Added after the two data sheets, so the DTBH and TGX sheets keep positions 1 and
                // 2, which GetData relies on.
                var wslistData = excelPackage.Workbook.Worksheets.Add("ListData");

                // The row 3 header cells of each sheet receive a warning text, either "choose from
                // data" or "numbers only", under the rule name "TH".
                var LoaiDTBH = currentSheetDtbh.Cells["B3"];
                var DonGia = currentSheetDtbh.Cells["C3"];
                //validate
                string strWaitingForImport = "Chỉ được phép chọn dữ liệu";
                string strWaitingForImport_Number = "Chỉ được phép nhập số";
                string ruleName = "TH"; //ten rule
                ValidateExcel.GetWarning(currentSheetDtbh, LoaiDTBH, strWaitingForImport, ruleName);
                ValidateExcel.GetWarning(currentSheetDtbh, DonGia, strWaitingForImport_Number, ruleName);
                var LoaiXeTGX = currentSheetTgx.Cells["C3"];
                var GiaTGX = currentSheetTgx.Cells["D3"];
                var DVTTGX = currentSheetTgx.Cells["E3"];
                ValidateExcel.GetWarning(currentSheetTgx, LoaiXeTGX, strWaitingForImport, ruleName);
                ValidateExcel.GetWarning(currentSheetTgx, GiaTGX, strWaitingForImport_Number, ruleName);
                ValidateExcel.GetWarning(currentSheetTgx, DVTTGX, strWaitingForImport, ruleName);

                // Set width list data
                for (int i = 2; i <= 6; i+=2)
                {
                    wslistData.Column(i).Width = 40;
                    wslistData.Column(i).Style.WrapText = true;
                    wslistData.Column(i).Style.WrapText = true;
                }
                // Danh sách dữ liệu
                for (int i = 1; i <= (listLoaiXe.Count() + 1); i++)
                {
                    if (i == 1)
                    {
                        wslistData.Cells[$"B{i}"].Value = "Danh sách loại xe";
                        ValidateExcel.GetColor(wslistData, wslistData.Cells[$"B{i}"].Address);
                    }
                    else
                    {
                        // This "id-text" form is what GetData splits on '-' to recover the id.
                        wslistData.Cells[$"B{i}"].Value = listLoaiXe[i - 2].id+ "-"+listLoaiXe[i - 2].text;
                    }
                }
                for (int i = 1; i <= (listDonViTinh.Count() + 1); i++)
                {
                    if (i == 1)
                    {
                        wslistData.Cells[$"D{i}"].Value = "Danh sách đơn vị tính";
                        ValidateExcel.GetColor(wslistData, wslistData.Cells[$"D{i}"].Address);
                    }
                    else
                    {
                        wslistData.Cells[$"D{i}"].Value = listDonViTinh[i - 2].id+"-"+ listDonViTinh[i - 2].text;
                    }
                }
                for (int i = 1; i <= (listHangCho.Count() + 1); i++)
                {
                    if (i == 1)
                    {
                        wslistData.Cells[$"E{i}"].Value = "Loại hạng chợ";
                        ValidateExcel.GetColor(wslistData, wslistData.Cells[$"E{i}"].Address);
                    }
                    else
                    {
                        wslistData.Cells[$"E{i}"].Value = listHangCho[i - 2].id + "-" + listHangCho[i - 2].text;
                    }
                }

                // Ranges cover the entries without the title row. The 9 units give
                // ListData!$D$2:$D$10 and the 3 market classes give $E$2:$E$4.
                var dataValidationExcelFormulaLoaiXe = $"ListData!{wslistData.Cells["$B$2"].Address}:{wslistData.Cells[$"$B${listLoaiXe.Count() + 1}"].Address}";
                var dataValidationExcelFormulaDonViTinh = $"ListData!{wslistData.Cells["$D$2"].Address}:{wslistData.Cells[$"$D${listDonViTinh.Count() + 1}"].Address}";
                var dataValidationExcelFormulaHangCho = $"ListData!{wslistData.Cells["$E$2"].Address}:{wslistData.Cells[$"$E${listHangCho.Count() + 1}"].Address}";
                // Missing SO_DONG_EXCEL_MAU falls back to "0", and then no row gets validation. A
                // value of 504 prepares rows 4 to 503. A non-numeric value makes int.Parse throw.
                int sodongexcel = int.Parse(SystemParamterService.GetValue("SO_DONG_EXCEL_MAU") ?? "0");
                for (int i = 4; i < sodongexcel; i++)
                {
                    using (var cell = currentSheetDtbh.Cells[$"A{i}"])
                    {
                        ValidateExcel.GetDataValidation(currentSheetDtbh, cell.Address, "text");
                    }
                    using (var cell = currentSheetDtbh.Cells[$"B{i}"])
                    {
                        // Column B of the DTBH sheet draws its choices from the market-class list.
                        // This is the column GetData parses into HANG_CHO_ID, and a value outside
                        // the list is rejected with a stop-style error.
                        var validationdtbh = currentSheetDtbh.DataValidations.AddListValidation(cell.Address);
                        validationdtbh.Formula.ExcelFormula = dataValidationExcelFormulaHangCho;
                        validationdtbh.ShowErrorMessage = true;
                        validationdtbh.ErrorStyle = OfficeOpenXml.DataValidation.ExcelDataValidationWarningStyle.stop;
                        validationdtbh.Error = "Vui lòng chọn dữ liệu từ danh sách";
                        ValidateExcel.GetDataValidation(currentSheetDtbh, cell.Address, "category");
                    }
                    using (var cell = currentSheetDtbh.Cells[$"C{i}"])
                    {
                        // Column C is marked as a number, matching the price GetData reads from
                        // this column into DON_GIA_THEO_LOAI_CHO.
                        ValidateExcel.GetDataValidation(currentSheetDtbh, cell.Address, "number");
                    }
                    using (var cell = currentSheetDtbh.Cells[$"D{i}"])
                    {
                        ValidateExcel.GetDataValidation(currentSheetDtbh, cell.Address, "text");
                    }
                    using (var cell = currentSheetDtbh.Cells[$"E{i}"])
                    {
                        ValidateExcel.GetDataValidation(currentSheetDtbh, cell.Address, "number");
                    }
                    using (var cell = currentSheetDtbh.Cells[$"F{i}"])
                    {
                        ValidateExcel.GetDataValidation(currentSheetDtbh, cell.Address, "number");
                    }
                    using (var cell = currentSheetDtbh.Cells[$"G{i}"])
                    {
                        // Column G gets the unit dropdown, although GetData reads only columns B
                        // and C of this sheet.
                        var validationDonViTinhDtbh = currentSheetDtbh.DataValidations.AddListValidation(cell.Address);
                        validationDonViTinhDtbh.Formula.ExcelFormula = dataValidationExcelFormulaDonViTinh;
                        validationDonViTinhDtbh.ShowErrorMessage = true;
                        validationDonViTinhDtbh.ErrorStyle = OfficeOpenXml.DataValidation.ExcelDataValidationWarningStyle.stop;
                        validationDonViTinhDtbh.Error = "Vui lòng chọn dữ liệu từ danh sách";
                        ValidateExcel.GetDataValidation(currentSheetDtbh, cell.Address, "category");
                    }
                    using (var cell = currentSheetTgx.Cells[$"A{i}"])
                    {
                        ValidateExcel.GetDataValidation(currentSheetTgx, cell.Address, "text");
                    }
                    using (var cell = currentSheetTgx.Cells[$"B{i}"])
                    {
                        ValidateExcel.GetDataValidation(currentSheetTgx, cell.Address, "text");
                    }
                    using (var cell = currentSheetTgx.Cells[$"C{i}"])
                    {
                        // Column C of the TGX sheet uses the active vehicle types, which are
                        // parsed into MA_LOAI_XE on import.
                        var validationDVT = currentSheetTgx.DataValidations.AddListValidation(cell.Address);
                        validationDVT.Formula.ExcelFormula = dataValidationExcelFormulaLoaiXe;
                        validationDVT.ShowErrorMessage = true;
                        validationDVT.ErrorStyle = OfficeOpenXml.DataValidation.ExcelDataValidationWarningStyle.stop;
                        validationDVT.Error = "Vui lòng chọn dữ liệu từ danh sách";
                        ValidateExcel.GetDataValidation(currentSheetTgx, cell.Address, "category");
                    }

                    using (var cell = currentSheetTgx.Cells[$"D{i}"])
                    {
                        ValidateExcel.GetDataValidation(currentSheetTgx, cell.Address, "number");
                    }
                    using (var cell = currentSheetTgx.Cells[$"E{i}"])
                    {
                        // Column E uses the unit list, which is parsed into DON_VI_TINH_ID on
                        // import.
                        var validationDT = currentSheetTgx.DataValidations.AddListValidation(cell.Address);
                        validationDT.Formula.ExcelFormula = dataValidationExcelFormulaDonViTinh;
                        validationDT.ShowErrorMessage = true;
                        validationDT.ErrorStyle = OfficeOpenXml.DataValidation.ExcelDataValidationWarningStyle.stop;
                        validationDT.Error = "Vui lòng chọn dữ liệu từ danh sách";
                        ValidateExcel.GetDataValidation(currentSheetTgx, cell.Address, "category");
                    }

                }
                // All three sheets are protected and the list sheet is hidden. The dropdown
                // formulas still resolve against the hidden ListData ranges.
                currentSheetTgx.Protection.IsProtected = true;
                currentSheetDtbh.Protection.IsProtected = true;
                wslistData.Protection.IsProtected = true;
                wslistData.Hidden = OfficeOpenXml.eWorkSheetHidden.Hidden;
                // A new GUID per download keeps every generated file name distinct.
                var excelName = $"DienTichBHTrongGiuXe_Template_" + Guid.NewGuid().ToString() + ".xlsx";
                // GetAsByteArray serializes the modified workbook into memory, so the template
                // file on disk stays unchanged.
                var stream = new MemoryStream(excelPackage.GetAsByteArray());
                var result = Request.CreateResponse(HttpStatusCode.OK);
                result.Content = new StreamContent(stream);
                result.Content.Headers.ContentDisposition = new ContentDispositionHeaderValue("attachment");
                result.Content.Headers.ContentDisposition.FileName = excelName;
                result.Content.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream");
                excelPackage.Dispose();
                return result;
            }
        }
    }
}
