/*
 * Serves HTTP endpoints for HHDVQDPL price rows that belong to a pricing decision record
 * (BANGGIA_QUYETDINH). Reads go through IBangGiaQuyetDinhService and IServiceHHDVQDPL, and the
 * public search also records an access statistic. Excel import takes two steps. GetFileTemplate
 * builds a workbook stamped with the marker "HHDVQDPL" in Q50 and carrying dropdown and type
 * validation. GetDataFromFileImport then stores the filled upload and has GetData parse it into
 * flagged DTOs, touching the database only to read the current highest row id. The create, update
 * and delete actions each run their service call inside a transaction opened on the HHDVQDPL
 * service.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.CSDLGIA.Data.Dto.Common;
using ZALVATIA.CSDLGIA.Services;
using ZALVATIA.CSDLGIA.Services.BangGiaQuyetDinh;
using ZALVATIA.CSDLGIA.Services.GiaHangHoaDichVu;
using ZALVATIA.CSDLGIA.Services.GiaHangHoaDichVu.HHDVQDPL;
using ZALVATIA.CSDLGIA.Services.HeThong;
using ZALVATIA.CSDLGIA.Services.Helper;
using ZALVATIA.CSDLGIA.Services.WebAPI.Authorization;
using ZALVATIA.CSDLGIA.Services.WebAPI.Base;
using ZALVATIA.CSDLGIA.Services.WebAPI.Models;
using ZALVATIA.TSNNTT.Data.Context;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Base;
using OfficeOpenXml;
using OfficeOpenXml.DataValidation;
using OfficeOpenXml.DataValidation.Contracts;
using OfficeOpenXml.DataValidation.Formulas.Contracts;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using System.Web;
using System.Web.Http;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Controllers.GiaHangHoaDichVu.HHDVQDPL
{
    /// <summary>
    /// Every action needs the custom authorization unless it is marked AllowAnonymous, as the
    /// search and template download are.
    /// </summary>
    [CustomAuthorize]
    public class HHDVQDPLController : BaseController
    {
        /// <summary>
        /// Used both to record access counts and, in GetFileTemplate, to read the unit-of-measure
        /// catalogue.
        /// </summary>
        private readonly IThongKeTruyCapService _ThongKeTruyCapService;
        private readonly IServiceHHDVQDPL _HHDVQDPLService;
        private readonly IBangGiaQuyetDinhService _BangGiaQuyetDinhService;
        /// <summary>
        /// Gives GetData direct access to the database context so it can read the highest existing
        /// row id.
        /// </summary>
        private readonly IRepository _repository;
        private ISystemParameterService _systemParamterService;

        public HHDVQDPLController(IServiceHHDVQDPL HHDVQDPLService, IBangGiaQuyetDinhService BangGiaQuyetDinhService,
            IRepository<int> repository, IThongKeTruyCapService thongKeTruyCapService, ISystemParameterService systemParamterService)
        {
            _ThongKeTruyCapService = thongKeTruyCapService;
            _HHDVQDPLService = HHDVQDPLService;
            _BangGiaQuyetDinhService = BangGiaQuyetDinhService;
            _repository = repository;
            _systemParamterService = systemParamterService;
        }

        /// <summary>
        /// Calls the service's GetAllHHDVQDPL; the action returns void, so the response has no
        /// body.
        /// </summary>
        [HttpGet]
        public void GetAllHHDVQDPL()
        {
            _HHDVQDPLService.GetAllHHDVQDPL();
        }

        /// <summary>
        /// lấy dữ liệu theo bangGiaQuyetDinhId
        /// </summary>
        /// <param name="id">id</param>
        /// <returns></returns>
        [HttpGet]
        public BangGiaQuyetDinhFormDTO<HHDVQDPLDTO> GetHHDVQDPLbyId(int id)
        {
            // Loads the decision header first; the stored file and the price rows are then
            // attached to this same object.
            var result = _BangGiaQuyetDinhService.Find<BangGiaQuyetDinhFormDTO<HHDVQDPLDTO>>(x => x.BANGGIA_QUYETDINH_ID == id);
            // The file record is optional, so DATA_FILE and TEN_FILE stay as mapped from the
            // header when no file row exists for the decision.
            var fileTemplate = _BangGiaQuyetDinhService.Find<D_BANGGIA_FILE, FileDTO>(x => x.BANGGIA_QUYETDINH_ID == id);
            if (fileTemplate != null)
            {
                result.DATA_FILE = fileTemplate.DATA_FILE;
                result.TEN_FILE = fileTemplate.TEN_FILE;
            }
            // Price rows are filtered by the id read back from the loaded header, not by the raw
            // argument.
            result.ListBangGia = _HHDVQDPLService.Filter<HHDVQDPLDTO>(x => x.BANGGIA_QUYETDINH_ID == (result.BANGGIA_QUYETDINH_ID)).ToList();
            return result;
        }

        /// <summary>
        /// Tra cứu bảng giá
        /// </summary>
        /// <param name="pagingParams">criteria search</param>
        /// <returns>danh sách thông tin</returns>
        /// <rule>
        /// Chỉ tìm kiếm những dữ liệu thuộc về đơn vị và ở trạng thái đã bán hành
        /// </rule>
        [HttpPost]
        [AllowAnonymous]
        public async Task<PagingResult<HHDVQDPLDTO>> GetPageTraCuuBangGia(PagingParams<HHDVQDPLAdvanceSearch, D_DULIEU_BANGGIA_HHDVKHAC, HHDVQDPLDTO> pagingParams)
        {
            var pagedresult = new PagingResult<HHDVQDPLDTO>();
            //Neu la nguoi dung ben trong, chi tra duoc nhung ban hanh thanh cong va nhung du lieu trong don vi
            if (!CurrentUser.UserId.Equals(0))
            {
                var donViId = CurrentUser.DonViId;
                // Internal users see every published decision (TRANG_THAI_QD == 1) plus
                // unpublished ones only from their own unit; for example, a draft from another
                // unit is excluded.
                pagedresult = await _HHDVQDPLService.GetPagedAsync(pagingParams.ToDtoPagingParams(
                    x => x.LOAI_DICH_VU == "HHDVQDPL" && (x.TRANG_THAI_QD == 1 || (x.TRANG_THAI_QD != 1 && x.DON_VI_ID == donViId))));
            }
            else
            {
                //Neu la nguoi dung ben ngoai, chi tra cuu nhung ban hanh thanh cong
                pagedresult = await _HHDVQDPLService.GetPagedAsync(pagingParams.ToDtoPagingParams(
                    x => x.TRANG_THAI_QD == 1 && x.LOAI_DICH_VU == "HHDVQDPL"));
            }

            foreach (var add in pagedresult.Items)
            {
            }

            #region ghi nhận thống kê

            //Thêm hoặc Cập nhật thống kê dịch vụ đăng nhập
            var giaHangHoaDichVu = _ThongKeTruyCapService.Find<TK_LUOT_TRUY_CAP, ThongKeTruyCapDTO>(x => x.LOAI_DICH_VU == "HHDVQDPL");
            // Keeps one statistics record per service type: the first search creates it and later
            // searches update it by ID. This runs for anonymous and signed-in callers alike.
            if (giaHangHoaDichVu == null)
            {
                //Tao moi ban ghi truy cap
                _ThongKeTruyCapService.CreateThongKeTruyCap("HHDVQDPL", giaHangHoaDichVu);
            }
            else
            {
                //update ban ghi truy cap
                _ThongKeTruyCapService.UpdateThongKeTruyCap(giaHangHoaDichVu.ID, giaHangHoaDichVu);
            }

            #endregion ghi nhận thống kê
            return pagedresult;
        }

        /// <summary>
        /// Import dữ liệu
        /// </summary>
        /// <param name="model">Thông tin file excel</param>
        /// <returns>Dữ liệu cần import</returns>
        [HttpPost]
        public async Task<DataPriceConfigurationDTO<HHDVQDPLDTO>> GetDataFromFileImport(BangGiaQuyetDinhFormDTO<HHDVQDPLDTO> model)
        {
            var dataPriceConfiguration = new DataPriceConfigurationDTO<HHDVQDPLDTO>();
            var path = string.Empty;

            // Lưu file upload
            var nameFile = FileHelper.SaveFile(model.DATA_FILE_IMPORT, model.TEN_FILE_IMPORT);
            // FileUploadPath may be absolute or relative; a relative value is mapped against the
            // web application's root through Server.MapPath before the saved file name is
            // appended.
            var baseFolder = ConfigurationManager.AppSettings["FileUploadPath"];
            if (!System.IO.Path.IsPathRooted(baseFolder))
                baseFolder = HttpContext.Current.Server.MapPath(baseFolder);
            path = System.IO.Path.Combine(baseFolder, nameFile);
            // Import only reads the file into DTOs and returns them to the client; nothing here
            // writes the rows to the database.
            var result = await GetData(path);

            return result;
        }

        /// <summary>
        /// Đọc dữ liệu từ file excel
        /// </summary>
        /// <param name="filePath">Đường dẫn file import</param>
        /// <returns>List dữ liệu đọc được</returns>
        [NonAction]
        public async Task<DataPriceConfigurationDTO<HHDVQDPLDTO>> GetData(string filePath)
        {
            // soBanGhi counts rows that parsed without error and tongSoBanGhi counts every row
            // read, so the client can compare the two.
            var dataPriceConfiguration = new DataPriceConfigurationDTO<HHDVQDPLDTO>();
            dataPriceConfiguration.ListDataPriceConfiguration = new List<HHDVQDPLDTO>();

            var fi = new System.IO.FileInfo(filePath);

            using (var package = new ExcelPackage(fi))
            {
                // Reads the worksheet at index 1, the same sheet that GetFileTemplate stamps with
                // the marker.
                var worksheet = package.Workbook.Worksheets[1];
                var dt = _repository.GetDbContext<CSDLGIA2Entities>();
                var id = 0;
                // The cast to int? makes Max yield null on an empty table, so id falls back to 0
                // instead of throwing.
                id = dt.D_DULIEU_BANGGIA_HHDVKHAC.Select(x => (int?)x.DULIEU_BANGGIA_ID).Max() ?? 0;

                // A workbook is treated as the right template only when Q50 holds exactly
                // "HHDVQDPL", the value GetFileTemplate writes there; a missing or different value
                // skips parsing and returns the error message instead.
                var exception = false;
                if (worksheet.Cells["Q50"].Value == null)
                {
                    exception = true;
                }
                else if (worksheet.Cells["Q50"].Value.ToString() != "HHDVQDPL")
                {
                    exception = true;
                }

                if (!exception)
                {
                    try
                    {
                        var row = 4; // dòng bắt đầu của dữ liệu

                        // Reading stops at the first row where both column B (name) and column C
                        // (unit) are empty. A row with only a price in column D therefore ends the
                        // import. Cells that hold only spaces are not null, so they keep the loop
                        // going.
                        while (worksheet.Cells[row, 2].Value != null || worksheet.Cells[row, 3].Value != null)
                        {
                            HHDVQDPLDTO priceObj = new HHDVQDPLDTO();
                            try
                            {
                                // Columns map as B to name, C to unit and D to price. Each field
                                // has its own try, so one bad cell only sets isError and the other
                                // fields of that row are still read.
                                if (worksheet.Cells[row, 2].Value != null && (worksheet.Cells[row, 2].Value).ToString().Trim() != "")
                                {
                                    try
                                    {
                                        priceObj.TEN_HANGHOA_DICHVU = worksheet.Cells[row, 2].Value.ToString().Trim();
                                    }
                                    catch
                                    {
                                        priceObj.isError = true;
                                    }
                                }
                                if (worksheet.Cells[row, 4].Value != null && (worksheet.Cells[row, 4].Value).ToString().Trim() != "")
                                {
                                    try
                                    {
                                        // Convert.ToDecimal parses the trimmed text with the
                                        // server's current culture, so a value like "abc" flags
                                        // the row rather than aborting the import.
                                        priceObj.DON_GIA = Convert.ToDecimal(worksheet.Cells[row, 4].Value.ToString().Trim());
                                    }
                                    catch
                                    {
                                        priceObj.isError = true;
                                    }
                                }
                                if (worksheet.Cells[row, 3].Value != null && (worksheet.Cells[row, 3].Value).ToString().Trim() != "")
                                {
                                    try
                                    {
                                        // Unit cells hold the "id-text" entries offered by the
                                        // template's dropdown, and only the part before the first
                                        // '-' is kept; for example "5-kg" gives DON_VI_TINH 5.
                                        // Text without a leading number flags the row.
                                        var donVi = worksheet.Cells[row, 3].Value.ToString().Trim().Split('-');
                                        priceObj.DON_VI_TINH = Convert.ToInt32(donVi[0]);
                                    }
                                    catch
                                    {
                                        priceObj.isError = true;
                                    }
                                }
                                // kiểm tra id để cập nhật
                                priceObj.DULIEU_BANGGIA_ID = id + row - 3;
                                if (priceObj.isError == false)
                                {
                                    dataPriceConfiguration.soBanGhi += 1;
                                }
                                // Rows with errors are still added to the list so the client can
                                // show them; only error-free rows raise soBanGhi.
                                dataPriceConfiguration.ListDataPriceConfiguration.Add(priceObj);
                                row++;
                            }
                            catch (Exception)
                            {
                                // If anything outside the per-field tries fails, the partly filled
                                // object is still added as an error row and row still advances, so
                                // the loop moves on.
                                priceObj.isError = true;
                                dataPriceConfiguration.ListDataPriceConfiguration.Add(priceObj);
                                row++;
                            }
                        }
                        //Lưu dữ liệu đọc được từ file upload
                        package.Save();
                        // Data starts at row 4, so when the loop stops at row 9 the total is 5
                        // rows (rows 4 to 8).
                        dataPriceConfiguration.tongSoBanGhi = row - 4;
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }
                }
                else
                {
                    // áp sai file template
                    dataPriceConfiguration.iserror = true;
                    dataPriceConfiguration.errormess = "Mẫu import dữ liệu không đúng. Vui lòng chọn đúng file mẫu.";
                }

            }
            return dataPriceConfiguration;
        }

        /// <summary>
        /// Mẫu File import dữ liệu
        /// </summary>
        /// <returns>Download file excel mẫu</returns>
        [HttpGet]
        [AllowAnonymous]
        public async Task<HttpResponseMessage> GetFileTemplate()
        {
            // The template file is read from FileTemplatePath, resolved the same way as the upload
            // folder. The package is never saved, so the file on disk stays unchanged and each
            // download is built fresh.
            var baseFolder = ConfigurationManager.AppSettings["FileTemplatePath"];
            if (!System.IO.Path.IsPathRooted(baseFolder))
                baseFolder = HttpContext.Current.Server.MapPath(baseFolder);

            var path = System.IO.Path.Combine(baseFolder, "hhdvqdpl.xlsx");
            // Lấy tất cả đơn vị tính đang hoạt động
            var donVitinh = _ThongKeTruyCapService.Filter<C_DON_VI_TINH, DonViTinhDTOSelect>(x => x.TRANG_THAI == 1).ToList().OrderBy(x => true).ToList();
            var HHDVQDPL = "Chỉ được phép chọn dữ liệu";
            var nhapSo = "Chỉ được phép nhập số";
            var hoanThanh = "TH";

            using (var excel = new ExcelPackage(new System.IO.FileInfo(path)))
            {
                // The first worksheet is the data sheet; a "ListData" sheet is added to hold the
                // dropdown source.
                var worksheet = excel.Workbook.Worksheets.First();

                var worksheetListData = excel.Workbook.Worksheets.Add("ListData");

                // Writes the marker that GetData checks before parsing an upload.
                worksheet.Cells["Q50"].Value = "HHDVQDPL";

                var HHDVQDPLCell = worksheet.Cells["C3"];
                var nhapSoCell = worksheet.Cells["D3"];

                // Attaches the two hint texts to the header cells C3 (unit) and D3 (price).
                ValidateExcel.GetWarning(worksheet, HHDVQDPLCell, HHDVQDPL, hoanThanh);
                ValidateExcel.GetWarning(worksheet, nhapSoCell, nhapSo, hoanThanh);

                // SO_DONG_EXCEL_MAU sets where validation stops. If the parameter is absent the
                // value is 0 and no row gets validation, and a non-numeric value makes int.Parse
                // throw.
                var maxRowValidation = int.Parse(SystemParamterService.GetValue("SO_DONG_EXCEL_MAU") ?? "0");
                // The loop runs for i = 2, 4 and 6, so it touches columns B, D and F.
                for (int i = 2; i <= 6; i += 2)
                {
                    worksheetListData.Column(i).Width = 40;
                    worksheetListData.Column(i).Style.WrapText = true;
                    worksheet.Column(i).Style.WrapText = true;
                }
                // Row 1 of ListData is a coloured header and each unit follows from row 2 as
                // "id-text". For example, three units fill B2 to B4, the form that GetData later
                // splits on '-'.
                for (var i = 1; i <= donVitinh.Count() + 1; i++)
                {
                    if (i == 1)
                    {
                        worksheetListData.Cells["B" + i].Value = "Danh sách đối tượng sử dụng";
                        ValidateExcel.GetColor(worksheetListData, worksheetListData.Cells["B" + i].Address);
                    }
                    else
                    {
                        worksheetListData.Cells["B" + i].Value = donVitinh[i - 2].id + "-" + donVitinh[i - 2].text;
                    }
                }
                // The absolute address lets the list validation on the data sheet point to
                // ListData; with three units it becomes ListData!$B$2:$B$4.
                string range = "ListData!" + worksheetListData.Cells["$B$2"].Address + ":" + worksheetListData.Cells["$B$" + (donVitinh.Count() + 1).ToString()].Address;
                // Validation covers rows 4 up to one before maxRowValidation, matching the row
                // where GetData starts reading.
                for (int i = 4; i < maxRowValidation; i++)
                {
                    // set validate văn bản tại cột gia phục vụ thường xuyên
                    using (ExcelRange cell = worksheet.Cells[string.Format("A{0}", i)])
                    {
                        ValidateExcel.GetDataValidation(worksheet, cell.Address, "text");
                    }
                    // set validate văn bản tại cột đơn vị tính
                    using (ExcelRange cell = worksheet.Cells[string.Format("C{0}", i)])
                    {
                        // The stop style rejects a unit typed by hand that is not in the ListData
                        // range.
                        IExcelDataValidationList val5 = worksheet.DataValidations.AddListValidation(cell.Address);
                        val5.Formula.ExcelFormula = range;
                        val5.ShowErrorMessage = true;
                        val5.ErrorStyle = OfficeOpenXml.DataValidation.ExcelDataValidationWarningStyle.stop;
                        val5.Error = "Vui lòng chọn dữ liệu từ danh sách";
                        ValidateExcel.GetDataValidation(worksheet, cell.Address, "category");
                    }
                    // set validate văn bản tại cột Tên HHDV đặc thù
                    using (ExcelRange cell = worksheet.Cells[string.Format("B{0}", i)])
                    {
                        ValidateExcel.GetDataValidation(worksheet, cell.Address, "text");
                    }
                    // set validate văn bản tại cột giá
                    using (ExcelRange cell = worksheet.Cells[string.Format("D{0}", i)])
                    {
                        ValidateExcel.GetDataValidation(worksheet, cell.Address, "number");
                    }
                }
                // The list sheet is locked so users cannot edit the dropdown source in Excel.
                worksheetListData.Protection.IsProtected = true;

                // The GUID makes every download name distinct.
                var fileName = "hhdvqdpl" + "_Template_" + Guid.NewGuid() + ".xlsx";
                // The workbook is rendered to bytes while the package is still open; the response
                // owns the MemoryStream, so disposing the package afterwards does not affect it.
                var output = new System.IO.MemoryStream(excel.GetAsByteArray());
                var result = Request.CreateResponse(HttpStatusCode.OK);
                result.Content = new StreamContent(output);
                result.Content.Headers.ContentDisposition = new ContentDispositionHeaderValue("attachment");
                result.Content.Headers.ContentDisposition.FileName = fileName;
                result.Content.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream");
                return result;
            }
        }

        /// <summary>
        /// Thêm mới
        /// </summary>
        /// <param name="model">thông tin</param>
        [HttpPost]
        public void CreateHHDVQDPL(BangGiaQuyetDinhFormDTO<HHDVQDPLDTO> model)
        {
            // Commit is reached only if the service call returns; if it throws, the transaction is
            // disposed without a commit. The update and delete actions below follow the same
            // pattern.
            using (var dbContextTransaction = _HHDVQDPLService.BeginTransaction())
            {
                var userId = CurrentUser.UserId;
                // The current user's id is passed through so the service can record who made the
                // change.
                _HHDVQDPLService.CreateHHDVQDPL(model, userId);

                dbContextTransaction.Commit();
            }
        }

        /// <summary>
        /// Cập nhật thông tin
        /// </summary>
        /// <param name="model">thông tin</param>
        [HttpPut]
        public void UpdateHHDVQDPL(int id, BangGiaQuyetDinhFormDTO<HHDVQDPLDTO> model)
        {
            using (var dbContextTransaction = _HHDVQDPLService.BeginTransaction())
            {
                var userId = CurrentUser.UserId;
                _HHDVQDPLService.UpdateHHDVQDPL(id, model, userId);

                dbContextTransaction.Commit();
            }
        }

        /// <summary>
        /// Xóa theo quyết định bảng giá
        /// </summary>
        /// <param name="id">mã quyết định bảng giá</param>
        [HttpDelete]
        public void DeleteByQuyetDinhId(int id)
        {
            using (var dbContextTransaction = _HHDVQDPLService.BeginTransaction())
            {
                var userId = CurrentUser.UserId;
                // Deletes by decision id, so all HHDVQDPL rows handled by the service for that
                // decision go in one transaction.
                _HHDVQDPLService.DeleteByQuyetDinhId(id, userId);

                dbContextTransaction.Commit();
            }
        }
    }
}
