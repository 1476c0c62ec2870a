/*
 * Serves a price-frame table through Web API actions: paged lookup, create and update inside a
 * transaction, fetch of one decision with its rows and attached file, and an Excel round trip.
 * GetFileTemplate loads a stored workbook, stamps the marker "KGTMNOXH" into Q50, fills the unit
 * list on the second sheet, adds cell validations and returns it as a download.
 * GetDataFromFileImport saves an uploaded workbook and hands its path to GetData. GetData accepts
 * only a sheet carrying that same marker, and turns each row from row 4 down into a DTO flagged
 * with isError instead of rejecting it. Persistence and queries go through the injected services;
 * GetData alone reads the database context directly, to find the current highest row id.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.CSDLGIA.Data.Dto.Common;
using ZALVATIA.CSDLGIA.Services;
using ZALVATIA.CSDLGIA.Services.WebAPI.Authorization;
using ZALVATIA.CSDLGIA.Services.GiaHangHoaDichVu;
using ZALVATIA.CSDLGIA.Services.WebAPI.Base;
using ZALVATIA.CSDLGIA.Services.WebAPI.Models;
using ZALVATIA.TSNNTT.Data.Context;
using ZALVATIA.Utils.Common;
using ZALVATIA.Utils.Repository;
using ZALVATIA.CSDLGIA.Services.BangGiaQuyetDinh;
using ZALVATIA.CSDLGIA.Services.Helper;
using ZALVATIA.CSDLGIA.Services.KhungGiaThueMuaNhaOXHCV;
using ZALVATIA.Utils.Service.Base;
using OfficeOpenXml.DataValidation;
using OfficeOpenXml;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Web;
using System.Web.Http;
using System.IO;
using System.Collections.Generic;
using System;
using System.Threading.Tasks;
using ZALVATIA.Utils.Service;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Controllers
{
    /// <summary>
    /// CustomAuthorize covers every action here; only GetPageTraCuuBangGia and GetFileTemplate also
    /// carry AllowAnonymous.
    /// </summary>
    [CustomAuthorize()]
    public class KhungGiaThueMuaNhaOXHCVController : BaseController
    {
        /// <summary>
        /// Access-count service, touched once per GetPageTraCuuBangGia call.
        /// </summary>
        private readonly IThongKeTruyCapService _ThongKeTruyCapService;
        /// <summary>
        /// Main service for the price-frame rows: paging, create, update, filtering, the
        /// transaction and unit lookups.
        /// </summary>
        private readonly IKhungGiaThueMuaNhaOXHCVService _svcKhungGiaThueMuaNhaOXHCV;
        /// <summary>
        /// Used only by GetKhungGiaThueMuaNhaOXHCVById, to read the decision header and its
        /// attached file.
        /// </summary>
        private readonly IBangGiaQuyetDinhService _bangGiaQuyetDinhService;
        /// <summary>
        /// Used only by GetData, to obtain the CSDLGIA2Entities context.
        /// </summary>
        private readonly IRepository _repository;
        public KhungGiaThueMuaNhaOXHCVController(IKhungGiaThueMuaNhaOXHCVService svcKhungGiaThueMuaNhaOXHCV
            , IBangGiaQuyetDinhService BangGiaQuyetDinhService, IRepository<int> repository
            , IThongKeTruyCapService thongKeTruyCapService
        )
        {
            _ThongKeTruyCapService = thongKeTruyCapService;
            _svcKhungGiaThueMuaNhaOXHCV = svcKhungGiaThueMuaNhaOXHCV;
            _bangGiaQuyetDinhService = BangGiaQuyetDinhService;
            _repository = repository;
        }

        /// <summary>
        /// Paged lookup whose visible rows depend on the caller, and which also records one access
        /// on each call.
        /// </summary>
        [HttpPost]
        [AllowAnonymous]
        public async Task<PagingResult<KhungGiaThueMuaNhaOXHCVDTO>> GetPageTraCuuBangGia(PagingParams<KhungGiaThueMuaNhaOXHCVAdvanceSearch, D_DULIEU_BANGGIA_KGTNOXH, KhungGiaThueMuaNhaOXHCVDTO> pagingParams)
        {
            // Replaced by the result of whichever branch runs below.
            var result = new PagingResult<KhungGiaThueMuaNhaOXHCVDTO>();
            // A UserId of 0 gets only rows whose TRANG_THAI_QD is 1.
            if (CurrentUser.UserId == 0)
            {
                result = await _svcKhungGiaThueMuaNhaOXHCV
                    .GetPagedAsync(pagingParams.ToDtoPagingParams(x => x.TRANG_THAI_QD == 1));
            }
            else
            {
                // Other callers also see rows of any other status that belong to their own
                // DON_VI_ID; rows of other units stay hidden unless their status is 1.
                var donViId = CurrentUser.DonViId;
                result = await _svcKhungGiaThueMuaNhaOXHCV
                    .GetPagedAsync(pagingParams.ToDtoPagingParams(x => x.TRANG_THAI_QD == 1 || (x.TRANG_THAI_QD != 1 && x.DON_VI_ID == donViId)));
            }
            foreach (var add in result.Items)
            {
            }

            // The counter record is the one whose LOAI_DICH_VU is "KOXHCV"; a missing record is
            // created, an existing one is updated by its ID.
            ThongKeTruyCapDTO ThongKe = _ThongKeTruyCapService.Find<TK_LUOT_TRUY_CAP, ThongKeTruyCapDTO>(x => x.LOAI_DICH_VU == "KOXHCV");
            if (ThongKe == null)
            {
                _ThongKeTruyCapService.CreateThongKeTruyCap("KOXHCV", ThongKe);
            }
            else
            {
                _ThongKeTruyCapService.UpdateThongKeTruyCap(ThongKe.ID, ThongKe);
            }
            return result;
        }

        /// <summary>
        /// Creates a decision and its rows through the service under one transaction, stamped with
        /// the current user's id.
        /// </summary>
        [HttpPost]
        public void CreateKhungGiaThueMuaNhaOXHCV(BangGiaQuyetDinhFormDTO<KhungGiaThueMuaNhaOXHCVDTO> model)
        {
            // Commit is reached only if the service call returns; an exception leaves the using
            // block with the transaction disposed and not committed.
            using (var tran = _svcKhungGiaThueMuaNhaOXHCV.BeginTransaction())
            {
                var userId = CurrentUser.UserId;
                _svcKhungGiaThueMuaNhaOXHCV.CreateKhungGiaThueMuaNhaOXHCV(model, userId);
                tran.Commit();
            }
        }

        /// <summary>
        /// Same transaction pattern as create, but the service updates the record given by id.
        /// </summary>
        [HttpPut]
        public void UpdateKhungGiaThueMuaNhaOXHCV(int id, BangGiaQuyetDinhFormDTO<KhungGiaThueMuaNhaOXHCVDTO> model)
        {
            using (var tran = _svcKhungGiaThueMuaNhaOXHCV.BeginTransaction())
            {
                var userId = CurrentUser.UserId;
                _svcKhungGiaThueMuaNhaOXHCV.UpdateKhungGiaThueMuaNhaOXHCV(id, model, userId);
                tran.Commit();
            }
        }

        /// <summary>
        /// Assembles the edit form for one decision: the header, the attached file if there is one,
        /// and all its price rows.
        /// </summary>
        [HttpGet]
        public BangGiaQuyetDinhFormDTO<KhungGiaThueMuaNhaOXHCVDTO> GetKhungGiaThueMuaNhaOXHCVById(int id)
        {
            var result = new BangGiaQuyetDinhFormDTO<KhungGiaThueMuaNhaOXHCVDTO>();
            // The empty object made just above is discarded; the form comes from the decision
            // whose BANGGIA_QUYETDINH_ID equals id.
            result = _bangGiaQuyetDinhService.Find<BangGiaQuyetDinhFormDTO<KhungGiaThueMuaNhaOXHCVDTO>>(x => x.BANGGIA_QUYETDINH_ID == id);
            // The attached file is optional; without one, DATA_FILE and TEN_FILE keep whatever the
            // header lookup gave them.
            var file = _bangGiaQuyetDinhService.Find<D_BANGGIA_FILE, FileDTO>(x => x.BANGGIA_QUYETDINH_ID == id);
            if (file!=null)
            {
                result.DATA_FILE = file.DATA_FILE;
                result.TEN_FILE = file.TEN_FILE;

            }
            // Rows are selected by the header's own BANGGIA_QUYETDINH_ID and materialized with
            // ToList, so the loop below edits the objects that are returned.
            result.ListBangGia = _svcKhungGiaThueMuaNhaOXHCV.Filter<KhungGiaThueMuaNhaOXHCVDTO>(x => x.BANGGIA_QUYETDINH_ID == result.BANGGIA_QUYETDINH_ID).ToList();
            foreach (var item in result.ListBangGia)
            {
                // Each row gets a new random IdU4 on every call; rows built by GetData get a
                // position-based IdU4 from ToGuid instead.
                item.IdU4 = Guid.NewGuid();
            }
            return result;
        }

        /// <summary>
        /// Import preview: stores the uploaded bytes, works out where they landed and parses them;
        /// nothing is written to the price tables here.
        /// </summary>
        [HttpPost]
        public async Task<DataPriceConfigurationDTO<KhungGiaThueMuaNhaOXHCVDTO>> GetDataFromFileImport(BangGiaQuyetDinhFormDTO<KhungGiaThueMuaNhaOXHCVDTO> model)
        {
            var result = new DataPriceConfigurationDTO<KhungGiaThueMuaNhaOXHCVDTO>();
            string filePath = string.Empty;
            // FileHelper.SaveFile returns the stored file name, which is joined to the upload
            // folder below.
            string fileName = FileHelper.SaveFile(model.DATA_FILE_IMPORT, model.TEN_FILE_IMPORT, null);
            // FileUploadPath may be absolute or relative; a relative value is mapped under the web
            // application's root, so this needs a live HttpContext.
            string path = ConfigurationManager.AppSettings["FileUploadPath"];
            if (!System.IO.Path.IsPathRooted(path))
            {
                path = System.Web.HttpContext.Current.Server.MapPath(path);
            }
            filePath = System.IO.Path.Combine(path, fileName);
            return await GetData(filePath);
        }

        /// <summary>
        /// NonAction keeps this parser from being routed as an endpoint; it reads a workbook that
        /// is already on disk.
        /// </summary>
        [NonAction]
        public async Task<DataPriceConfigurationDTO<KhungGiaThueMuaNhaOXHCVDTO>> GetData(string filePath)
        {
            var result = new DataPriceConfigurationDTO<KhungGiaThueMuaNhaOXHCVDTO>();
            result.ListDataPriceConfiguration = new List<KhungGiaThueMuaNhaOXHCVDTO>();
            // The package is opened from the file itself, so the Save call further down writes
            // back to the same path.
            using (ExcelPackage excelPackage = new ExcelPackage(new FileInfo(filePath)))
            {
                // Index 1 is the data sheet, the same index GetFileTemplate fills and stamps.
                ExcelWorksheet worksheet = excelPackage.Workbook.Worksheets[1];

                // The context is read here only to find the highest existing DULIEU_BANGGIA_ID,
                // the base for the ids given to imported rows.
                CSDLGIA2Entities db = _repository.GetDbContext<CSDLGIA2Entities>();
                int maxId = 0;
                // An empty table counts as 0.
                maxId = db.D_DULIEU_BANGGIA_KGTNOXH.Max(x => (int?)x.DULIEU_BANGGIA_ID) ?? 0;
                // template ends up true when the sheet does not match, i.e. Q50 is blank or holds
                // anything other than the marker GetFileTemplate writes; true sends control to the
                // error branch at the end.
                var template = false;
                if (worksheet.Cells["Q50"].Value == null)
                {
                    template = true;
                }
                else if (worksheet.Cells["Q50"].Value.ToString() != "KGTMNOXH")
                {
                    template = true;
                }
                if (!template)
                {
                    try
                    {
                        // Data starts at row 4, under the three header rows of the template; row 3
                        // carries the header warnings set by GetFileTemplate.
                        int i = 4;
                        // Reading stops at the first row where both column B and column C are
                        // empty, so a blank row ends the import even when later rows hold data.
                        while (worksheet.Cells[i, 2].Value != null || worksheet.Cells[i, 3].Value != null)
                        {
                            var newObj = new KhungGiaThueMuaNhaOXHCVDTO();
                            try
                            {
                                // Every cell is optional: a blank or whitespace-only cell leaves
                                // its field unset, and a value that fails to convert sets isError
                                // while the rest of the row is still read.
                                if (worksheet.Cells[i, 2].Value != null && worksheet.Cells[i, 2].Value.ToString().Trim() != "")
                                {
                                    try
                                    {
                                        newObj.TEN_DONVI_HANHCHINH = worksheet.Cells[i, 2].Value.ToString().Trim();
                                    }
                                    catch
                                    {
                                        newObj.isError = true;
                                    }
                                }
                                if (worksheet.Cells[i, 3].Value != null && worksheet.Cells[i, 3].Value.ToString().Trim() != "")
                                {
                                    try
                                    {
                                        // Convert.ToDecimal parses with the server's current
                                        // culture, so the accepted decimal and group separators
                                        // follow that culture and not the workbook's.
                                        newObj.GIA_BAN_TU = Convert.ToDecimal(worksheet.Cells[i, 3].Value.ToString().Trim());
                                    }
                                    catch
                                    {
                                        newObj.isError = true;
                                    }
                                }
                                if (worksheet.Cells[i, 4].Value != null && worksheet.Cells[i, 4].Value.ToString().Trim() != "")
                                {
                                    try
                                    {
                                        newObj.GIA_BAN_DEN = Convert.ToDecimal(worksheet.Cells[i, 4].Value.ToString().Trim());
                                    }
                                    catch
                                    {
                                        newObj.isError = true;
                                    }
                                }
                                if (worksheet.Cells[i, 5].Value != null && worksheet.Cells[i, 5].Value.ToString().Trim() != "")
                                {
                                    try
                                    {
                                        newObj.GIA_CHOTHUE_TU = Convert.ToDecimal(worksheet.Cells[i, 5].Value.ToString().Trim());
                                    }
                                    catch
                                    {
                                        newObj.isError = true;
                                    }
                                }
                                if (worksheet.Cells[i, 6].Value != null && worksheet.Cells[i, 6].Value.ToString().Trim() != "")
                                {
                                    try
                                    {
                                        newObj.GIA_CHOTHUE_DEN = Convert.ToDecimal(worksheet.Cells[i, 6].Value.ToString().Trim());
                                    }
                                    catch
                                    {
                                        newObj.isError = true;
                                    }
                                }
                                if (worksheet.Cells[i, 9].Value != null && worksheet.Cells[i, 9].Value.ToString().Trim() != "")
                                {
                                    try
                                    {
                                        newObj.GIA_THUEMUA_TU = Convert.ToDecimal(worksheet.Cells[i, 9].Value.ToString().Trim());
                                    }
                                    catch
                                    {
                                        newObj.isError = true;
                                    }
                                }
                                if (worksheet.Cells[i, 7].Value != null && worksheet.Cells[i, 7].Value.ToString().Trim() != "")
                                {
                                    try
                                    {
                                        newObj.SOTIEN_TRATRUOC_TU = Convert.ToDecimal(worksheet.Cells[i, 7].Value.ToString().Trim());
                                    }
                                    catch
                                    {
                                        newObj.isError = true;
                                    }
                                }
                                if (worksheet.Cells[i, 8].Value != null && worksheet.Cells[i, 8].Value.ToString().Trim() != "")
                                {
                                    try
                                    {
                                        newObj.SOTIEN_TRATRUOC_DEN = Convert.ToDecimal(worksheet.Cells[i, 8].Value.ToString().Trim());
                                    }
                                    catch
                                    {
                                        newObj.isError = true;
                                    }
                                }
                                if (worksheet.Cells[i, 10].Value != null && worksheet.Cells[i, 10].Value.ToString().Trim() != "")
                                {
                                    try
                                    {
                                        newObj.GIA_THUEMUA_DEN = Convert.ToDecimal(worksheet.Cells[i, 10].Value.ToString().Trim());
                                    }
                                    catch
                                    {
                                        newObj.isError = true;
                                    }
                                }
                                if (worksheet.Cells[i, 12].Value != null && worksheet.Cells[i, 12].Value.ToString().Trim() != "")
                                {
                                    try
                                    {
                                        newObj.SOTHANG_TOITHIEU = Convert.ToDecimal(worksheet.Cells[i, 12].Value.ToString().Trim());
                                    }
                                    catch
                                    {
                                        newObj.isError = true;
                                    }
                                }
                                if (worksheet.Cells[i, 11].Value != null && worksheet.Cells[i, 11].Value.ToString().Trim() != "")
                                {
                                    try
                                    {
                                        // The unit cell holds "id-text", as GetFileTemplate writes
                                        // it into the list, e.g. "5-m2" gives DON_VI_TINH_ID 5 and
                                        // TEN_DON_VI_TINH "m2". Split cuts at every hyphen, so
                                        // "5-a-b" keeps only "a". A value with no hyphen has its
                                        // id set and then fails on index 1, which marks the row as
                                        // an error.
                                        string[] donVi = worksheet.Cells[i, 11].Value.ToString().Trim().Split('-');
                                        newObj.DON_VI_TINH_ID = Convert.ToInt32(donVi[0]);
                                        newObj.TEN_DON_VI_TINH = donVi[1];
                                    }
                                    catch
                                    {
                                        newObj.isError = true;
                                    }
                                }
                                
                                if (worksheet.Cells[i, 1].Value != null && worksheet.Cells[i, 1].Value.ToString().Trim() != "")
                                {
                                    try
                                    {
                                        // Only the integer before the first hyphen is used, e.g.
                                        // "2-xyz" gives LOAI_KHUNG_GIA 2; the text after it is
                                        // ignored.
                                        string[] ten = worksheet.Cells[i, 1].Value.ToString().Trim().Split('-');
                                        newObj.LOAI_KHUNG_GIA = Convert.ToInt32(ten[0]);
                                    }
                                    catch
                                    {
                                        newObj.isError = true;
                                    }
                                }
                                // IdU4 comes from the row number, so each row in one import gets a
                                // different IdU4, and the same row number gives the same IdU4 on
                                // every import.
                                newObj.IdU4 = ToGuid(i);
                                // Row 4 maps to maxId + 1, row 5 to maxId + 2 and so on; with
                                // maxId 120, rows 4 to 6 get 121, 122 and 123. Rows marked as
                                // errors use up ids too, so the sequence has no gaps.
                                newObj.DULIEU_BANGGIA_ID = maxId + i - 3;
                                // soBanGhi counts only rows without errors; rows with errors are
                                // still added to the list so the caller can show them.
                                if (!newObj.isError)
                                {
                                    result.soBanGhi += 1;
                                }
                                result.ListDataPriceConfiguration.Add(newObj);
                                i++;

                            }
                            catch (Exception)
                            {
                                // An unexpected failure anywhere in the row still adds it,
                                // flagged, and advances i; without the i++ the while loop would
                                // read the same row forever.
                                newObj.isError = true;
                                result.ListDataPriceConfiguration.Add(newObj);
                                i++;
                                continue;
                            }
                        }
                        // Saves the package back to filePath; this code makes no change to any
                        // cell before it.
                        excelPackage.Save();
                        // i now points at the first empty row, so this counts every row read, with
                        // or without errors; rows 4 to 8 leave i at 9 and give 5.
                        result.tongSoBanGhi = i - 4;
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }
                }
                else
                {
                    // A workbook whose Q50 does not match comes back with an empty list, zero
                    // counts and this message instead of an exception.
                    result.iserror = true;
                    result.errormess = "Mẫu import dữ liệu không đúng. Vui lòng chọn đúng file mẫu.";
                }

            }
            return result;
        }

        /// <summary>
        /// Builds a Guid whose first four bytes are those of value and whose other twelve are zero.
        /// On a little-endian machine, 4 gives 00000004-0000-0000-0000-000000000000.
        /// </summary>
        public static Guid ToGuid(int value)
        {
            var bytes = new byte[16];
            BitConverter.GetBytes(value).CopyTo(bytes, 0);
            return new Guid(bytes);
        }

        /// <summary>
        /// Anonymous download of the import workbook, built fresh from the stored template on each
        /// request; the template on disk is only read.
        /// </summary>
        [HttpGet]
        [AllowAnonymous]
        public async Task<HttpResponseMessage> GetFileTemplate()
        {
            // Same absolute-or-relative handling as FileUploadPath, but using the FileTemplatePath
            // setting.
            string path = ConfigurationManager.AppSettings["FileTemplatePath"];
            if (!System.IO.Path.IsPathRooted(path))
            {
                path = System.Web.HttpContext.Current.Server.MapPath(path);
            }
            string filepathTemplate = System.IO.Path.Combine(path, "khunggiathuemuanhaoxhcv.xlsx");

            // Only units whose TRANG_THAI is 1 are offered in the unit drop-down, so a row that
            // names an inactive unit can only come from outside this list.
            var DVT = _svcKhungGiaThueMuaNhaOXHCV.Filter<C_DON_VI_TINH, DonViTinhDTOSelect>(x => x.TRANG_THAI == 1).OrderBy(x=>true).ToList();
            var message1 = "Chỉ được phép chọn dữ liệu";
            var messageSo = "Chỉ được phép nhập số";
            var code = "TH";
            using (ExcelPackage templatePackage = new ExcelPackage(new FileInfo(filepathTemplate)))
            {
                ExcelWorksheet worksheet = templatePackage.Workbook.Worksheets[1];
                ExcelWorksheet listData = templatePackage.Workbook.Worksheets[2];
                // This marker is the one GetData checks in Q50 before it reads any row.
                worksheet.Cells["Q50"].Value = "KGTMNOXH";
                // Row-3 header cells of the input columns; A and K are the drop-down columns, the
                // rest take numbers, which matches the per-row validations below.
                ExcelRange cell3 = worksheet.Cells["A3"];
                ExcelRange cell5 = worksheet.Cells["C3"];
                ExcelRange cell6 = worksheet.Cells["D3"];
                ExcelRange cell7 = worksheet.Cells["E3"];
                ExcelRange cell8 = worksheet.Cells["F3"];
                ExcelRange cell9 = worksheet.Cells["G3"];
                ExcelRange cell10 = worksheet.Cells["H3"];
                ExcelRange cell11 = worksheet.Cells["I3"];
                ExcelRange cell12 = worksheet.Cells["J3"];
                ExcelRange cell15 = worksheet.Cells["L3"];
                ExcelRange cell16 = worksheet.Cells["K3"];

                // A3 and K3 get the select-from-list warning text; all other header cells get the
                // numbers-only text. All use the same code value.
                ValidateExcel.GetWarning(worksheet, cell3,message1, code);
                ValidateExcel.GetWarning(worksheet, cell16,message1, code);

                ValidateExcel.GetWarning(worksheet, cell5, messageSo, code);
                ValidateExcel.GetWarning(worksheet, cell6, messageSo, code);
                ValidateExcel.GetWarning(worksheet, cell7, messageSo, code);
                ValidateExcel.GetWarning(worksheet, cell8, messageSo, code);
                ValidateExcel.GetWarning(worksheet, cell9, messageSo, code);
                ValidateExcel.GetWarning(worksheet, cell10, messageSo, code);
                ValidateExcel.GetWarning(worksheet, cell11, messageSo, code);
                ValidateExcel.GetWarning(worksheet, cell12, messageSo, code);
                ValidateExcel.GetWarning(worksheet, cell15, messageSo, code);
                // Runs for columns 2, 4 and 6 (B, D, F): widens those list-sheet columns to 40 and
                // turns on wrapping in both sheets.
                for (int i = 2; i <= 6; i = i + 2)
                {
                    listData.Column(i).Width = 40;
                    listData.Column(i).Style.WrapText = true;
                    worksheet.Column(i).Style.WrapText = true;
                }

                // Row 1 of ListData column B is a heading and rows 2 to Count + 1 hold one
                // "id-text" unit each, the format GetData splits. With 3 units, B2 to B4 are
                // filled.
                for (int i = 1; i <= DVT.Count() + 1; i++)
                {

                    if (i == 1)
                    {
                        listData.Cells["B" + i.ToString()].Value = "Danh sách đơn vị tính";
                        ValidateExcel.GetColor(listData, listData.Cells["B" + i.ToString()].Address);
                    }
                    else
                    {
                        listData.Cells["B" + i.ToString()].Value = DVT[i - 2].id.ToString() + "-" + DVT[i - 2].text;
                    }
                }

                // The unit drop-down range ends at the last filled row, e.g. ListData!$B$2:$B$4
                // for 3 units.
                string strFormulaTen = "ListData!" + listData.Cells["$B$2"].Address + ":" + listData.Cells["$B$" + (DVT.Count() + 1).ToString()].Address;
                // Column A's list points at the fixed range ListData D2:D4; this method never
                // writes those cells, so their values come from the stored template.
                string strFormulaHuyen = "ListData!" + listData.Cells["$D$2"].Address + ":" + listData.Cells["$D$4"].Address;

                // Sets how many rows get validations; a missing parameter counts as 0 and adds
                // none, and a non-numeric value makes int.Parse throw.
                int soLuong = int.Parse(SystemParamterService.GetValue("SO_DONG_EXCEL_MAU") ?? "0");
                // Covers rows 4 to soLuong - 1, so a value of 100 reaches row 99; rows past that
                // have no drop-downs or type checks.
                for (int i = 4; i < soLuong; i++)
                {
                    using (var cell21 = worksheet.Cells["A" + i.ToString()])
                    {
                        // A stop-style list validation refuses any value in column A that is not
                        // from the list; column K below is handled the same way with the unit
                        // list.
                        var validationList = worksheet.DataValidations.AddListValidation(cell21.Address);
                        validationList.Formula.ExcelFormula = strFormulaHuyen;
                        validationList.ShowErrorMessage = true;
                        validationList.ErrorStyle = ExcelDataValidationWarningStyle.stop;
                        validationList.Error = "Vui lòng chọn dữ liệu từ danh sách";
                        ValidateExcel.GetDataValidation(worksheet, cell21.Address, "category");
                    }
                    using (var cell22 = worksheet.Cells["B" + i.ToString()])
                    {

                        ValidateExcel.GetDataValidation(worksheet, cell22.Address, "text");
                    }
                    using (var cell27 = worksheet.Cells["K" + i.ToString()])
                    {
                        var validationList = worksheet.DataValidations.AddListValidation(cell27.Address);
                        validationList.Formula.ExcelFormula = strFormulaTen;
                        validationList.ShowErrorMessage = true;
                        validationList.ErrorStyle = ExcelDataValidationWarningStyle.stop;
                        validationList.Error = "Vui lòng chọn dữ liệu từ danh sách";
                        ValidateExcel.GetDataValidation(worksheet, cell27.Address, "category");
                    }

                    // Columns C to J and L get the number check, the same columns GetData parses
                    // as decimals.
                    using (var cell23 = worksheet.Cells["D" + i.ToString()])
                    {
                        ValidateExcel.GetDataValidation(worksheet, cell23.Address, "number");
                    }
                    using (var cell24 = worksheet.Cells["E" + i.ToString()])
                    {
                        ValidateExcel.GetDataValidation(worksheet, cell24.Address, "number");
                    }
                    using (var cell25 = worksheet.Cells["F" + i.ToString()])
                    {
                        ValidateExcel.GetDataValidation(worksheet, cell25.Address, "number");
                    }
                    using (var cell26 = worksheet.Cells["G" + i.ToString()])
                    {
                        ValidateExcel.GetDataValidation(worksheet, cell26.Address, "number");
                    }
                    using (var cell28 = worksheet.Cells["C" + i.ToString()])
                    {
                        ValidateExcel.GetDataValidation(worksheet, cell28.Address, "number");
                    }
                    using (var cell29 = worksheet.Cells["H" + i.ToString()])
                    {
                        ValidateExcel.GetDataValidation(worksheet, cell29.Address, "number");
                    }
                    using (var cell30 = worksheet.Cells["I" + i.ToString()])
                    {
                        ValidateExcel.GetDataValidation(worksheet, cell30.Address, "number");
                    }
                    using (var cell31 = worksheet.Cells["J" + i.ToString()])
                    {
                        ValidateExcel.GetDataValidation(worksheet, cell31.Address, "number");
                    }
                    using (var cell32 = worksheet.Cells["L" + i.ToString()])
                    {
                        ValidateExcel.GetDataValidation(worksheet, cell32.Address, "number");
                    }
                }
                // Protecting ListData keeps users from editing the drop-down source cells in
                // Excel.
                listData.Protection.IsProtected = true;
                // A new Guid in the name gives each download a distinct file name.
                string fileName = "KhungGiaThueMuaNhaoxhcv_Template_" + Guid.NewGuid().ToString() + ".xlsx";
                // The bytes are taken before the package is disposed, so the stream does not
                // depend on the package once it is closed.
                System.IO.MemoryStream stream = new System.IO.MemoryStream(templatePackage.GetAsByteArray());
                var response = Request.CreateResponse(HttpStatusCode.OK);
                response.Content = new StreamContent(stream);
                // An attachment disposition with a generic octet-stream type makes the client save
                // the file rather than display it.
                response.Content.Headers.ContentDisposition = new ContentDispositionHeaderValue("attachment");
                response.Content.Headers.ContentDisposition.FileName = fileName;
                response.Content.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream");
                templatePackage.Dispose();
                return response;
            }
        }
    }
}
