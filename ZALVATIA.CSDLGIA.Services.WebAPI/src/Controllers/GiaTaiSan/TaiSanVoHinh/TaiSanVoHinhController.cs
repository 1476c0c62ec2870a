/*
 * Serves the intangible-asset price-table screens: a paged lookup, single-decision loading,
 * create/update/delete passed on to ITaiSanVoHinhService, and an Excel template download and
 * import. The paged lookup picks its row filter from the caller's identity and bumps the "TSVH"
 * access counter on every call. GetFileTemplate and GetData form a pair. The template writes the
 * marker "TSVH" into Q50 and puts "id-text" dropdowns in columns C and D. The import rejects any
 * workbook without that marker and reads columns B to L from row 4 onward, splitting C and D on
 * '-' to get the ids back.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.CSDLGIA.Data.Dto.Common;
using ZALVATIA.CSDLGIA.Services.Base;
using ZALVATIA.CSDLGIA.Services.GiaHangHoaDichVu;
using ZALVATIA.CSDLGIA.Services.GiaTaiSan;
using ZALVATIA.CSDLGIA.Services.Helper;
using ZALVATIA.CSDLGIA.Services.WebAPI.Authorization;
using ZALVATIA.CSDLGIA.Services.WebAPI.Base;
using ZALVATIA.CSDLGIA.Services.WebAPI.Models;
using ZALVATIA.Utils.Repository;
using OfficeOpenXml;
using OfficeOpenXml.DataValidation;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using System.Web;
using System.Web.Http;
using ZALVATIA.CSDLGIA.Services.BangGiaQuyetDinh;
using ZALVATIA.Utils.Service.Base;
using DryIoc;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Controllers.GiaTaiSan.TaiSanVoHinh
{
    /// <summary>
    /// CustomAuthorize applies to every action unless the action opts out with AllowAnonymous, as
    /// GetPageTraCuuBangGia and GetFileTemplate do.
    /// </summary>
    [CustomAuthorize]
    public class TaiSanVoHinhController : BaseController
    {
        /// <summary>
        /// Used only by the paged lookup, to read and update the access counter row for the "TSVH"
        /// service type.
        /// </summary>
        private readonly IThongKeTruyCapService _ThongKeTruyCapService;
        private readonly ITaiSanVoHinhService _TaiSanVoHinhService;
        private readonly IBangGiaQuyetDinhService _bangGiaQuyetDinhService;
        /// <summary>
        /// Injected as IRepository&lt;int&gt; but stored as IRepository. GetData uses it only to
        /// reach the CSDLGIA2Entities context for the current maximum row id.
        /// </summary>
        private readonly IRepository _repository;
        public TaiSanVoHinhController(ITaiSanVoHinhService TaiSanVoHinhService,
            IBangGiaQuyetDinhService bangGiaQuyetDinhService,
            IThongKeTruyCapService thongKeTruyCapService,
            IRepository<int> repository)
        {
            _ThongKeTruyCapService = thongKeTruyCapService;
            _TaiSanVoHinhService = TaiSanVoHinhService;
            _bangGiaQuyetDinhService = bangGiaQuyetDinhService;
            _repository = repository;
        }
        /// <summary>
        /// The service call's result is not returned, so this action always answers with an empty
        /// body.
        /// </summary>
        [HttpGet]
        public void GetAllTaiSanVoHinh()
        {
            _TaiSanVoHinhService.GetAllTaiSanVoHinh();
        }

        /// <summary>
        /// Anonymous callers arrive with CurrentUser.UserId equal to 0, and that is the value the
        /// branch below tests.
        /// </summary>
        [HttpPost]
        [AllowAnonymous]
        public async Task<PagingResult<TaiSanVoHinhDTO>> GetPageTraCuuBangGia(PagingParams<TaiSanVoHinhAdvanceSearch, D_DULIEU_BANGGIA_TSVH, TaiSanVoHinhDTO> pagingParams)
        {
            var itemSessions = new PagingResult<TaiSanVoHinhDTO>();
            // Anonymous callers see only rows whose decision status TRANG_THAI_QD is 1. Signed-in
            // users also see rows with any other status that belong to their own unit.
            if (CurrentUser.UserId == 0)
            {
                itemSessions = await _TaiSanVoHinhService.GetPagedAsync<TaiSanVoHinhDTO>(
                    pagingParams.ToDtoPagingParams(x => x.TRANG_THAI_QD == 1));
            }
            else
            {
                // Copied into a local so the filter expression captures a plain int rather than
                // reading CurrentUser when the query runs.
                int donViId = CurrentUser.DonViId;
                itemSessions = await _TaiSanVoHinhService.GetPagedAsync<TaiSanVoHinhDTO>(
                    pagingParams.ToDtoPagingParams(x => x.TRANG_THAI_QD == 1 || (x.TRANG_THAI_QD != 1 && x.DON_VI_ID == donViId)));
            }
            // Every lookup request counts as one access for "TSVH". The counter row is created on
            // the first request and updated on later ones.
            var thongKeTruyCap = _ThongKeTruyCapService.Find<TK_LUOT_TRUY_CAP, ThongKeTruyCapDTO>(x => x.LOAI_DICH_VU == "TSVH");
            if (thongKeTruyCap == null)
            {
                _ThongKeTruyCapService.CreateThongKeTruyCap("TSVH", thongKeTruyCap);
            }
            else
            {
                _ThongKeTruyCapService.UpdateThongKeTruyCap(thongKeTruyCap.ID, thongKeTruyCap);
            }

            return itemSessions;
        }
        [HttpGet]
        public BangGiaQuyetDinhFormDTO<TaiSanVoHinhDTO> GetTaiSanVoHinhbyId(int id)
        {

            // Loads the decision header by id. The attached file and the price rows are then
            // filled in from separate lookups keyed on the same BANGGIA_QUYETDINH_ID.
            var result = _bangGiaQuyetDinhService.Find<D_BANGGIA_QUYETDINH, BangGiaQuyetDinhFormDTO<TaiSanVoHinhDTO>>(x => x.BANGGIA_QUYETDINH_ID == id);
            var file = _bangGiaQuyetDinhService.Find<D_BANGGIA_FILE, FileDTO>(x => x.BANGGIA_QUYETDINH_ID == id);
            // Decisions without a stored file keep whatever DATA_FILE and TEN_FILE the header
            // mapping produced.
            if (file != null)
            {
                result.DATA_FILE = file.DATA_FILE;
                result.TEN_FILE = file.TEN_FILE;
            }
            // Rows are filtered by the id read back from the loaded header, not by the raw request
            // id.
            result.ListBangGia = _TaiSanVoHinhService.Filter<TaiSanVoHinhDTO>(x => x.BANGGIA_QUYETDINH_ID == result.BANGGIA_QUYETDINH_ID).ToList();
            return result;

        }
        [HttpPost]
        public void CreateTaiSanVoHinh(BangGiaQuyetDinhFormDTO<TaiSanVoHinhDTO> model)
        {
            // The service call runs inside a transaction and Commit is reached only if it returns
            // normally. If it throws, the using block disposes the transaction without committing.
            using (var trans = _TaiSanVoHinhService.BeginTransaction())
            {
                var data = model;
                // The current user's UserId is what gets passed in the DONVIID argument.
                // UpdateTaiSanVoHinh below passes the same value.
                int DONVIID = CurrentUser.UserId;
                _TaiSanVoHinhService.CreateTaiSanVoHinh(DONVIID, data);
                trans.Commit();
            }
        }

        /// <summary>
        /// Returns the parsed rows for preview, each with its own isError flag plus counts. Nothing
        /// here writes the rows to the price tables.
        /// </summary>
        [HttpPost]
        public async Task<DataPriceConfigurationDTO<TaiSanVoHinhDTO>> GetDataFromFileImport(BangGiaQuyetDinhFormDTO<TaiSanVoHinhDTO> model)
        {
            // The client-supplied name is reduced to a bare file name before saving. The name
            // FileHelper.SaveFile returns is then joined to the configured upload folder.
            string NewFileName = FileHelper.SaveFile(model.DATA_FILE_IMPORT, GetPlainFileName(model.TEN_FILE_IMPORT));
            var path = ConfigurationManager.AppSettings["FileUploadPath"];
            // A relative FileUploadPath setting is resolved against the web application root
            // through Server.MapPath.
            if (!Path.IsPathRooted(path))
            {
                path = HttpContext.Current.Server.MapPath(path);
            }
            var filePath = Path.Combine(path, NewFileName);
            // The combined path must resolve inside the upload folder, otherwise the request ends
            // with 400 before any workbook is opened.
            if (!IsInsideFolder(path, filePath))
            {
                throw new HttpResponseException(HttpStatusCode.BadRequest);
            }
            return await GetData(filePath);
        }

        /// <summary>
        /// Strips any directory part from an uploaded name. Both separator styles are first turned
        /// into the platform separator, so "..\\x/y.xlsx" yields "y.xlsx". Null or empty input is
        /// returned unchanged.
        /// </summary>
        private static string GetPlainFileName(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                return fileName;
            }
            try
            {
                return Path.GetFileName(fileName.Replace('\\', '/').Replace('/', Path.DirectorySeparatorChar));
            }
            catch (ArgumentException)
            {
                // Path APIs raise ArgumentException for characters that are not allowed in paths.
                // That case is turned into a 400 response instead of a server error.
                throw new HttpResponseException(HttpStatusCode.BadRequest);
            }
        }

        /// <summary>
        /// Compares full, normalised paths without regard to case. An empty folder stands for the
        /// current directory.
        /// </summary>
        private static bool IsInsideFolder(string folder, string filePath)
        {
            var baseFull = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            var fileFull = Path.GetFullPath(filePath);
            return fileFull.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase);
        }
        /// <summary>
        /// NonAction keeps this public method from being routed as an endpoint. It is reached only
        /// through GetDataFromFileImport.
        /// </summary>
        [NonAction]
        public async Task<DataPriceConfigurationDTO<TaiSanVoHinhDTO>> GetData(string filePath)
        {
            var data = new DataPriceConfigurationDTO<TaiSanVoHinhDTO>();
            data.ListDataPriceConfiguration = new List<TaiSanVoHinhDTO>();
            using (ExcelPackage package = new ExcelPackage(new FileInfo(filePath)))
            {

                // Reads the worksheet at index 1, the same index GetFileTemplate fills, so an
                // import works on the sheet the template prepared.
                ExcelWorksheet worksheet = package.Workbook.Worksheets[1];
                var context = _repository.GetDbContext<CSDLGIA2Entities>();
                int idMax = 0;
                // Current highest row id, or 0 on an empty table. The nullable cast lets Max
                // return null instead of throwing when there are no rows.
                idMax = context.D_DULIEU_BANGGIA_TSVH.Select(x => (int?)x.DULIEU_BANGGIA_ID).Max() ?? 0;

                bool error = false;
                // Q50 holds the "TSVH" marker written by GetFileTemplate. A missing or different
                // value means the workbook did not come from that template, and no rows are read.
                if (worksheet.Cells["Q50"].Value == null)
                {
                    error = true;
                }
                else if (worksheet.Cells["Q50"].Value.ToString() != "TSVH")
                {
                    error = true;
                }

                if (error == false)
                {
                    try
                    {
                        // Data starts at row 4, below the header rows the template labels. The
                        // loop stops at the first row where both column B (name) and column C
                        // (group) are empty, even if later rows have data.
                        int rowCheck = 4;
                        while (worksheet.Cells[rowCheck, 2].Value != null || worksheet.Cells[rowCheck, 3].Value != null)
                        {

                            // Each row becomes one DTO, and a failed row is still added to the
                            // list with isError set.
                            var taiSaVoHinhAdd = new TaiSanVoHinhDTO();
                            try
                            {
                                if (worksheet.Cells[rowCheck, 2].Value != null && worksheet.Cells[rowCheck, 2].Value.ToString().Trim() != "")
                                {
                                    taiSaVoHinhAdd.TEN_TAI_SAN = worksheet.Cells[rowCheck, 2].Value.ToString().Trim();
                                }
                                if (worksheet.Cells[rowCheck, 3].Value != null && worksheet.Cells[rowCheck, 3].Value.ToString().Trim() != "")
                                {
                                    try
                                    {
                                        // Dropdown values have the form "id-text", so the part
                                        // before the first '-' is the id. For example, "5-Group A"
                                        // gives 5. Text with no leading number makes Convert
                                        // throw, and the catch flags the row.
                                        string[] Items1 = worksheet.Cells[rowCheck, 3].Value.ToString().Trim().Split('-');
                                        taiSaVoHinhAdd.NHOM_TAI_SAN_ID = Convert.ToInt32(Items1[0]);
                                    }
                                    catch
                                    {
                                        taiSaVoHinhAdd.isError = true;
                                    }
                                }
                                if (worksheet.Cells[rowCheck, 4].Value != null && worksheet.Cells[rowCheck, 4].Value.ToString().Trim() != "")
                                {
                                    try
                                    {
                                        string[] Items1 = worksheet.Cells[rowCheck, 4].Value.ToString().Trim().Split('-');
                                        // Same "id-text" parsing as the group column, here applied
                                        // to the type list from column D.
                                        taiSaVoHinhAdd.LOAI_TAI_SAN_ID = Convert.ToInt32(Items1[0]);
                                    }
                                    catch
                                    {
                                        taiSaVoHinhAdd.isError = true;
                                    }
                                }
                                if (worksheet.Cells[rowCheck, 5].Value != null && worksheet.Cells[rowCheck, 5].Value.ToString().Trim() != "")
                                {
                                    try
                                    {
                                        int outNam;
                                        // TryParse does not throw. A value it cannot parse leaves
                                        // 0 in the field and the row is not flagged. The same
                                        // holds for the other TryParse columns below.
                                        int.TryParse(worksheet.Cells[rowCheck, 5].Value.ToString(), out outNam);
                                        taiSaVoHinhAdd.NAM_TRICH_LAP = outNam;
                                    }
                                    catch
                                    {
                                        taiSaVoHinhAdd.isError = true;
                                    }
                                }
                                if (worksheet.Cells[rowCheck, 6].Value != null && worksheet.Cells[rowCheck, 6].Value.ToString().Trim() != "")
                                {
                                    try
                                    {
                                        int outSD;
                                        int.TryParse(worksheet.Cells[rowCheck, 6].Value.ToString(), out outSD);
                                        taiSaVoHinhAdd.NAM_SU_DUNG = outSD;
                                    }
                                    catch
                                    {
                                        taiSaVoHinhAdd.isError = true;
                                    }
                                }

                                if (worksheet.Cells[rowCheck, 7].Value != null && worksheet.Cells[rowCheck, 7].Value.ToString().Trim() != "")
                                {
                                    try
                                    {
                                        int outSoTang;
                                        int.TryParse(worksheet.Cells[rowCheck, 7].Value.ToString(), out outSoTang);
                                        taiSaVoHinhAdd.SO_TANG = outSoTang;
                                    }
                                    catch
                                    {
                                        taiSaVoHinhAdd.isError = true;
                                    }
                                }
                                if (worksheet.Cells[rowCheck, 8].Value != null && worksheet.Cells[rowCheck, 8].Value.ToString().Trim() != "")
                                {
                                    try
                                    {
                                        decimal diention;
                                        // decimal.TryParse uses the server's current culture, so
                                        // the decimal separator it accepts depends on that
                                        // setting.
                                        decimal.TryParse(worksheet.Cells[rowCheck, 8].Value.ToString(), out diention);
                                        taiSaVoHinhAdd.DIEN_TICH = diention;
                                    }
                                    catch
                                    {
                                        taiSaVoHinhAdd.isError = true;
                                    }
                                }
                                if (worksheet.Cells[rowCheck, 9].Value != null && worksheet.Cells[rowCheck, 9].Value.ToString().Trim() != "")
                                {
                                    // Technical specification text is kept as written, without
                                    // trimming, unlike the name in column B.
                                    taiSaVoHinhAdd.THONGSO_KYTHUAT = worksheet.Cells[rowCheck, 9].Value.ToString();
                                }
                                if (worksheet.Cells[rowCheck, 10].Value != null && worksheet.Cells[rowCheck, 10].Value.ToString().Trim() != "")
                                {
                                    try
                                    {
                                        decimal chatLuong;
                                        decimal.TryParse(worksheet.Cells[rowCheck, 10].Value.ToString(), out chatLuong);
                                        taiSaVoHinhAdd.CHATLUONG_CONLAI = chatLuong;
                                    }
                                    catch
                                    {
                                        taiSaVoHinhAdd.isError = true;
                                    }
                                }

                                if (worksheet.Cells[rowCheck, 11].Value != null && worksheet.Cells[rowCheck, 11].Value.ToString().Trim() != "")
                                {
                                    try
                                    {
                                        decimal Gia;
                                        decimal.TryParse(worksheet.Cells[rowCheck, 11].Value.ToString(), out Gia);
                                        taiSaVoHinhAdd.NGUYEN_GIA = Gia;
                                    }
                                    catch
                                    {
                                        taiSaVoHinhAdd.isError = true;
                                    }
                                }
                                if (worksheet.Cells[rowCheck, 12].Value != null && worksheet.Cells[rowCheck, 12].Value.ToString().Trim() != "")
                                {
                                    try
                                    {
                                        decimal Gia;
                                        decimal.TryParse(worksheet.Cells[rowCheck, 12].Value.ToString(), out Gia);
                                        taiSaVoHinhAdd.GIATRI_CONLAI = Gia;
                                    }
                                    catch
                                    {
                                        taiSaVoHinhAdd.isError = true;
                                    }
                                }

                                // Every imported row takes the area code of the signed-in user,
                                // not a value from the sheet.
                                taiSaVoHinhAdd.MA_DIA_BAN = CurrentUser.MaDiaBan;
                                // Provisional ids continue from the table's current maximum. With
                                // idMax 120, row 4 gets 121 and row 5 gets 122.
                                taiSaVoHinhAdd.DULIEU_BANGGIA_ID = idMax + rowCheck - 3;
                                if (taiSaVoHinhAdd.isError == false)
                                {
                                    // soBanGhi counts only rows without isError, while
                                    // tongSoBanGhi below counts every row read.
                                    data.soBanGhi += 1;
                                }
                                data.ListDataPriceConfiguration.Add(taiSaVoHinhAdd);
                                rowCheck += 1;
                            }
                            catch
                            {
                                taiSaVoHinhAdd.isError = true;
                                data.ListDataPriceConfiguration.Add(taiSaVoHinhAdd);
                                rowCheck += 1;
                            }

                        }
                        package.Save();
                        // The loop ends on the first empty row. If rows 4 to 9 hold data, rowCheck
                        // stops at 10 and the total is 6.
                        data.tongSoBanGhi = (rowCheck - 4);
                        return data;
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }
                }
                else
                {
                    // A wrong template yields an empty list with iserror and a message, not an
                    // exception, so the client can show the message.
                    data.iserror = true;
                    data.errormess = "Mẫu import dữ liệu không đúng. Vui lòng chọn đúng file mẫu.";
                }
                return data;
            }
        }


        /// <summary>
        /// The current user's UserId is passed as the third argument to the service update.
        /// </summary>
        [HttpPut]
        public void UpdateTaiSanVoHinh(int id, BangGiaQuyetDinhFormDTO<TaiSanVoHinhDTO> model)
        {
            int DONVIID = CurrentUser.UserId;
            _TaiSanVoHinhService.UpdateTaiSanVoHinh(id, model, DONVIID);
        }
        [HttpDelete]
        public void DeleteTaiSanVoHinh(int id)
        {
            // Deletion is passed on with the current user's id. Any permission check on that id
            // would happen inside the service.
            _TaiSanVoHinhService.DeleteTaiSanVoHinh(id, CurrentUser.UserId);
        }

        /// <summary>
        /// Open to anonymous callers. Each call builds a fresh workbook from the stored template
        /// and sends it back as a download.
        /// </summary>
        [HttpGet]
        [AllowAnonymous]
        public async Task<HttpResponseMessage> GetFileTemplate()
        {
            try
            {

                // A relative FileTemplatePath setting is resolved against the application root, in
                // the same way as the upload folder.
                var tempPath = ConfigurationManager.AppSettings["FileTemplatePath"];
                if (!Path.IsPathRooted(tempPath))
                {
                    tempPath = HttpContext.Current.Server.MapPath(tempPath);
                }
                var filePath = Path.Combine(tempPath, "giatsnn.xlsx");
                // Only records with TRANG_THAI equal to 1 are offered as choices. Each one becomes
                // an "id-text" entry on the lookup sheet.
                var listNhomTaiSan = _TaiSanVoHinhService.Filter<C_NHOM_TAI_SAN, Select2ItemData>(x => x.TRANG_THAI == 1).OrderBy(x => true).ToList();
                var listLoaiTaiSan = _TaiSanVoHinhService.Filter<C_LOAI_TAI_SAN, Select2ItemData>(x => x.TRANG_THAI == 1).OrderBy(x => true).ToList();

                FileInfo fileInfoExcel = new FileInfo(filePath);
                var NhapDuLieuTuDanhSach = "Chọn dữ liệu từ danh sách";
                var DuLieuDangSo = "Dữ liệu dạng số";
                var DonVi = "TH";
                using (ExcelPackage package = new ExcelPackage(fileInfoExcel))
                {
                    ExcelWorksheet worksheet = package.Workbook.Worksheets[1];
                    // A new "ListData" sheet holds the group and type lists that the dropdowns in
                    // columns C and D point to.
                    ExcelWorksheet lookUpWorksheet = package.Workbook.Worksheets.Add("ListData");
                    // Writes the marker that GetData checks in Q50 before it accepts an uploaded
                    // file.
                    worksheet.Cells["Q50"].Value = "TSVH";
                    // The variable names are shifted one letter from the cells they hold. Header
                    // cells C3 to H3 and J3 to L3 get hints, and I3 (free text) gets none.
                    ExcelRange A3 = worksheet.Cells["C3"];
                    ExcelRange B3 = worksheet.Cells["D3"];
                    ExcelRange C3 = worksheet.Cells["E3"];
                    ExcelRange D3 = worksheet.Cells["F3"];
                    ExcelRange E3 = worksheet.Cells["G3"];
                    ExcelRange F3 = worksheet.Cells["H3"];
                    ExcelRange H3 = worksheet.Cells["J3"];
                    ExcelRange I3L = worksheet.Cells["K3"];
                    ExcelRange J3 = worksheet.Cells["L3"];


                    ValidateExcel.GetWarning(worksheet, A3, NhapDuLieuTuDanhSach, DonVi);
                    ValidateExcel.GetWarning(worksheet, B3, NhapDuLieuTuDanhSach, DonVi);
                    ValidateExcel.GetWarning(worksheet, C3, DuLieuDangSo, DonVi);
                    ValidateExcel.GetWarning(worksheet, D3, DuLieuDangSo, DonVi);
                    ValidateExcel.GetWarning(worksheet, E3, DuLieuDangSo, DonVi);
                    ValidateExcel.GetWarning(worksheet, F3, DuLieuDangSo, DonVi);
                    ValidateExcel.GetWarning(worksheet, H3, DuLieuDangSo, DonVi);
                    ValidateExcel.GetWarning(worksheet, I3L, DuLieuDangSo, DonVi);
                    ValidateExcel.GetWarning(worksheet, J3, DuLieuDangSo, DonVi);

                    // Sets columns 2, 4 and 6 (B, D and F) to wrap text on both sheets, and sets
                    // those columns to width 40 on the lookup sheet, so the long "id-text" entries
                    // stay readable.
                    for (int i = 2; i <= 6; i += 2)
                    {
                        lookUpWorksheet.Column(i).Width = 40;
                        lookUpWorksheet.Column(i).Style.WrapText = true;
                        worksheet.Column(i).Style.WrapText = true;
                    }
                    // Row 1 holds the list heading and rows 2 to count+1 hold the entries, so
                    // entry k goes to row k+2. With 3 groups, rows 2 to 4 are filled.
                    for (int stt = 1; stt <= listNhomTaiSan.Count() + 1; stt++)
                    {
                        if (stt == 1)
                        {
                            lookUpWorksheet.Cells["B" + stt.ToString()].Value = "Danh sách nhóm tài sản";
                            ValidateExcel.GetColor(lookUpWorksheet, lookUpWorksheet.Cells["B" + stt.ToString()].Address);
                        }
                        else
                        {
                            // The "id-text" format written here is what GetData splits on '-' to
                            // recover the id.
                            lookUpWorksheet.Cells["B" + stt.ToString()].Value = listNhomTaiSan[stt - 2].id.ToString()
                                                                          + "-" + listNhomTaiSan[stt - 2].text;
                        }
                    }

                    for (int stt = 1; stt <= listLoaiTaiSan.Count() + 1; stt++)
                    {
                        if (stt == 1)
                        {
                            lookUpWorksheet.Cells["D" + stt.ToString()].Value = "Danh sách loại tài sản";
                            ValidateExcel.GetColor(lookUpWorksheet, lookUpWorksheet.Cells["D" + stt.ToString()].Address);
                        }
                        else
                        {
                            lookUpWorksheet.Cells["D" + stt.ToString()].Value = listLoaiTaiSan[stt - 2].id.ToString()
                                                                          + "-" + listLoaiTaiSan[stt - 2].text;
                        }
                    }

                    // The dropdown source runs from row 2 to row count+1 of column B on ListData.
                    // With 3 groups it covers B2 to B4, which skips the heading in row 1.
                    string stringNhomTaiSan = "ListData!" + lookUpWorksheet.Cells["$B$2"].Address + ":" + lookUpWorksheet.Cells["$B$" + (listNhomTaiSan.Count() + 1).ToString()].Address;
                    string StringLoaiTaiSan = "ListData!" + lookUpWorksheet.Cells["$D$2"].Address + ":" + lookUpWorksheet.Cells["$D$" + (listLoaiTaiSan.Count() + 1).ToString()].Address;

                    // SO_DONG_EXCEL_MAU sets how many rows get validation. A missing value becomes
                    // 0, and then the loop below adds none.
                    int DongDuLieuMax = int.Parse(SystemParamterService.GetValue("SO_DONG_EXCEL_MAU") ?? "0");
                    // Validation starts at row 4, the first row GetData reads, and runs up to but
                    // not including DongDuLieuMax.
                    for (int j = 4; j < DongDuLieuMax; j++)
                    {
                        using (ExcelRange rowA = worksheet.Cells["A" + j.ToString()])
                        {
                            ValidateExcel.GetDataValidation(worksheet, rowA.Address, "text");
                        }
                        using (ExcelRange rowB = worksheet.Cells["B" + j.ToString()])
                        {
                            ValidateExcel.GetDataValidation(worksheet, rowB.Address, "text");
                        }
                        using (ExcelRange rowC = worksheet.Cells["C" + j.ToString()])
                        {
                            // The stop style rejects any value not in the ListData range, which
                            // keeps column C in the "id-text" form the import expects.
                            var dataValidation = worksheet.DataValidations.AddListValidation(rowC.Address);
                            dataValidation.Formula.ExcelFormula = stringNhomTaiSan;
                            dataValidation.ShowErrorMessage = true;
                            dataValidation.ErrorStyle = ExcelDataValidationWarningStyle.stop;
                            dataValidation.Error = "Vui lòng chọn dữ liệu từ danh sách";
                            ValidateExcel.GetDataValidation(worksheet, rowC.Address, "category");
                        }

                        using (ExcelRange rowD = worksheet.Cells["D" + j.ToString()])
                        {
                            var dataValidation = worksheet.DataValidations.AddListValidation(rowD.Address);
                            dataValidation.Formula.ExcelFormula = StringLoaiTaiSan;
                            dataValidation.ShowErrorMessage = true;
                            dataValidation.ErrorStyle = ExcelDataValidationWarningStyle.stop;
                            dataValidation.Error = "Vui lòng chọn dữ liệu từ danh sách";
                            ValidateExcel.GetDataValidation(worksheet, rowD.Address, "category");
                        }
                        using (ExcelRange rowE = worksheet.Cells["E" + j.ToString()])
                        {
                            ValidateExcel.GetDataValidation(worksheet, rowE.Address, "year");
                        }
                        using (ExcelRange rowF = worksheet.Cells["F" + j.ToString()])
                        {
                            ValidateExcel.GetDataValidation(worksheet, rowF.Address, "year");
                        }
                        using (ExcelRange rowG = worksheet.Cells["G" + j.ToString()])
                        {
                            ValidateExcel.GetDataValidation(worksheet, rowG.Address, "number");
                        }
                        using (ExcelRange rowH = worksheet.Cells["H" + j.ToString()])
                        {
                            ValidateExcel.GetDataValidation(worksheet, rowH.Address, "number");
                        }
                        using (ExcelRange rowI = worksheet.Cells["I" + j.ToString()])
                        {
                            ValidateExcel.GetDataValidation(worksheet, rowI.Address, "text");
                        }
                        using (ExcelRange rowJ = worksheet.Cells["J" + j.ToString()])
                        {
                            ValidateExcel.GetDataValidation(worksheet, rowJ.Address, "number");
                        }
                        using (ExcelRange rowK = worksheet.Cells["K" + j.ToString()])
                        {
                            ValidateExcel.GetDataValidation(worksheet, rowK.Address, "number");
                        }
                        using (ExcelRange rowL = worksheet.Cells["L" + j.ToString()])
                        {
                            ValidateExcel.GetDataValidation(worksheet, rowL.Address, "number");
                        }
                    }


                    // Protecting the lookup sheet keeps its list entries from being edited, since
                    // the dropdown ranges point at them.
                    lookUpWorksheet.Protection.IsProtected = true;


                    // A new GUID in the download name gives each template download a different
                    // file name.
                    var fileName = "GiaTaiSanNhaNuoc" + "_" + "Template" + "_" + Guid.NewGuid() + ".xlsx";
                    // The workbook is returned as bytes only. This method never saves the changes
                    // back to the template file, so the stored template stays as it was.
                    var stream = new MemoryStream(package.GetAsByteArray());
                    var result = Request.CreateResponse(HttpStatusCode.OK);
                    result.Content = new StreamContent(stream);
                    result.Content.Headers.ContentDisposition = new ContentDispositionHeaderValue("attachment");
                    result.Content.Headers.ContentDisposition.FileName = fileName;
                    result.Content.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream");
                    package.Dispose();
                    return result;
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }

}
