/*
 * Serves Web API endpoints for public-service price data: a paged price lookup, reads and writes
 * of price decision forms, and an Excel template and import round-trip. The lookup filters rows by
 * whether the caller is signed in and by their unit, then bumps the "DVCI" access counter. Form
 * reads, writes and deletes go to the injected services, with creation wrapped in a transaction.
 * GetFileTemplate writes the marker "DVCI" into cell Q50 and fills dropdowns with "id-text"
 * entries, and GetData accepts only workbooks with that marker and keeps the id before the first
 * '-'. Template and import therefore have to change together.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using OfficeOpenXml;
using OfficeOpenXml.DataValidation;
using OfficeOpenXml.DataValidation.Contracts;
using OfficeOpenXml.DataValidation.Formulas.Contracts;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using System.Web;
using System.Web.Http;
using System.Configuration;
using ZALVATIA.CSDLGIA.Services.WebAPI.Authorization;
using ZALVATIA.CSDLGIA.Services.WebAPI.Base;
using ZALVATIA.TSNNTT.Data.Context;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Base;
using ZALVATIA.CSDLGIA.Services.GiaHangHoaDichVu;
using ZALVATIA.CSDLGIA.Services.BangGiaQuyetDinh;
using System.Linq.Expressions;
using Newtonsoft.Json;
using System.Data;
using ZALVATIA.CSDLGIA.Services.WebAPI.Models;
using ZALVATIA.CSDLGIA.Services.Helper;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Controllers.GiaHangHoaDichVu.DichVuCongIch
{
        /// <summary>
        /// The class-level CustomAuthorize applies to every action, and the actions marked
        /// AllowAnonymous are exempted from it.
        /// </summary>
        [CustomAuthorize]
        public class DichVuCongIchController : BaseController
        {
            /// <summary>
            /// Holds the per-service access counters that the lookup increments after each query.
            /// </summary>
            private readonly IThongKeTruyCapService _ThongKeTruyCapService;
            private readonly IDichVuCongIchService _dichVuCongIchService;
            private readonly IBangGiaQuyetDinhService _bangGiaQuyetDinhService;
            /// <summary>
            /// Gives GetData direct access to the database context so it can read the current
            /// highest price-row id.
            /// </summary>
            private readonly IRepository _repository;

            /// <summary>
            /// All four dependencies come from the container; the repository arrives as
            /// IRepository&lt;int&gt; and is stored as the non-generic interface.
            /// </summary>
            public DichVuCongIchController(IDichVuCongIchService dichVuCongIchService,
                IBangGiaQuyetDinhService bangGiaQuyetDinhService, IThongKeTruyCapService thongKeTruyCapService, IRepository<int> repository)
            {
                _ThongKeTruyCapService = thongKeTruyCapService;
                _dichVuCongIchService = dichVuCongIchService;
                _bangGiaQuyetDinhService = bangGiaQuyetDinhService;
                _repository = repository;
            }

            [HttpGet]
            public void GetAllDichVuCongIch()
            {
                _dichVuCongIchService.GetAllDichVuCongIch();
            }

            /// <summary>
            /// Anonymous callers get only published rows. Signed-in callers also get their own
            /// unit's unpublished rows. Each call also increments the "DVCI" access counter.
            /// </summary>
            [HttpPost, AllowAnonymous]
			public async Task<PagingResult<DichVuCongIchDTO>> GetPageTraCuuBangGia(PagingParams<DichVuCongIchAdvanceSearch, D_DULIEU_BANGGIA_SPDV, DichVuCongIchDTO> pagingParams)
			{

            PagingResult<DichVuCongIchDTO> paged = new PagingResult<DichVuCongIchDTO>();
            // A UserId of 0 is treated as an unauthenticated caller.
            if (CurrentUser.UserId == 0)
            {

                //Lay du lieu giá Quyết Định
                paged = await _dichVuCongIchService.GetPagedAsync(pagingParams.ToDtoPagingParams(x => x.TRANG_THAI_QD == 1));
            }
            else
            {
                // The unit id is copied into a local so the filter expression captures a plain
                // value instead of reading CurrentUser when the query runs.
                int donViId = CurrentUser.DonViId;
                // Keeps rows with TRANG_THAI_QD == 1 for everyone, and adds rows in any other
                // state only when DON_VI_ID equals the caller's unit.
                paged = await _dichVuCongIchService.GetPagedAsync(pagingParams.ToDtoPagingParams(x => x.TRANG_THAI_QD == 1 || ((x.TRANG_THAI_QD != 1) && (x.DON_VI_ID == donViId))));
            }

            // Cập Nhật Số lượng truy cập giá sản phẩm DVCI
            ThongKeTruyCapDTO TongTruyCap = _ThongKeTruyCapService.Find<TK_LUOT_TRUY_CAP, ThongKeTruyCapDTO>(x => x.LOAI_DICH_VU == "DVCI");
            // With no counter row yet for "DVCI", one is created; otherwise the existing row is
            // updated by its ID.
            if (TongTruyCap == null)
            {
                _ThongKeTruyCapService.CreateThongKeTruyCap("DVCI", TongTruyCap);
            }
            else
            {
                _ThongKeTruyCapService.UpdateThongKeTruyCap(TongTruyCap.ID, TongTruyCap);
            }

            // The counter update does not change the returned page.
            return paged;
			}

			/// <summary>
			/// Builds the full edit form for one price decision: header fields, the attached file
			/// if any, and the price rows linked to it.
			/// </summary>
			[HttpGet]
            public BangGiaQuyetDinhFormDTO<DichVuCongIchDTO> GetDichVuCongIchbyId(int id)
            {
                var result = _bangGiaQuyetDinhService.Find<D_BANGGIA_QUYETDINH, BangGiaQuyetDinhFormDTO<DichVuCongIchDTO>>(x => x.BANGGIA_QUYETDINH_ID == id);
                // A decision may have no attached file, so DATA_FILE and TEN_FILE stay unset in
                // that case.
                var bangGiaFile = _bangGiaQuyetDinhService.Find<D_BANGGIA_FILE, FileDTO>(x => x.BANGGIA_QUYETDINH_ID == id);
                if (bangGiaFile != null)
                {
                    result.DATA_FILE = bangGiaFile.DATA_FILE;
                    result.TEN_FILE = bangGiaFile.TEN_FILE;
                }
                // Price rows are matched on the id read from the loaded header, not on the id from
                // the route.
                result.ListBangGia = _dichVuCongIchService.Filter<DichVuCongIchDTO>(x => x.BANGGIA_QUYETDINH_ID == result.BANGGIA_QUYETDINH_ID).ToList();
                return result;
            }

            /// <summary>
            /// Creation runs inside a transaction taken from the service, so the service's writes
            /// are committed together.
            /// </summary>
            [HttpPost]
            public void CreateDichVuCongIch(BangGiaQuyetDinhFormDTO<DichVuCongIchDTO> model)
            {
                // Commit is reached only if CreateDichVuCongIch returns normally. If it throws,
                // the transaction is disposed without being committed.
                using (var tran = _dichVuCongIchService.BeginTransaction())
                {
                    var dichVuCongIch = model;
                    var userId = CurrentUser.UserId;
                    _dichVuCongIchService.CreateDichVuCongIch(userId, dichVuCongIch);
                    tran.Commit();
                }
            }

            /// <summary>
            /// The caller's UserId is passed on so the service can record who made the change.
            /// </summary>
            [HttpPut]
            public void UpdateDichVuCongIch(int id, BangGiaQuyetDinhFormDTO<DichVuCongIchDTO> model)
            {
                var userId = CurrentUser.UserId;
                _dichVuCongIchService.UpdateDichVuCongIch(id, model, userId);
            }

            [HttpDelete]
            public void DeleteDichVuCongIch(int id)
            {
                _dichVuCongIchService.DeleteDichVuCongIch();
			}

            /// <summary>
            /// Builds the import template from the file configured by FileTemplatePath. It adds a
            /// protected "ListData" sheet listing active products, units and methods, binds
            /// dropdowns on the first sheet to those lists, and returns the workbook as a download.
            /// </summary>
            [HttpGet, AllowAnonymous]
            public async Task<HttpResponseMessage> GetFileTemplate()
            {
                // A relative setting is resolved against the web application root; an absolute
                // path is used as is.
                var AppPath = ConfigurationManager.AppSettings["FileTemplatePath"];
                if (!Path.IsPathRooted(AppPath))
                {
                    AppPath = HttpContext.Current.Server.MapPath(AppPath);
                }
                var FileName = Path.Combine(AppPath, "hhdvdathangkehoach.xlsx");
                // Only entries with TRANG_THAI == 1 are listed, and the same lists feed the
                // ListData columns below.
                var donvitinhList = _dichVuCongIchService.Filter<C_DON_VI_TINH, DonViTinhDTOSelect>(x => x.TRANG_THAI == 1).OrderBy(x => true).ToList();
                var sanphamdichvuList = _dichVuCongIchService.Filter<C_HANG_HOA_DK_KK, SanPhamDichVuDTOSelect>(x => x.TRANG_THAI == 1).OrderBy(x => true).ToList();
                var phuongthucthuchienList = _dichVuCongIchService.Filter<C_PHUONGTHUC_THUCHIEN, PhuongThucThucHienDTOSelect>(x => x.TRANG_THAI == 1).OrderBy(x => true).ToList();
                // The template is opened from disk but never saved back, so each request edits
                // only an in-memory copy.
                using (var p = new ExcelPackage(new FileInfo(FileName)))
                {
                    var ws = p.Workbook.Worksheets[1];
                    var ws1 = p.Workbook.Worksheets.Add("ListData");
                    // Q50 carries the marker that GetData checks before it accepts an uploaded
                    // file.
                    ws.Cells["Q50"].Value = "DVCI";
                    var arrRangeA2 = ws.Cells["B3"];
                    var arrRangeA4 = ws.Cells["C3"];
                    var arrRangeA5 = ws.Cells["D3"];
                    var arrRangeA6 = ws.Cells["E3"];
                    // Row 3 cells B to E get the hints shown to users: choose from the list for B,
                    // C and E, and numbers only for D.
                    ValidateExcel.GetWarning(ws, arrRangeA2, "Chỉ cho phép chọn dữ liệu", "Warning");
                    ValidateExcel.GetWarning(ws, arrRangeA4, "Chỉ cho phép chọn dữ liệu", "Warning");
                    ValidateExcel.GetWarning(ws, arrRangeA5, "Chỉ cho phép nhập số", "Warning");
                    ValidateExcel.GetWarning(ws, arrRangeA6, "Chỉ cho phép chọn dữ liệu", "Warning");
                    // Steps i over 2, 4 and 6, which are columns B, D and F, where the lists are
                    // written.
                    for (int i = 2; i <= 6; i += 2)
                    {
                        ws1.Column(i).Width = 40;
                        ws1.Column(i).Style.WrapText = true;
                        ws.Column(i).Style.WrapText = true;
                    }
                    // Row 1 holds the heading and rows 2 to Count+1 hold the entries, so list item
                    // i-2 lands in row i.
                    for (int i = 1; i <= sanphamdichvuList.Count() + 1; i++)
                    {
                        if (i == 1)
                        {
                            ws1.Cells["B" + i.ToString()].Value = "Danh sách sản phẩm";
                            ValidateExcel.GetColor(ws1, ws1.Cells["B" + i.ToString()].Address);
                        }
                        else
                        {
                            // Each entry is written as "id-text"; import later splits on '-' and
                            // keeps the first part as the id.
                            ws1.Cells["B" + i.ToString()].Value = sanphamdichvuList[i - 2].id.ToString() + "-" + sanphamdichvuList[i - 2].text;
                        }
                    }
                    for (int i = 1; i <= donvitinhList.Count() + 1; i++)
                    {
                        if (i == 1)
                        {
                            ws1.Cells["D" + i.ToString()].Value = "Danh sách đơn vị tính";
                            ValidateExcel.GetColor(ws1, ws1.Cells["D" + i.ToString()].Address);
                        }
                        else
                        {
                            ws1.Cells["D" + i.ToString()].Value = donvitinhList[i - 2].id.ToString() + "-" + donvitinhList[i - 2].text;
                        }
                    }
                    for (int i = 1; i <= phuongthucthuchienList.Count() + 1; i++)
                    {
                        if (i == 1)
                        {
                            ws1.Cells["F" + i.ToString()].Value = "Danh sách phương thức thực hiện";
                            ValidateExcel.GetColor(ws1, ws1.Cells["F" + i.ToString()].Address);
                        }
                        else
                        {
                            ws1.Cells["F" + i.ToString()].Value =
                                phuongthucthuchienList[i - 2].id.ToString() + "-" + phuongthucthuchienList[i - 2].text;
                        }
                    }
                    // Each range spans the rows just filled. With 3 products, colDVT is
                    // ListData!$B$2:$B$4; with an empty list the range becomes $B$2:$B$1.
                    var colDVT = "ListData!" + ws1.Cells["$B$2"].Address + ":" + ws1.Cells["$B$" + (sanphamdichvuList.Count() + 1).ToString()].Address;
                    var colDVCI = "ListData!" + ws1.Cells["$D$2"].Address + ":" + ws1.Cells["$D$" + (donvitinhList.Count() + 1).ToString()].Address;
                    var colMDBC = "ListData!" + ws1.Cells["$F$2"].Address + ":" + ws1.Cells["$F$" + (phuongthucthuchienList.Count() + 1).ToString()].Address;
                    {
                        // The row limit comes from the SO_DONG_EXCEL_MAU system parameter. A
                        // missing value becomes "0", which adds no validations, and a non-numeric
                        // value makes int.Parse throw.
                        var SoDongMau = int.Parse(SystemParamterService.GetValue("SO_DONG_EXCEL_MAU") ?? "0");
                        // Data rows start at 4, under the heading and hint rows, and stop before
                        // SoDongMau. A limit of 100 covers rows 4 to 99.
                        for (var i = 4; i < SoDongMau; i++)
                        {
                            using (var arrRange = ws.Cells["A" + i.ToString()])
                            {
                                ValidateExcel.GetDataValidation(ws, arrRange.Address, "text");
                            }
                            using (var arrRange = ws.Cells["B" + i.ToString()])
                            {
                                // Column B takes its choices from the ListData range in column B,
                                // and column C from the range in column D.
                                var validationB = ws.DataValidations.AddListValidation(arrRange.Address);
                                validationB.Formula.ExcelFormula = colDVT;
                                validationB.ShowErrorMessage = true;
                                // With the stop style, Excel rejects any value not in the list.
                                validationB.ErrorStyle = ExcelDataValidationWarningStyle.stop;
                                validationB.Error = "Vui lòng chọn dữ liệu từ danh sách";
                                ValidateExcel.GetDataValidation(ws, arrRange.Address, "category");
                            }
                            using (var arrRange = ws.Cells["C" + i.ToString()])
                            {
                                var validationC = ws.DataValidations.AddListValidation(arrRange.Address);
                                validationC.Formula.ExcelFormula = colDVCI;
                                validationC.ShowErrorMessage = true;
                                validationC.ErrorStyle = ExcelDataValidationWarningStyle.stop;
                                validationC.Error = "Vui lòng chọn dữ liệu từ danh sách";
                                ValidateExcel.GetDataValidation(ws, arrRange.Address, "category");
                            }
                            using (var arrRange = ws.Cells["D" + i.ToString()])
                            {
                                ValidateExcel.GetDataValidation(ws, arrRange.Address, "number");
                            }
                            using (var arrRange = ws.Cells["E" + i.ToString()])
                            {
                                var validationG = ws.DataValidations.AddListValidation(arrRange.Address);
                                validationG.Formula.ExcelFormula = colMDBC;
                                validationG.ShowErrorMessage = true;
                                // Column E uses the information style, so Excel shows the message
                                // but still accepts a typed value outside the list.
                                validationG.ErrorStyle = ExcelDataValidationWarningStyle.information;
                                validationG.Error = "Vui lòng chọn dữ liệu từ danh sách";
                                ValidateExcel.GetDataValidation(ws, arrRange.Address, "category");
                            }
                        }
                    }
                    // Protecting ListData keeps users from editing the source lists that the
                    // dropdowns point to.
                    ws1.Protection.IsProtected = true;
                    // A GUID in the download name keeps each generated file name distinct.
                    var reportName = "DichVuCongIch_Template_" + Guid.NewGuid().ToString() + ".xlsx";
                    // The workbook is serialized to a byte array before the package is disposed,
                    // so the response stream does not depend on the package.
                    var stream = new MemoryStream(p.GetAsByteArray());
                    var result = Request.CreateResponse(HttpStatusCode.OK);
                    result.Content = new StreamContent(stream);
                    result.Content.Headers.ContentDisposition = new ContentDispositionHeaderValue("attachment");
                    result.Content.Headers.ContentDisposition.FileName = reportName;
                    result.Content.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream");
                    p.Dispose();
                    return result;
                }
            }

            /// <summary>
            /// Stores the uploaded file with FileHelper, builds its full path under FileUploadPath
            /// from the returned name, and parses it with GetData.
            /// </summary>
            [HttpPost]
            public async Task<DataPriceConfigurationDTO<DichVuCongIchDTO>> GetDataFromFileImport(BangGiaQuyetDinhFormDTO<DichVuCongIchDTO> model)
            {
                var newFileName = string.Empty;
                // The content and name come from the client model, and SaveFile returns the name
                // used to build the path below.
                newFileName = FileHelper.SaveFile(model.DATA_FILE_IMPORT, model.TEN_FILE_IMPORT, null);
                var appPath = ConfigurationManager.AppSettings["FileUploadPath"];
                if (!Path.IsPathRooted(appPath))
                {
                    appPath = HttpContext.Current.Server.MapPath(appPath);
                }
                var filePath = Path.Combine(appPath, newFileName);
                return await GetData(filePath);
            }

            /// <summary>
            /// Reads rows from the first worksheet into DTOs, marking rows whose cells cannot be
            /// read. soBanGhi counts good rows and tongSoBanGhi counts all rows read. A workbook
            /// without the "DVCI" marker returns an error message instead.
            /// </summary>
            [NonAction]
            public async Task<DataPriceConfigurationDTO<DichVuCongIchDTO>> GetData(string filePath)
            {
                var returnModel = new DataPriceConfigurationDTO<DichVuCongIchDTO>();
                returnModel.ListDataPriceConfiguration = new List<DichVuCongIchDTO>();
                using (var package = new ExcelPackage(new FileInfo(filePath)))
                {
                    var ws = package.Workbook.Worksheets[1];
                    var db = _repository.GetDbContext<CSDLGIA2Entities>();
                    var stt = 0;
                    // The nullable cast makes Max return null on an empty table, which becomes 0.
                    // New rows are numbered on from the current highest id.
                    stt = db.D_DULIEU_BANGGIA_SPDV.Select(x => (int?)x.DULIEU_BANGGIA_ID).Max() ?? 0;
                    bool iserror = false;
                    // The file is accepted only if Q50 holds exactly "DVCI", the value
                    // GetFileTemplate writes.
                    if (ws.Cells["Q50"].Value == null)
                    {
                        iserror = true;
                    }
                    else if (ws.Cells["Q50"].Value.ToString() != "DVCI")
                    {
                        iserror = true;
                    }
                    if (!iserror)
                    {
                        try
                        {
                            int row = 4;
                            // Reading stops at the first row with an empty column B, so any rows
                            // after a gap are ignored.
                            while (ws.Cells[row, 2].Value != null)
                            {
                                var dichVuCongIch = new DichVuCongIchDTO();
                                try
                                {
                                    // Blank cells are skipped without flagging the row; only a
                                    // non-blank cell in the wrong format sets isError.
                                    if (ws.Cells[row, 2].Value != null && ws.Cells[row, 2].Value.ToString().Trim() != "")
                                    {
                                        if (ws.Cells[row, 2].Value.ToString().Trim().Contains("-"))
                                        {
                                            // For "15-Bus service" the id is 15. If the part
                                            // before '-' is not an integer, Convert throws and the
                                            // inner catch marks the row.
                                            var arrDichVuCongIch = ws.Cells[row, 2].Value.ToString().Trim().Split('-');
                                            dichVuCongIch.DICHVU_CONGICH_ID = Convert.ToInt32(arrDichVuCongIch[0]);
                                        }
                                        else
                                        {
                                            dichVuCongIch.isError = true;
                                        }
                                    }
                                    if (ws.Cells[row, 3].Value != null && ws.Cells[row, 3].Value.ToString().Trim() != "")
                                    {
                                        if (ws.Cells[row, 3].Value.ToString().Trim().Contains("-"))
                                        {
                                            var arrDonViTinh = ws.Cells[row, 3].Value.ToString().Trim().Split('-');
                                            dichVuCongIch.DON_VI_TINH_ID = Convert.ToInt32(arrDonViTinh[0]);
                                        }
                                        else
                                        {
                                            dichVuCongIch.isError = true;
                                        }
                                    }
                                    // The price must parse as decimal under the server's current
                                    // culture, or the row is flagged.
                                    if (ws.Cells[row, 4].Value != null && ws.Cells[row, 4].Value.ToString().Trim() != "")
                                    {
                                        decimal result;
                                        if (decimal.TryParse(ws.Cells[row, 4].Value.ToString().Trim(), out result))
                                        {
                                            dichVuCongIch.DON_GIA = result;
                                        }
                                        else
                                        {
                                            dichVuCongIch.isError = true;
                                        }
                                    }
                                    if (ws.Cells[row, 5].Value != null && ws.Cells[row, 5].Value.ToString().Trim() != "")
                                    {
                                        if (ws.Cells[row, 5].Value.ToString().Trim().Contains("-"))
                                        {
                                            var arrPhuongThucThucHien = ws.Cells[row, 5].Value.ToString().Trim().Split('-');
                                            dichVuCongIch.PHUONGTHUC_THUCHIEN_ID = Convert.ToInt32(arrPhuongThucThucHien[0]);
                                        }
                                        else
                                        {
                                            dichVuCongIch.isError = true;
                                        }
                                    }
                                    // Every imported row is tagged with the caller's area code,
                                    // whatever is in the file.
                                    dichVuCongIch.MA_DIA_BAN = CurrentUser.MaDiaBan;
                                    // Ids follow row order. If the current maximum is 120, row 4
                                    // gets 121 and row 5 gets 122.
                                    dichVuCongIch.DULIEU_BANGGIA_ID = stt + row - 3;
                                    // Flagged rows are still added to the list so the caller can
                                    // show them, but only clean rows count toward soBanGhi.
                                    if (!dichVuCongIch.isError)
                                    {
                                        returnModel.soBanGhi++;
                                    }
                                    returnModel.ListDataPriceConfiguration.Add(dichVuCongIch);
                                    row++;
                                }
                                catch
                                {
                                    // Any exception while reading a row still adds the row and
                                    // advances, so one bad row does not end the loop.
                                    dichVuCongIch.isError = true;
                                    returnModel.ListDataPriceConfiguration.Add(dichVuCongIch);
                                    row++;
                                }

                            }
                            package.Save();
                            // Row now points at the first empty row, so subtracting the start row
                            // 4 gives the number of rows read, flagged ones included.
                            returnModel.tongSoBanGhi = row - 4;
                        }
                        catch (Exception e)
                        {
                            // Errors outside the per-row handling, such as reading cells in the
                            // loop condition, are thrown to the caller.
                            throw e;
                        }
                    }
                    else
                    {
                        // A file without the marker returns no rows, only the error flag and
                        // message.
                        returnModel.iserror = true;
                        returnModel.errormess = "Mẫu import dữ liệu không đúng. Vui lòng chọn đúng file mẫu.";
                    }
                }
                return returnModel;
            }
			/// <summary>
			/// Returns the same active product list used for the template's column B choices.
			/// </summary>
			[HttpGet, AllowAnonymous]
			public async Task<List<SanPhamDichVuDTOSelect>> GetAllSanPhamDichVu()
			{
				return _dichVuCongIchService.Filter<C_HANG_HOA_DK_KK, SanPhamDichVuDTOSelect>(x => x.TRANG_THAI == 1).OrderBy(x => true).ToList();
			}
			/// <summary>
			/// Returns the active implementation methods in Select2 item form, the same list used
			/// for the template's column E choices.
			/// </summary>
			[HttpGet, AllowAnonymous]
			public async Task<List<Select2ItemData>> GetAllPhuongThucThucHien()
			{
				return _dichVuCongIchService.Filter<C_PHUONGTHUC_THUCHIEN, Select2ItemData>(x => x.TRANG_THAI == 1).OrderBy(x => true).ToList();
			}
		}
}
