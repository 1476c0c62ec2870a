/*
 * Serves the web API for one kind of price-table record: paged lookup, create and update inside a
 * transaction, fetch by decision id, and an Excel import/template round trip. The template is
 * built by GetFileTemplate, which stamps "TDMN" into cell Q50 and adds dropdowns drawn from
 * listHinhThucTraTien. GetDataFromFileImport saves an uploaded workbook under the configured
 * upload folder, then GetData accepts it only if Q50 still holds that marker. GetData reads rows
 * from 4 down and returns them as DTOs flagged per row, with provisional ids placed after the
 * current table maximum. Each paged lookup also creates or updates an access-count record.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.CSDLGIA.Data.Dto.Common;
using ZALVATIA.CSDLGIA.Services.GiaHangHoaDichVu;
using ZALVATIA.CSDLGIA.Services.Helper;
using ZALVATIA.CSDLGIA.Services.WebAPI.Authorization;
using ZALVATIA.CSDLGIA.Services.WebAPI.Base;
using ZALVATIA.CSDLGIA.Services.WebAPI.Models;
using ZALVATIA.TSNNTT.Data.Context;
using ZALVATIA.Utils.Repository;
using OfficeOpenXml;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using System.Web.Http;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Controllers
{
    [CustomAuthorize]
    public class ThueDatMatNuocController : BaseController
    {
        private readonly IThongKeTruyCapService _ThongKeTruyCapService;
        private readonly CSDLGIA.Services.ThueDatMatNuoc.IServiceThueDatMatNuoc _svcThueDatMatNuoc;
        private readonly CSDLGIA.Services.BangGiaQuyetDinh.IBangGiaQuyetDinhService _bangGiaQuyetDinhService;
        private readonly IRepository _repository;
        private CSDLGIA.Services.HeThong.ISystemParameterService _systemParamterService;

        /// <summary>
        /// Payment-form choices with their ids. GetFileTemplate writes them as "id-text" into the
        /// hidden list sheet, and GetData parses the id back from the part before the '-'.
        /// </summary>
        private List<Select2ItemData> listHinhThucTraTien = new List<Select2ItemData>() {
            new Select2ItemData(){
                id = 1,
                text = "Hằng năm"
            } ,new Select2ItemData(){
                id = 2,
                text = "Một lần"
            } ,
        };

        /// <summary>
        /// Stores the injected services. The repository is used only by GetData to reach the
        /// database context directly.
        /// </summary>
        public ThueDatMatNuocController(CSDLGIA.Services.ThueDatMatNuoc.IServiceThueDatMatNuoc svcThueDatMatNuoc, CSDLGIA.Services.BangGiaQuyetDinh.IBangGiaQuyetDinhService BangGiaQuyetDinhService, IRepository<int> repository,
            IThongKeTruyCapService thongKeTruyCapService, CSDLGIA.Services.HeThong.ISystemParameterService systemParamterService)
        {
            _ThongKeTruyCapService = thongKeTruyCapService;
            _svcThueDatMatNuoc = svcThueDatMatNuoc;
            _bangGiaQuyetDinhService = BangGiaQuyetDinhService;
            _repository = repository;
            _systemParamterService = systemParamterService;
        }


        [HttpPost, AllowAnonymous]
        public async Task<PagingResult<ThueDatMatNuocDTO>> GetPageTraCuuBangGia(PagingParams<ThueDatMatNuocAdvanceSearch, D_DULIEU_BANGGIA_TDMN, ThueDatMatNuocDTO> pagingParams)
        {
            // Both branches below replace this value. It exists only so the variable is declared
            // before the branch.
            var dtoResult = new PagingResult<ThueDatMatNuocDTO>();
            // Clears any client-supplied sort, so the service's default ordering applies to every
            // call.
            pagingParams.SortExpression = "";
            // A UserId of 0 is handled as the anonymous case, which this AllowAnonymous action
            // permits. Such callers see only rows whose TrangThaiCongKhai is true.
            if (CurrentUser.UserId == 0)
            {
                dtoResult = await _svcThueDatMatNuoc.GetPagedAsync<ThueDatMatNuocDTO>
                    (pagingParams.ToDtoPagingParams<ThueDatMatNuocDTO>(x => x.TrangThaiCongKhai == true));
            }
            else
            {
                // Signed-in users see every public row, plus the non-public rows whose DON_VI_ID
                // matches their own unit. Rows that are non-public and belong to other units stay
                // hidden.
                int ThuocTinhId = CurrentUser.DonViId;
                dtoResult = await _svcThueDatMatNuoc.GetPagedAsync<ThueDatMatNuocDTO>
                    (pagingParams.ToDtoPagingParams<ThueDatMatNuocDTO>(x => (x.TrangThaiCongKhai == true) || ((x.TrangThaiCongKhai != true) && (x.DON_VI_ID == ThuocTinhId))));
            }


            // Looks up the single access-count record keyed by "TDMN". It is updated when found
            // and created otherwise, so every call to this page touches it once, whatever the
            // paging result.
            var thongke = _ThongKeTruyCapService.Find<TK_LUOT_TRUY_CAP, ThongKeTruyCapDTO>(x => x.LOAI_DICH_VU == "TDMN");

            if (thongke == null)
            {
                _ThongKeTruyCapService.CreateThongKeTruyCap("TDMN", thongke);
            }
            else
            {
                _ThongKeTruyCapService.UpdateThongKeTruyCap(thongke.ID, thongke);
            }

            return dtoResult;
        }
        [HttpPost]
        public void CreateThueDatMatNuoc(BangGiaQuyetDinhFormDTO<ThueDatMatNuocDTO> model)
        {
            // The service call and the commit share one transaction. If CreateThueDatMatNuoc
            // throws, Commit is skipped, the using block disposes the transaction uncommitted, and
            // the exception still reaches the caller.
            using (var transaction = _svcThueDatMatNuoc.BeginTransaction())
            {
                // The current user's id is passed down as the acting manager for the new record.
                int managerUserId = CurrentUser.UserId;
                try
                {
                    _svcThueDatMatNuoc.CreateThueDatMatNuoc(model, managerUserId);
                    transaction.Commit();
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
        }

        [HttpPut]
        public void UpdateThueDatMatNuoc(int id, BangGiaQuyetDinhFormDTO<ThueDatMatNuocDTO> model)
        {
            // Same pattern as create: the commit happens only when UpdateThueDatMatNuoc returns
            // normally. Any exception leaves the transaction uncommitted on dispose.
            using (var transaction = _svcThueDatMatNuoc.BeginTransaction())
            {
                int managerUserId = CurrentUser.UserId;
                _svcThueDatMatNuoc.UpdateThueDatMatNuoc(id, model, managerUserId);
                transaction.Commit();
            }
        }
        [HttpGet]
        public BangGiaQuyetDinhFormDTO<ThueDatMatNuocDTO> GetThueDatMatNuocById(int id)
        {
            var result = new BangGiaQuyetDinhFormDTO<ThueDatMatNuocDTO>();
            // Loads the decision header by its id. The attached file and the price rows are filled
            // in afterwards from separate queries.
            result = _bangGiaQuyetDinhService.Find<BangGiaQuyetDinhFormDTO<ThueDatMatNuocDTO>>(x => x.BANGGIA_QUYETDINH_ID == id);

            // Takes the stored file for the same decision, if any. When none exists, DATA_FILE and
            // TEN_FILE keep whatever the header mapping gave them.
            var b = _bangGiaQuyetDinhService.Find<D_BANGGIA_FILE, FileDTO>(x => x.BANGGIA_QUYETDINH_ID == id);

            if (b != null)
            {
                result.DATA_FILE = b.DATA_FILE;
                result.TEN_FILE = b.TEN_FILE;
            }

            // Rows are selected by the id read back from the loaded header, not by the raw
            // parameter, so they always match the header that was returned.
            result.ListBangGia = _svcThueDatMatNuoc.Filter<ThueDatMatNuocDTO>(x => x.BANGGIA_QUYETDINH_ID == result.BANGGIA_QUYETDINH_ID).ToList();

            // Each returned row gets a fresh random IdU4 on every call. Imported rows instead get
            // one derived from their sheet row, via ToGuid.
            foreach (ThueDatMatNuocDTO add in result.ListBangGia)
            {
                add.IdU4 = Guid.NewGuid();
            }

            return result;
        }

        [HttpPost]
        public async Task<DataPriceConfigurationDTO<ThueDatMatNuocDTO>> GetDataFromFileImport(
                                                       BangGiaQuyetDinhFormDTO<ThueDatMatNuocDTO> model)
        {
            DataPriceConfigurationDTO<ThueDatMatNuocDTO> dataPrice = new DataPriceConfigurationDTO<ThueDatMatNuocDTO>();
            string chuoi = string.Empty;
            // Path.GetFileName drops any directory parts from the client-supplied name. For
            // example, "..\\x\\a.xlsx" becomes "a.xlsx" before saving.
            var tenFileImport = model.TEN_FILE_IMPORT == null ? null : Path.GetFileName(model.TEN_FILE_IMPORT);
            var filePath = FileHelper.SaveFile(model.DATA_FILE_IMPORT, tenFileImport);
            // FileUploadPath may be absolute or app-relative. A relative value is mapped against
            // the web application root through the current HTTP context.
            string path = ConfigurationManager.AppSettings["FileUploadPath"];
            if (!Path.IsPathRooted(path))  //check if the path is rooted or relative 
            {
                path = System.Web.HttpContext.Current.Server.MapPath(path);  //app relative 
            }
            // The value returned by SaveFile is joined to the upload root. If that value is itself
            // rooted, Path.Combine returns it unchanged, and the containment check below rejects
            // it unless it lies under the root.
            filePath = Path.Combine(path, filePath);
            // Refuses with 400 any resolved path outside the upload folder. Only paths that pass
            // reach GetData, which opens the file.
            if (!IsInsideFolder(path, filePath))
            {
                throw new HttpResponseException(HttpStatusCode.BadRequest);
            }
            return await GetData(filePath);
        }

        /// <summary>
        /// Reports whether filePath, after full normalisation, lies under baseFolder. The
        /// comparison ignores case. An empty or null base folder means the process's current
        /// directory.
        /// </summary>
        private static bool IsInsideFolder(string baseFolder, string filePath)
        {
            var basePath = Path.GetFullPath(string.IsNullOrEmpty(baseFolder) ? "." : baseFolder);
            if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                basePath += Path.DirectorySeparatorChar;
            }
            var fullPath = Path.GetFullPath(filePath);
            return fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Not routable as an action. It parses a saved workbook into DTO rows without touching the
        /// database except to read the current maximum id.
        /// </summary>
        [NonAction]
        public async Task<DataPriceConfigurationDTO<ThueDatMatNuocDTO>> GetData(string filePath)
        {
            DataPriceConfigurationDTO<ThueDatMatNuocDTO> dataPrice = new DataPriceConfigurationDTO<ThueDatMatNuocDTO>();
            dataPrice.ListDataPriceConfiguration = new List<ThueDatMatNuocDTO>();
            using (var package = new ExcelPackage(new FileInfo(filePath)))
            {
                // Reads the worksheet at index 1 of the package. GetFileTemplate writes its data
                // layout and the Q50 marker to that same index.
                var workSheet = package.Workbook.Worksheets[1];
                var db = _repository.GetDbContext<CSDLGIA2Entities>();
                int max = 0;
                // The nullable cast makes Max return null on an empty table instead of throwing.
                // The ?? then turns it into 0, so the first import starts its ids at 1.
                max = db.D_DULIEU_BANGGIA_TDMN.Select(x => (int?)x.DULIEU_BANGGIA_ID).Max() ?? 0;

                bool iserror = false;
                // A workbook counts as a valid template only if Q50 holds exactly "TDMN", the
                // value GetFileTemplate writes there. Otherwise no rows are read and an error
                // message is returned.
                if (workSheet.Cells["Q50"].Value == null)
                {
                    iserror = true;
                }
                else
                {
                    if (workSheet.Cells["Q50"].Value.ToString() != "TDMN")
                    {
                        iserror = true;
                    }
                }
                if (iserror == false)
                {
                    try
                    {
                        // Data starts at row 4, after the heading rows. Reading stops at the first
                        // row where both column 2 and column 3 are empty, even if later rows hold
                        // data.
                        int count = 4;
                        while ((workSheet.Cells[count, 2].Value != null) || (workSheet.Cells[count, 3].Value != null))
                        {
                            ThueDatMatNuocDTO dataPri = new ThueDatMatNuocDTO();
                            try
                            {
                                // Each cell follows one pattern: null or blank leaves the field
                                // unset, and a failed conversion only marks the row with isError.
                                // Bad rows are still returned, so the caller can show them.
                                if (workSheet.Cells[count, 2].Value != null)
                                {
                                    if (workSheet.Cells[count, 2].Value.ToString().Trim() != "")
                                    {
                                        try
                                        {
                                            dataPri.NOI_DUNG = workSheet.Cells[count, 2].Value.ToString().Trim();
                                        }
                                        catch
                                        {
                                            dataPri.isError = true;
                                        }
                                    }
                                }
                                if (workSheet.Cells[count, 3].Value != null)
                                {
                                    if (workSheet.Cells[count, 3].Value.ToString().Trim() != "")
                                    {
                                        try
                                        {
                                            dataPri.DOI_TUONG_THUE = workSheet.Cells[count, 3].Value.ToString().Trim();
                                        }
                                        catch
                                        {
                                            dataPri.isError = true;
                                        }
                                    }
                                }

                                if (workSheet.Cells[count, 4].Value != null)
                                {
                                    if (workSheet.Cells[count, 4].Value.ToString().Trim() != "")
                                    {
                                        try
                                        {
                                            // Convert.ToDecimal on the trimmed text uses the
                                            // server's current culture. A value such as "1,5" may
                                            // therefore parse or fail depending on that culture.
                                            dataPri.DIEN_TICH = Convert.ToDecimal(workSheet.Cells[count, 4].Value.ToString().Trim());
                                        }
                                        catch
                                        {
                                            dataPri.isError = true;
                                        }
                                    }
                                }
                                if (workSheet.Cells[count, 5].Value != null)
                                {
                                    if (workSheet.Cells[count, 5].Value.ToString().Trim() != "")
                                    {
                                        try
                                        {
                                            dataPri.VI_TRI = workSheet.Cells[count, 5].Value.ToString().Trim();
                                        }
                                        catch
                                        {
                                            dataPri.isError = true;
                                        }
                                    }
                                }

                                if (workSheet.Cells[count, 6].Value != null)
                                {


                                    if (workSheet.Cells[count, 6].Value.ToString().Trim() != "")
                                    {
                                        try
                                        {
                                            dataPri.DON_GIA_THUE = Convert.ToDecimal(workSheet.Cells[count, 6].Value.ToString().Trim());
                                        }
                                        catch
                                        {
                                            dataPri.isError = true;
                                        }
                                    }

                                }

                                if (workSheet.Cells[count, 7].Value != null)
                                {
                                    if (workSheet.Cells[count, 7].Value.ToString().Trim() != "")
                                    {
                                        try
                                        {
                                            dataPri.THOI_GIAN_THUE = Convert.ToDecimal(workSheet.Cells[count, 7].Value.ToString().Trim());
                                        }
                                        catch
                                        {
                                            dataPri.isError = true;
                                        }
                                    }
                                }
                                if (workSheet.Cells[count, 8].Value != null)
                                {
                                    if (workSheet.Cells[count, 8].Value.ToString().Trim() != "")
                                    {
                                        try
                                        {
                                            // Expects the "id-text" form offered by the template
                                            // dropdown. For example, "2-Một lần" splits to "2",
                                            // giving HINH_THUC_TRA_TIEN 2. A value that has no
                                            // numeric part before '-' marks the row as an error.
                                            string[] h = workSheet.Cells[count, 8].Value.ToString().Trim().Split('-');
                                            dataPri.HINH_THUC_TRA_TIEN = Convert.ToInt32(h[0]);
                                        }
                                        catch
                                        {
                                            dataPri.isError = true;
                                        }
                                    }
                                }
                                // IdU4 encodes the sheet row number, so each imported row gets a
                                // distinct, repeatable id within one file.
                                dataPri.IdU4 = ToGuid(count); //Guid chính là index 
                                // Provisional ids continue after the table maximum. With max 120,
                                // row 4 gets 121 and row 5 gets 122.
                                dataPri.DULIEU_BANGGIA_ID = max + count - 3;
                                // soBanGhi counts only rows without errors. Every row, good or
                                // bad, is added to the list.
                                if (!dataPri.isError)
                                {
                                    dataPrice.soBanGhi += 1;
                                }
                                dataPrice.ListDataPriceConfiguration.Add(dataPri);
                                count++;
                            }
                            catch (Exception ex)
                            {
                                // An unexpected failure anywhere in a row still keeps that row,
                                // marked as an error, and advances count. Without the increment
                                // here the while loop would retry the same row forever.
                                dataPri.isError = true;
                                dataPrice.ListDataPriceConfiguration.Add(dataPri);
                                count++;
                            }
                        }
                        // count ends one past the last data row. If rows 4 to 9 were read, count
                        // is 10 and tongSoBanGhi is 6.
                        dataPrice.tongSoBanGhi = count - 4;
                        package.Save();
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }
                }
                else
                {
                    dataPrice.iserror = true;
                    dataPrice.errormess = "Mẫu import dữ liệu không đúng. Vui lòng chọn đúng file mẫu.";
                }
            }
            return dataPrice;
        }
        /// <summary>
        /// Builds a Guid whose first four bytes are the int in BitConverter's byte order and whose
        /// other twelve bytes are zero. Distinct ints therefore give distinct Guids.
        /// </summary>
        public static Guid ToGuid(int value) //Guid chính là index 
        {
            byte[] bytes = new byte[16];
            BitConverter.GetBytes(value).CopyTo(bytes, 0);
            return new Guid(bytes);
        }


        [HttpGet, AllowAnonymous]
        public async Task<HttpResponseMessage> GetFileTemplate()
        {


            // Resolves the template folder the same way the upload folder is resolved: it is
            // mapped against the application root when relative.
            string path = ConfigurationManager.AppSettings["FileTemplatePath"];
            if (!Path.IsPathRooted(path))  //check if the path is rooted or relative 
            {
                path = System.Web.HttpContext.Current.Server.MapPath(path);  //app relative 
            }
            var filePath = Path.Combine(path, "thuedatmatnuoc1.xlsx");
            string ThueDatMatNuoc = "Chỉ được nhập số";
            string listData = "Chỉ được phép chọn dữ liệu";
            string loaiDicHVu = "TH"; // Loại dịch vụ tổng hợp
            using (var package = new ExcelPackage(new FileInfo(filePath)))
            {
                var workSheet = package.Workbook.Worksheets[1];
                // Sets how many rows receive validation. A missing parameter becomes 0, and then
                // the row loop below adds nothing, since i starts at 4.
                var SO_BANGHI = int.Parse(_systemParamterService.GetValue("SO_DONG_EXCEL_MAU") ?? "0");
                // A second sheet holds the dropdown source list. It is protected and hidden before
                // the workbook is sent.
                var worksheetEx = package.Workbook.Worksheets.Add("ListData");
                // Writes the marker that GetData requires, so only workbooks generated here pass
                // the import check.
                workSheet.Cells["Q50"].Value = "TDMN";
                var GIATRITRAITIEN = workSheet.Cells["D3"];
                var NOIDUNG = workSheet.Cells["E3"];
                var DONGIA = workSheet.Cells["F3"];
                var THOIGIANTHATTHU = workSheet.Cells["G3"];
                var HINHTHUCTRATIEN = workSheet.Cells["H3"];



                //Nhap lieu mau
                ValidateExcel.GetWarning(workSheet, GIATRITRAITIEN, ThueDatMatNuoc, loaiDicHVu);
                ValidateExcel.GetWarning(workSheet, DONGIA, ThueDatMatNuoc, loaiDicHVu);
                ValidateExcel.GetWarning(workSheet, THOIGIANTHATTHU, ThueDatMatNuoc, loaiDicHVu);
                ValidateExcel.GetWarning(workSheet, HINHTHUCTRATIEN, listData, loaiDicHVu);
                // Widens and wraps columns 2, 4 and 6 of the list sheet.
                for (var i = 2; i <= 6; i = i + 2)
                {
                    worksheetEx.Column(i).Width = 40;
                    worksheetEx.Column(i).Style.WrapText = true;
                    worksheetEx.Column(i).Style.WrapText = true;
                }
                // lưu valid select
                for (int j = 1; j <= listHinhThucTraTien.Count() + 1; j++)
                {
                    if (j == 1)
                    {
                        worksheetEx.Cells["H" + j].Value = "Hình thức trả tiền";
                        ValidateExcel.GetColor(worksheetEx, worksheetEx.Cells["H" + j].Address);
                    }
                    else
                    {
                        worksheetEx.Cells["H" + j].Value = listHinhThucTraTien[j - 2].id + "-" + listHinhThucTraTien[j - 2].text;


                    }
                }

                // Builds the list range from H2 down to the last option row, prefixed with the
                // hidden sheet's name. With two options, it ends at H3.
                string listH = @"ListData!" + worksheetEx.Cells["$H$2"].Address + ":" + worksheetEx.Cells[@"$H$" + (listHinhThucTraTien.Count() + 1).ToString()].Address;

                // Applies per-column validation to rows 4 through SO_BANGHI - 1: text for A, B, C
                // and E, number for D, F and G, and the dropdown list for H. The upper bound is
                // exclusive.
                for (int i = 4; i < SO_BANGHI; i++)
                {
                    var cellHDT = workSheet.Cells["A" + i.ToString()];
                    ValidateExcel.GetDataValidation(workSheet, cellHDT.Address, "text");
                    var cellTTC2 = workSheet.Cells["B" + i.ToString()];
                    ValidateExcel.GetDataValidation(workSheet, cellTTC2.Address, "text");
                    var cellTT = workSheet.Cells["C" + i.ToString()];
                    ValidateExcel.GetDataValidation(workSheet, cellTT.Address, "text");
                    var cellnLuu = workSheet.Cells["D" + i.ToString()];
                    ValidateExcel.GetDataValidation(workSheet, cellnLuu.Address, "number");
                    var cellnLuu2 = workSheet.Cells["E" + i.ToString()];
                    ValidateExcel.GetDataValidation(workSheet, cellnLuu2.Address, "text");
                    var cellnLuu3 = workSheet.Cells["F" + i.ToString()];
                    ValidateExcel.GetDataValidation(workSheet, cellnLuu3.Address, "number");

                    var cellnLuu4 = workSheet.Cells["G" + i.ToString()];
                    ValidateExcel.GetDataValidation(workSheet, cellnLuu4.Address, "number");


                    var cellnLuu5 = workSheet.Cells["H" + i.ToString()];
                    // The stop error style makes Excel reject entries in column H that are not in
                    // the list. This keeps the values GetData later splits on '-' in a parseable
                    // form.
                    var hlcDiaChiValidation = workSheet.DataValidations.AddListValidation(cellnLuu5.Address);
                    hlcDiaChiValidation.Formula.ExcelFormula = listH;
                    hlcDiaChiValidation.ShowErrorMessage = true;
                    hlcDiaChiValidation.ErrorStyle = OfficeOpenXml.DataValidation.ExcelDataValidationWarningStyle.stop;
                    hlcDiaChiValidation.Error = "Vui lòng chọn dữ liệu từ danh sách";
                    ValidateExcel.GetDataValidation(workSheet, cellnLuu5.Address, "category");
                }
                worksheetEx.Protection.IsProtected = true;
                worksheetEx.Hidden = eWorkSheetHidden.Hidden;
                // A fresh Guid in the download name keeps each generated file's name unique.
                var fileName = $"ThueDatMatNuoc_Template_{Guid.NewGuid().ToString()}.xlsx";
                // The response carries the package bytes from GetAsByteArray, so it includes the
                // marker, warnings and validations added above.
                var stream = new MemoryStream(package.GetAsByteArray());
                var retVal = Request.CreateResponse(HttpStatusCode.OK);
                retVal.Content = new StreamContent(stream);
                retVal.Content.Headers.ContentDisposition = new ContentDispositionHeaderValue("attachment");
                retVal.Content.Headers.ContentDisposition.FileName = fileName;
                retVal.Content.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream");
                package.Dispose();
                return retVal;
            }
        }
    }
}
