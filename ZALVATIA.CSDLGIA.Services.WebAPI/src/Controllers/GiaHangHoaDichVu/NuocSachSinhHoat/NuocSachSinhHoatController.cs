/*
 * Serves the price decisions and price rows of table D_DULIEU_BANGGIA_NSSH over Web API. It can
 * read one decision with its attached file and rows, run a paged search scoped to the caller's
 * unit, and create, update or delete decisions inside a service transaction. It also runs an Excel
 * round trip. GetFileTemplate fills a template with dropdown lists kept on a ListData sheet and
 * writes the marker "NSSH" into cell Q50. GetDataFromFileImport saves an upload, and GetData then
 * rejects any workbook without that marker and parses rows from row 4 onward. The two methods
 * share the column layout B–G and the "id-text" list format, so a change to one must be matched in
 * the other.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.CSDLGIA.Data.Dto.BangGiaQuyetDinh;
using ZALVATIA.CSDLGIA.Data.Dto.Common;
using ZALVATIA.CSDLGIA.Data.Dto.HeThong;
using ZALVATIA.CSDLGIA.Services;
using ZALVATIA.CSDLGIA.Services.BangGiaQuyetDinh;
using ZALVATIA.CSDLGIA.Services.GiaHangHoaDichVu;
using ZALVATIA.CSDLGIA.Services.GiaHangHoaDichVu.NuocSachSinhHoat;
using ZALVATIA.CSDLGIA.Services.Helper;
using ZALVATIA.CSDLGIA.Services.WebAPI.Authorization;
using ZALVATIA.CSDLGIA.Services.WebAPI.Base;
using ZALVATIA.CSDLGIA.Services.WebAPI.Models;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Base;
using ZALVATIA.TSNNTT.Data.Context;
using OfficeOpenXml;
using OfficeOpenXml.DataValidation;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Linq.Dynamic;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web;
using System.Web.Http;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Controllers.GiaHangHoaDichVu.NuocSachSinhHoat
{
    /// <summary>
    /// Applies to every action in the controller; GetPageTraCuuBangGia and GetFileTemplate also
    /// carry AllowAnonymous.
    /// </summary>
    [CustomAuthorize]
    public class NuocSachSinhHoatController : BaseController
    {
        private readonly IThongKeTruyCapService _ThongKeTruyCapService;
        private readonly INuocSachSinhHoatService _NuocSachSinhHoatService;
        private readonly IBangGiaQuyetDinhService _BangGiaQuyetDinhService;
        /// <summary>
        /// Holds the IRepository&lt;int&gt; passed to the constructor; GetData uses it only to
        /// reach the CSDLGIA2Entities context when it reads the current maximum row id.
        /// </summary>
        private readonly IRepository _repository;
        private readonly ICauHinhBangGiaQuyetDinhService _cauHinhBangGiaQuyetDinhService;
        private readonly IDonViService _donViService;

        /// <summary>
        /// All six dependencies are injected and stored unchanged; none is checked for null here.
        /// </summary>
        public NuocSachSinhHoatController(INuocSachSinhHoatService NuocSachSinhHoatService, IBangGiaQuyetDinhService BangGiaQuyetDinhService, IRepository<int> repository,
            IThongKeTruyCapService thongKeTruyCapService, ICauHinhBangGiaQuyetDinhService cauHinhBangGiaQuyetDinhService, IDonViService DonViService)
        {
            _ThongKeTruyCapService = thongKeTruyCapService;
            _NuocSachSinhHoatService = NuocSachSinhHoatService;
            _BangGiaQuyetDinhService = BangGiaQuyetDinhService;
            _repository = repository;
            _cauHinhBangGiaQuyetDinhService = cauHinhBangGiaQuyetDinhService;
            _donViService = DonViService;
        }

        [HttpGet]
        public void GetAllNuocSachSinhHoat()
        {
            // The service result is not passed back, so the action returns no body.
            _NuocSachSinhHoatService.GetAllNuocSachSinhHoat();
        }

        /// <summary>
        /// lay 1 quyet dinh theo ID
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        public BangGiaQuyetDinhNSSHDTO<NuocSachSinhHoatDTO> GetNuocSachSinhHoatbyId(int id)
        {
            var result = new BangGiaQuyetDinhNSSHDTO<NuocSachSinhHoatDTO>();

            // Replaces the empty instance from the line above with whatever Find returns for this
            // decision id.
            result = _BangGiaQuyetDinhService.Find<BangGiaQuyetDinhNSSHDTO<NuocSachSinhHoatDTO>>(x => x.BANGGIA_QUYETDINH_ID == id);

            // The attached file is looked up by the same decision id; when no file record exists,
            // DATA_FILE and TEN_FILE keep the values Find produced.
            var findFileHistory = _BangGiaQuyetDinhService.Find<D_BANGGIA_FILE, FileDTO>(x => x.BANGGIA_QUYETDINH_ID == id);
            if (findFileHistory != null)
            {
                result.DATA_FILE = findFileHistory.DATA_FILE;
                result.TEN_FILE = findFileHistory.TEN_FILE;
            }

            //Fill list bang gia
            result.ListBangGia = _NuocSachSinhHoatService.Filter<NuocSachSinhHoatDTO>(x => x.BANGGIA_QUYETDINH_ID == result.BANGGIA_QUYETDINH_ID).ToList();

            // ListBangGia is filtered by the BANGGIA_QUYETDINH_ID of the loaded decision, which
            // equals the id asked for, so only this decision's price rows are returned.
            return result;
        }

        [HttpPost]
        [AllowAnonymous]
        public async Task<PagingResult<NuocSachSinhHoatDTO>> GetPageTraCuuBangGia(PagingParams<NuocSachSinhHoatAdvanceSearch, D_DULIEU_BANGGIA_NSSH, NuocSachSinhHoatDTO> pagingParams)
        {
            var pagingResult = new PagingResult<NuocSachSinhHoatDTO>();
            // Each call to this search first bumps the access counter kept under service type
            // "NSSH". The record is created when none exists yet, and is otherwise updated by its
            // ID.
            var findThongKe = _ThongKeTruyCapService.Find<TK_LUOT_TRUY_CAP, ThongKeTruyCapDTO>(x => x.LOAI_DICH_VU == "NSSH");
            if (findThongKe == null)
            {
                _ThongKeTruyCapService.CreateThongKeTruyCap("NSSH", findThongKe);
            }
            else
            {
                _ThongKeTruyCapService.UpdateThongKeTruyCap(findThongKe.ID, findThongKe);
            }
            // Callers with a positive UserId get unit-scoped results; every other caller reaches
            // the else branch and sees only publicly disclosed rows.
            if (CurrentUser.UserId > 0)
            {
                var donViId = CurrentUser.DonViId;
                // The same unit is fetched three times to read its hierarchy code (MaPhanCap), its
                // parent (DonViCha) and its level.
                var maPhanCap = _donViService .Find <DonViDTO >(x => x.Id == donViId).MaPhanCap;
                var donViCha = _donViService.Find<DonViDTO>(x => x.Id == donViId).DonViCha;
                var capDonVi = _donViService.Find<DonViDTO>(x => x.Id == donViId).Cap;
                // A unit with a parent sees no public rows of other units here. It sees only rows
                // of its own subtree and its siblings, and only rows whose TRANG_THAI is set.
                if (donViCha != null)
                {
                    // StartsWith on the hierarchy code takes the unit and every unit whose code
                    // extends it. For example, a code 01 matches 01 and 0105. The second term adds
                    // every unit under the same parent.
                    var listDonViId = _donViService.Filter<DonViDTO>(x => x.MaPhanCap.StartsWith(maPhanCap) || x.DonViCha == donViCha).Select(x=> x.Id);
                    var listDV = listDonViId.ToList();
                    pagingResult = await _NuocSachSinhHoatService.GetPagedAsync(pagingParams.ToDtoPagingParams<NuocSachSinhHoatDTO>(x => listDonViId.Contains((int)x.DON_VI_ID)&& x.TRANG_THAI != null));
                }
                else
                {
                    // For a unit with no parent, only the prefix match on its own hierarchy code
                    // is used.
                    var listDonViId = _donViService.Filter<DonViDTO>(x => x.MaPhanCap.StartsWith(maPhanCap)).Select(x => x.Id);
                    var listDV = listDonViId.ToList();
                    // Publicly disclosed rows are always included. Non-public rows are included
                    // only when they belong to the unit's subtree and have a TRANG_THAI.
                    pagingResult = await _NuocSachSinhHoatService.GetPagedAsync(pagingParams.ToDtoPagingParams<NuocSachSinhHoatDTO>(x => x.TrangThaiCongKhai == true || ((x.TrangThaiCongKhai != true && listDonViId.Contains((int)x.DON_VI_ID)) && x.TRANG_THAI != null)));
                }
            }
            else
            {
                // Anonymous search returns only rows with TrangThaiCongKhai set to true, whatever
                // the unit.
                pagingResult = await _NuocSachSinhHoatService.GetPagedAsync(pagingParams.ToDtoPagingParams<NuocSachSinhHoatDTO>(x =>  x.TrangThaiCongKhai == true ));

            }

            return pagingResult;
        }

        #region import file excel
        /// <summary>
        /// Lay du lieu tu file import
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        [HttpPost]
        public async Task<DataPriceConfigurationDTO<NuocSachSinhHoatDTO>> GetDataFromFileImport(BangGiaQuyetDinhFormDTO<NuocSachSinhHoatDTO> model)
        {
            var result = new DataPriceConfigurationDTO<NuocSachSinhHoatDTO>();

            // save file
            var file = FileHelper.SaveFile(model.DATA_FILE_IMPORT, model.TEN_FILE_IMPORT);

            var fileUploadPath = ConfigurationManager.AppSettings["FileUploadPath"];
            // A relative FileUploadPath from configuration is mapped to a physical folder through
            // the current request's server, so this needs an active HTTP context.
            if (!Path.IsPathRooted(fileUploadPath))
            {
                fileUploadPath = System.Web.HttpContext.Current.Server.MapPath(fileUploadPath);
            }

            string filePath = Path.Combine(fileUploadPath, file);
            result = await GetData(filePath);

            return result;
        }

        /// <summary>
        /// Lay du lieu tu file
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        [NonAction]
        public async Task<DataPriceConfigurationDTO<NuocSachSinhHoatDTO>> GetData(string filePath)
        {
            // maxId is the highest existing DULIEU_BANGGIA_ID, or 0 for an empty table; each
            // parsed row gets a provisional id above it.
            int maxId = 0;
            var result = new DataPriceConfigurationDTO<NuocSachSinhHoatDTO>();
            result.ListDataPriceConfiguration = new List<NuocSachSinhHoatDTO>();
            using (ExcelPackage xlPackage = new ExcelPackage(new FileInfo(filePath)))
            {
                // Reads the worksheet at index 1, the same index GetFileTemplate writes its data
                // sheet and marker to.
                var worksheet = xlPackage.Workbook.Worksheets[1];

                var dBEntities = _repository.GetDbContext<CSDLGIA2Entities>();
                maxId = dBEntities.D_DULIEU_BANGGIA_NSSH.Select(x => (int?)x.DULIEU_BANGGIA_ID).Max() ?? 0;

                var invalidForm = false;
                // A workbook counts as a valid template only when Q50 holds exactly "NSSH", the
                // value GetFileTemplate writes. Otherwise nothing is parsed, and the result
                // carries iserror and a message at the end of this method.
                if (worksheet.Cells["Q50"].Value == null)
                {
                    invalidForm = true;
                }
                else if (worksheet.Cells["Q50"].Value.ToString() != "NSSH")
                {
                    invalidForm = true;
                }


                if (!invalidForm)
                {
                    try
                    {
                        // Data starts at row 4, matching the first row that GetFileTemplate gives
                        // validation to.
                        int rowStart = 4;
                        // Parsing stops at the first row whose column B is empty. Rows below a gap
                        // are never read, even if they contain data.
                        while (worksheet.Cells[rowStart, 2].Value != null)
                        {
                            NuocSachSinhHoatDTO dataRow = new NuocSachSinhHoatDTO();
                            try
                            {
                                #region Đối tượng sử dụng
                                // Each cell is parsed on its own, and a bad value only sets
                                // isError. The row is still added, so the caller receives every
                                // row with a flag instead of an exception.
                                if (worksheet.Cells[rowStart, 2].Value != null && worksheet.Cells[rowStart, 2].Value.ToString().Trim() != "")
                                {
                                    try
                                    {
                                        // List cells hold "id-text" as written by GetFileTemplate,
                                        // so the part before the first '-' is the id. "5-abc"
                                        // gives 5, while text without a leading number throws in
                                        // Convert.ToInt32 and marks the row as an error.
                                        string[] data = worksheet.Cells[rowStart, 2].Value.ToString().Trim().Split('-');
                                        dataRow.DOITUONG_SUDUNG_ID = Convert.ToInt32(data[0]);
                                    }
                                    catch
                                    {
                                        dataRow.isError = true;
                                    }
                                }
                                #endregion
                                #region Mục đích sử dụng
                                // Column C, the usage-purpose list, is parsed the same way as
                                // column B.
                                if (worksheet.Cells[rowStart, 3].Value != null && worksheet.Cells[rowStart, 3].Value.ToString().Trim() != "")
                                {
                                    try
                                    {
                                        string[] data = worksheet.Cells[rowStart, 3].Value.ToString().Trim().Split('-');
                                        dataRow.MUCDICH_SUDUNG_ID = Convert.ToInt32(data[0]);
                                    }
                                    catch
                                    {
                                        dataRow.isError = true;
                                    }
                                }
                                #endregion
                                #region Định mức sử dụng
                                // Column D, the usage-norm list, is parsed the same way.
                                if (worksheet.Cells[rowStart, 4].Value != null && worksheet.Cells[rowStart, 4].Value.ToString().Trim() != "")
                                {
                                    try
                                    {
                                        string[] data = worksheet.Cells[rowStart, 4].Value.ToString().Trim().Split('-');
                                        dataRow.DINHMUC_SUDUNG_ID = Convert.ToInt32(data[0]);
                                    }
                                    catch
                                    {
                                        dataRow.isError = true;
                                    }
                                }
                                #endregion
                                #region Hiệu lực thi hành từ
                                // Dates are first tried as text with DateTime.TryParse in the
                                // server's current culture. If that fails, the cell is read as an
                                // Excel serial number through FromOADate. A serial such as 45000
                                // is accepted, but a fractional one such as 45000.5 fails
                                // long.Parse and flags the row.
                                if (worksheet.Cells[rowStart, 5].Value != null && worksheet.Cells[rowStart, 5].Value.ToString().Trim() != "")
                                {
                                    DateTime value;
                                    if (DateTime.TryParse(worksheet.Cells[rowStart, 5].Value.ToString().Trim(), out value))
                                    {
                                        dataRow.HIEU_LUC_TU = value;
                                    }
                                    else
                                    {
                                        try
                                        {
                                            long date = long.Parse(worksheet.Cells[rowStart, 5].Value.ToString().Trim());
                                            dataRow.HIEU_LUC_TU = DateTime.FromOADate(date);
                                        }
                                        catch
                                        {
                                            dataRow.isError = true;
                                        }
                                    }
                                }
                                #endregion
                                #region Hiệu lực thi hành đến
                                // The end date in column F follows the same two-step parse as the
                                // start date.
                                if (worksheet.Cells[rowStart, 6].Value != null && worksheet.Cells[rowStart, 6].Value.ToString().Trim() != "")
                                {
                                    DateTime value;
                                    if (DateTime.TryParse(worksheet.Cells[rowStart, 6].Value.ToString().Trim(), out value))
                                    {
                                        dataRow.HIEU_LUC_DEN = value;
                                    }
                                    else
                                    {
                                        try
                                        {
                                            long date = long.Parse(worksheet.Cells[rowStart, 6].Value.ToString().Trim());
                                            dataRow.HIEU_LUC_DEN = DateTime.FromOADate(date);
                                        }
                                        catch
                                        {
                                            dataRow.isError = true;
                                        }
                                    }
                                }
                                #endregion
                                #region Đơn giá 
                                // The unit price in column G is parsed with decimal.TryParse in
                                // the current culture. A value that does not parse flags the row
                                // and leaves DON_GIA unset.
                                if (worksheet.Cells[rowStart, 7].Value != null && worksheet.Cells[rowStart, 7].Value.ToString().Trim() != "")
                                {
                                    decimal value;
                                    if (decimal.TryParse(worksheet.Cells[rowStart, 7].Value.ToString().Trim(), out value))
                                    {
                                        dataRow.DON_GIA = value;
                                    }
                                    else
                                    {
                                        dataRow.isError = true;
                                    }
                                }
                                #endregion
                                #region Địa bàn tỉnh
                                // The area code comes from the logged-in user, not from the file.
                                dataRow.MA_DIA_BAN = CurrentUser.MaDiaBan;
                                #endregion
                                #region Generate DULIEU_BANGGIA_ID for row
                                // Provisional ids are numbered by sheet row. With maxId 120, row 4
                                // gets 121 and row 5 gets 122.
                                dataRow.DULIEU_BANGGIA_ID = maxId + (rowStart - 3);
                                #endregion

                                // soBanGhi counts only rows without errors, whereas tongSoBanGhi
                                // below counts every row read.
                                if (!dataRow.isError)
                                {
                                    result.soBanGhi++;
                                }
                                result.ListDataPriceConfiguration.Add(dataRow);
                                rowStart++;

                            }
                            catch (Exception)
                            {
                                // Any other failure while handling a row still records it as an
                                // error and advances rowStart, so the loop cannot stall on the
                                // same row.
                                dataRow.isError = true;
                                result.ListDataPriceConfiguration.Add(dataRow);
                                rowStart++;
                            }
                        }

                        // Writes the package back to the same saved upload file.
                        xlPackage.Save();
                        // rowStart ends on the first empty row, so the total is the number of rows
                        // read. If rows 4–6 are filled, the loop stops at 7 and the total is 3.
                        result.tongSoBanGhi = rowStart - 4;
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }
                }
                else
                {
                    // The template check failed, so the list stays empty and both counters stay 0.
                    result.iserror = true;
                    result.errormess = "Mẫu import dữ liệu không đúng. Vui lòng chọn đúng file mẫu.";
                }
            }

            return result;
        }
        #endregion

        /// <summary>
        /// Lay file mau import
        /// </summary>
        /// <returns></returns>
        [AllowAnonymous]
        [HttpGet]
        public async Task<HttpResponseMessage> GetFileTemplate()
        {
            // FileTemplatePath is resolved the same way as the upload folder, relative paths going
            // through Server.MapPath.
            var templatePath = ConfigurationManager.AppSettings["FileTemplatePath"];
            if (!Path.IsPathRooted(templatePath))
            {
                templatePath = HttpContext.Current.Server.MapPath(templatePath);
            }

            string url = Path.Combine(templatePath, "nuocsachsinhhoat.xlsx");
            // Only active entries of the three lookup tables go into the dropdown lists. Their ids
            // must match what GetData later reads back from columns B–D.
            var DTO = _NuocSachSinhHoatService.Filter<C_DOITUONG_SUDUNG, DoiTuongSuDungDTOSelect>(x => x.TRANG_THAI == (int)TrangThaiHoatDong.Hoatdong).OrderBy(x => true).ToList();
            var MDSD = _NuocSachSinhHoatService.Filter<C_MUCDICH_SUDUNG, MucDichSuDungDTOSelect>(x => x.TRANGTHAI == (int)TrangThaiHoatDong.Hoatdong).OrderBy(x => true).ToList();
            var DMSD = _NuocSachSinhHoatService.Filter<C_DINHMUC_SUDUNG, DinhMucSuDungDTOSelect>(x => x.TRANGTHAI == (int)TrangThaiHoatDong.Hoatdong).OrderBy(x => true).ToList();
            FileInfo template = new FileInfo(url);
            string error_3 = "Chỉ được phép chọn dữ liệu";
            string error_8 = "Chỉ được phép nhập số";
            string error_9 = "Nhập thông tin ngày tháng đúng định dạng dd/MM/yyyy (ngày, tháng, năm)";
            string Style = "TH";
            using (ExcelPackage xlPackage = new ExcelPackage(template))
            {
                var worksheet = xlPackage.Workbook.Worksheets[1];
                // The added ListData sheet holds the dropdown source lists and is protected before
                // download.
                var hidden = xlPackage.Workbook.Worksheets.Add("ListData");
                // Writes the marker that GetData requires in Q50, so only files produced here pass
                // the import check.
                worksheet.Cells["Q50"].Value = "NSSH";

                //Validate Cell b3
                ExcelRange b3 = worksheet.Cells["B3"];
                // Row 3 holds the column headings. Each heading gets a hint: B–D for list
                // selection, E–F for date format and G for numbers.
                ValidateExcel.GetWarning(worksheet, b3, error_3, Style);
                //Validate Cell C3
                ExcelRange c3 = worksheet.Cells["C3"];
                ValidateExcel.GetWarning(worksheet, c3, error_3, Style);
                //Validate Cell d3
                ExcelRange d3 = worksheet.Cells["D3"];
                ValidateExcel.GetWarning(worksheet, d3, error_3, Style);
                //Validate Cell e3
                ExcelRange e3 = worksheet.Cells["E3"];
                ValidateExcel.GetWarning(worksheet, e3, error_9, Style);
                //Validate Cell f3
                ExcelRange f3 = worksheet.Cells["F3"];
                ValidateExcel.GetWarning(worksheet, f3, error_9, Style);
                //Validate Cell g3
                ExcelRange g3 = worksheet.Cells["G3"];
                ValidateExcel.GetWarning(worksheet, g3, error_8, Style);

                #region Do Data 
                // Sets columns 2, 4 and 6 (B, D, F) to width 40 on the list sheet and turns on
                // wrapping for those columns on both sheets.
                for (int i = 2; i <= 6; i = i + 2)
                {
                    hidden.Column(i).Width = 40;
                    hidden.Column(i).Style.WrapText = true;
                    worksheet.Column(i).Style.WrapText = true;
                }
                #region DTOList
                // Row 1 of each list column is a coloured title, and entries fill rows 2 to
                // Count+1, so entry k of the list lands in row k+2.
                for (int i = 1; i <= DTO.Count + 1; i++)
                {
                    if (i == 1)
                    {
                        hidden.Cells["B" + i.ToString()].Value = "Danh sách đối tượng sử dụng";
                        ValidateExcel.GetColor(hidden,hidden.Cells["B" + i.ToString()].Address);
                    }
                    else
                    {
                        // Writes each entry as id, '-', text; GetData splits on the first '-' to
                        // recover the id.
                        hidden.Cells["B" + i.ToString()].Value = DTO[i - 2].id + "-" + DTO[i - 2].text;
                    }
                }
                #endregion
                #region MDSDList
                for (int i = 1; i <= MDSD.Count + 1; i++)
                {
                    if (i == 1)
                    {
                        hidden.Cells["D" + i.ToString()].Value = "Danh sách mục đích sử dụng";
                        ValidateExcel.GetColor(hidden, hidden.Cells["D" + i.ToString()].Address);
                    }
                    else
                    {
                        hidden.Cells["D" + i.ToString()].Value = MDSD[i - 2].id + "-" + MDSD[i - 2].text;
                    }
                }
                #endregion
                #region DMSD
                for (int i = 1; i <= DMSD.Count + 1; i++)
                {
                    if (i == 1)
                    {
                        hidden.Cells["F" + i.ToString()].Value = "Danh sách định mức sử dụng";
                        ValidateExcel.GetColor(hidden, hidden.Cells["F" + i.ToString()].Address);
                    }
                    else
                    {
                        hidden.Cells["F" + i.ToString()].Value = DMSD[i - 2].id + "-" + DMSD[i - 2].text;
                    }
                }
                #endregion
                #region Do data
                // The list ranges cover rows 2 to Count+1 of columns B, D and F. With 3 entries
                // the range spans rows 2–4. With an empty list it runs from row 2 back to row 1,
                // the title.
                string refDTO = "ListData!" + hidden.Cells["$B$2"].Address + ":" + hidden.Cells["$B$" + (DTO.Count + 1).ToString()].Address;
                string refMDSD = "ListData!" + hidden.Cells["$D$2"].Address + ":" + hidden.Cells["$D$" + (MDSD.Count + 1).ToString()].Address;
                string refDMSD = "ListData!" + hidden.Cells["$F$2"].Address + ":" + hidden.Cells["$F$" + (DMSD.Count + 1).ToString()].Address;
                // The number of prepared rows comes from system parameter SO_DONG_EXCEL_MAU. A
                // missing value becomes 0, which skips the loop, and a non-numeric value throws in
                // int.Parse.
                int countRow = int.Parse(SystemParamterService.GetValue("SO_DONG_EXCEL_MAU") ?? "0");
                // Validation runs from row 4 to countRow-1. With countRow 100, rows 4–99 get it,
                // which is 96 rows.
                for (int j = 4; j < countRow; j++)
                {
                    using (ExcelRange a = worksheet.Cells["A" + j.ToString()])
                    {
                        ValidateExcel.GetDataValidation(worksheet, a.Address, "text");
                    }

                    using (ExcelRange b = worksheet.Cells["B" + j.ToString()])
                    {
                        // Column B gets a dropdown backed by the ListData object list, so the cell
                        // holds the "id-text" string GetData parses.
                        var col_DTO = worksheet.DataValidations.AddListValidation(b.Address);
                        col_DTO.Formula.ExcelFormula = refDTO;

                        col_DTO.ShowErrorMessage = true;
                        // The stop style blocks values not found in the list rather than only
                        // warning.
                        col_DTO.ErrorStyle = OfficeOpenXml.DataValidation.ExcelDataValidationWarningStyle.stop;
                        col_DTO.Error = "Vui lòng chọn dữ liệu từ danh sách";

                        ValidateExcel.GetDataValidation(worksheet, b.Address, "category");
                    }

                    // Column C uses the purpose list and column D the norm list, mirroring columns
                    // 3 and 4 in GetData.
                    using (ExcelRange b = worksheet.Cells["C" + j.ToString()])
                    {
                        var col_MDSD = worksheet.DataValidations.AddListValidation(b.Address);
                        col_MDSD.Formula.ExcelFormula = refMDSD;

                        col_MDSD.ShowErrorMessage = true;
                        col_MDSD.ErrorStyle = OfficeOpenXml.DataValidation.ExcelDataValidationWarningStyle.stop;
                        col_MDSD.Error = "Vui lòng chọn dữ liệu từ danh sách";

                        ValidateExcel.GetDataValidation(worksheet, b.Address, "category");
                    }

                    using (ExcelRange b = worksheet.Cells["D" + j.ToString()])
                    {
                        var col_DMSD = worksheet.DataValidations.AddListValidation(b.Address);
                        col_DMSD.Formula.ExcelFormula = refDMSD;

                        col_DMSD.ShowErrorMessage = true;
                        col_DMSD.ErrorStyle = OfficeOpenXml.DataValidation.ExcelDataValidationWarningStyle.stop;
                        col_DMSD.Error = "Vui lòng chọn dữ liệu từ danh sách";

                        ValidateExcel.GetDataValidation(worksheet, b.Address, "category");
                    }

                    // E and F get date validation and G numeric validation, matching the parsing
                    // of columns 5–7 in GetData.
                    using (ExcelRange e = worksheet.Cells["E" + j.ToString()])
                    {
                        ValidateExcel.GetDataValidation(worksheet, e.Address, "date");
                    }

                    using (ExcelRange f = worksheet.Cells["F" + j.ToString()])
                    {
                        ValidateExcel.GetDataValidation(worksheet, f.Address, "date");
                    }

                    using (ExcelRange g = worksheet.Cells["G" + j.ToString()])
                    {
                        ValidateExcel.GetDataValidation(worksheet, g.Address, "number");
                    }
                }
                #endregion
                #endregion
                // add protext
                hidden.Protection.IsProtected = true;
                // A new Guid in the download name keeps each generated file name distinct.
                var fileName = "NuocSachSinhHoat_Template_" + Guid.NewGuid() + ".xlsx";
                // The bytes are taken from the package into a memory stream first, so the response
                // does not depend on the package once it is disposed.
                var stream = new MemoryStream(xlPackage.GetAsByteArray());
                var result = Request.CreateResponse(HttpStatusCode.OK);
                result.Content = new StreamContent(stream);
                // Served as an attachment with a generic binary content type, which makes the
                // client save the file rather than display it.
                result.Content.Headers.ContentDisposition = new System.Net.Http.Headers.ContentDispositionHeaderValue("attachment");
                result.Content.Headers.ContentDisposition.FileName = fileName;
                result.Content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/octet-stream");
                xlPackage.Dispose();
                return result;
            }
        }


        /// <summary>
        /// tao mới 1 quyết định giá
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        public void CreateNuocSachSinhHoat(BangGiaQuyetDinhNSSHDTO<NuocSachSinhHoatDTO> model)
        {
            // The service call runs inside its transaction, and Commit is reached only if the call
            // returns without throwing; on an exception the transaction is disposed uncommitted.
            using (var transaction = _NuocSachSinhHoatService.BeginTransaction())
            {
                var currentUserId = CurrentUser.UserId;
                _NuocSachSinhHoatService.CreateNuocSachSinhHoat(model, currentUserId);
                transaction.Commit();
            }
        }

        /// <summary>
        /// Update quyết định giá và bảng giá
        /// </summary>
        /// <returns></returns>
        [HttpPut]
        public void UpdateNuocSachSinhHoat(int id, BangGiaQuyetDinhNSSHDTO<NuocSachSinhHoatDTO> model)
        {
            // Update follows the same pattern, passing the decision id and the current user id to
            // the service before committing.
            using (var transaction = _NuocSachSinhHoatService.BeginTransaction())
            {
                var currentUserId = CurrentUser.UserId;
                _NuocSachSinhHoatService.UpdateNuocSachSinhHoat(id, model, currentUserId);
                transaction.Commit();
            }
        }

        /// <summary>
        /// Xoa quyết định giá, bảng giá và file
        /// </summary>
        /// <returns></returns>
        [HttpDelete]
        public void DeleteByQuyetDinhId(int id)
        {
            // Delete uses the same transaction pattern; what the service removes for the given
            // decision id is decided there.
            using (var transaction = _NuocSachSinhHoatService.BeginTransaction())
            {
                var currentUserId = CurrentUser.UserId;
                _NuocSachSinhHoatService.DeleteByQuyetDinhId(id, currentUserId);
                transaction.Commit();
            }
        }

    }
}
