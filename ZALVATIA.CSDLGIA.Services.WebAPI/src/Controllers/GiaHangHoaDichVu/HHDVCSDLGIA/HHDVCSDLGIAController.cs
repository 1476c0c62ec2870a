/*
 * Serves one kind of price-list decision, identified by the service-type string "HHDVCSDLGIA". It
 * does this through five routes: loading a decision with its attached file and price rows, a paged
 * public lookup that also counts accesses, importing price rows from an uploaded Excel workbook,
 * creating or updating a decision inside a transaction, and downloading a generated import
 * template. The template and the import follow one layout. Cell Q50 carries the type marker, data
 * rows start at row 4, column B holds the item name, column C holds the unit as "id-text", and
 * column D holds the price.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.CSDLGIA.Data.Dto.Common;
using ZALVATIA.CSDLGIA.Services;
using ZALVATIA.CSDLGIA.Services.BangGiaQuyetDinh;
using ZALVATIA.CSDLGIA.Services.GiaHangHoaDichVu;
using ZALVATIA.CSDLGIA.Services.Helper;
using ZALVATIA.CSDLGIA.Services.WebAPI.Authorization;
using ZALVATIA.CSDLGIA.Services.WebAPI.Base;
using ZALVATIA.CSDLGIA.Services.WebAPI.Models;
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
using System.Web;
using System.Web.Http;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Controllers.GiaHangHoaDichVu.HHDVCSDLGIA
{
    /// <summary>
    /// The attribute covers every action with an empty permission array; GetPageTraCuuBangGia and
    /// GetFileTemplate are also marked AllowAnonymous.
    /// </summary>
    [CustomAuthorize(new TSNNTT.Data.Context.Permission[] { })]
    public class HHDVCSDLGIAController : BaseController
    {
        // Besides access statistics, this service is used in GetFileTemplate as a generic query
        // over unit-of-measure rows.
        private readonly IThongKeTruyCapService _ThongKeTruyCapService;
        private readonly IServiceHHDVCSDLGIA _HHDVCSDLGIAService;
        private readonly IBangGiaQuyetDinhService _BangGiaQuyetDinhService;
        // Injected as IRepository<int> and stored as IRepository; GetData uses it only to reach
        // the CSDLGIA2Entities context.
        private readonly IRepository _repository;

        public HHDVCSDLGIAController(IServiceHHDVCSDLGIA HHDVCSDLGIAService, IBangGiaQuyetDinhService BangGiaQuyetDinhService, IRepository<int> repository,
            IThongKeTruyCapService thongKeTruyCapService)
        {
            _ThongKeTruyCapService = thongKeTruyCapService;
            _HHDVCSDLGIAService = HHDVCSDLGIAService;
            _BangGiaQuyetDinhService = BangGiaQuyetDinhService;
            _repository = repository;
        }

		[HttpGet]
        public BangGiaQuyetDinhFormDTO<HHDVCTQLGDTO> GetHHDVCSDLGIAbyId(int id)
        {
            // The decision header is mapped straight into the form DTO that is returned, and the
            // file and price rows are then attached to it.
            var result = _BangGiaQuyetDinhService.Find<D_BANGGIA_QUYETDINH, BangGiaQuyetDinhFormDTO<HHDVCTQLGDTO>>(x => x.BANGGIA_QUYETDINH_ID == id);
            // The attached file is optional; its bytes and name are copied onto the form only when
            // a file row exists for this decision.
            var resultFile = _BangGiaQuyetDinhService.Find<D_BANGGIA_FILE, FileDTO>(x => x.BANGGIA_QUYETDINH_ID == id);
            if (resultFile != null)
            {
                result.DATA_FILE = resultFile.DATA_FILE;
                result.TEN_FILE = resultFile.TEN_FILE;
            }

            // The price rows are filtered by the header's own ID and materialised with ToList, so
            // the response carries a concrete list.
            result.ListBangGia = _HHDVCSDLGIAService.Filter<HHDVCTQLGDTO>(x => x.BANGGIA_QUYETDINH_ID == result.BANGGIA_QUYETDINH_ID).ToList();
            return result;
        }

        [HttpPost]
        [AllowAnonymous]
        public async Task<PagingResult<HHDVCTQLGDTO>> GetPageTraCuuBangGia(
            PagingParams<HHDVCTQLGAdvanceSearch, D_DULIEU_BANGGIA_HHDVKHAC, HHDVCTQLGDTO> pagingParams)
        {
            PagingResult<HHDVCTQLGDTO> result = new PagingResult<HHDVCTQLGDTO>();
            // A UserId of 0 sees only decisions with TRANG_THAI_QD == 1. Any other user also sees
            // rows of their own unit in other statuses. For example, DonViId 7 gets status-1 rows
            // from all units plus status-0 rows of unit 7.
            if (CurrentUser.UserId == 0)
            {
                result = await _HHDVCSDLGIAService
                .GetPagedAsync<HHDVCTQLGDTO>(pagingParams.ToDtoPagingParams(x => x.TRANG_THAI_QD == 1 && x.LOAI_DICH_VU == "HHDVCSDLGIA"));
            } else {
                var donViId = CurrentUser.DonViId;
              result = await _HHDVCSDLGIAService
                .GetPagedAsync<HHDVCTQLGDTO>(pagingParams.ToDtoPagingParams(x => x.LOAI_DICH_VU == "HHDVCSDLGIA" && (x.TRANG_THAI_QD == 1 || (x.TRANG_THAI_QD != 1 && x.DON_VI_ID == donViId))));

            }

            
            // After either branch the shared counter row for this service type is touched: created
            // when absent, otherwise updated by its ID.
            var truycap = _ThongKeTruyCapService.Find<TK_LUOT_TRUY_CAP, ThongKeTruyCapDTO>(x => x.LOAI_DICH_VU == "HHDVCSDLGIA");
            if (truycap == null)
            {
                _ThongKeTruyCapService.CreateThongKeTruyCap("HHDVCSDLGIA", truycap);
            }
            else
            {
                _ThongKeTruyCapService.UpdateThongKeTruyCap(truycap.ID, truycap);
            }
            return result;
        }

        [HttpPost]
        public async Task<DataPriceConfigurationDTO<HHDVCTQLGDTO>> GetDataFromFileImport(BangGiaQuyetDinhFormDTO<HHDVCTQLGDTO> model)
        {
            var result = new DataPriceConfigurationDTO<HHDVCTQLGDTO>();
            var fileName = String.Empty;
                // SaveFile stores the uploaded payload and returns a file name. That name is
                // resolved against FileUploadPath below, so both must refer to the same folder for
                // GetData to find the file.
                fileName = FileHelper.SaveFile(model.DATA_FILE_IMPORT, model.TEN_FILE_IMPORT, null);
            string uploadPath = ConfigurationManager.AppSettings["FileUploadPath"];
            // A relative setting is mapped through the web application's root; an absolute path is
            // used as it is.
            if (!Path.IsPathRooted(uploadPath))
            {
                uploadPath = HttpContext.Current.Server.MapPath(uploadPath);
            }
            string filePath = Path.Combine(uploadPath, fileName);
            return await GetData(filePath);
        }

        [NonAction]
        public async Task<DataPriceConfigurationDTO<HHDVCTQLGDTO>> GetData(string filePath)
        {
            var result = new DataPriceConfigurationDTO<HHDVCTQLGDTO>();
            result.ListDataPriceConfiguration = new List<HHDVCTQLGDTO>();
            using (ExcelPackage package = new ExcelPackage(new FileInfo(filePath)))
            {
                ExcelWorksheet workSheet = package.Workbook.Worksheets[1];
                var dal = _repository.GetDbContext<CSDLGIA2Entities>();
                int max = 0;
                // The cast to int? makes Max return null on an empty table instead of throwing, so
                // max becomes 0 and the generated IDs start at 1.
                max = dal.D_DULIEU_BANGGIA_HHDVKHAC.Select(x => (int?)x.DULIEU_BANGGIA_ID).Max() ?? 0;

                bool check = false;
                // The workbook is accepted only when Q50 holds exactly the marker that
                // GetFileTemplate writes; an empty or different Q50 skips parsing and returns
                // iserror with a message.
                if (workSheet.Cells["Q50"].Value == null)
                {
                    check = true;
                } else if (workSheet.Cells["Q50"].Value.ToString() != "HHDVCSDLGIA")
                {
                    check = true;
                }
                if (!check)
                {
                    try
                    {
                        int i = 4;


                        // Rows are read from 4 downward until a row has both B and C empty, so a
                        // row with only a price in D ends the import.
                        while ((workSheet.Cells[i, 2].Value != null) || (workSheet.Cells[i, 3].Value != null))
                        {
                            HHDVCTQLGDTO objectModel = new HHDVCTQLGDTO();
                            try
                            {
                                // Blank or whitespace-only cells leave the property at its default
                                // without flagging the row; only conversion failures set isError.
                                if (workSheet.Cells[i, 2].Value != null && workSheet.Cells[i, 2].Value.ToString().Trim() != "")
                                {
                                    try
                                    {
                                        objectModel.TEN_HANGHOA_DICHVU = workSheet.Cells[i, 2].Value.ToString().Trim();
                                    }
                                    catch
                                    {
                                        objectModel.isError = true;
                                    }

                                }
                                if (workSheet.Cells[i, 4].Value != null && workSheet.Cells[i, 4].Value.ToString().Trim() != "")
                                {

                                    try
                                    {
                                        // Convert.ToDecimal parses the cell text with the current
                                        // culture; text that is not a number flags the row but
                                        // keeps it in the list.
                                        objectModel.DON_GIA = Convert.ToDecimal(workSheet.Cells[i, 4].Value.ToString().Trim());
                                    }
                                    catch
                                    {
                                        objectModel.isError = true;
                                    }
                                }
                                if (workSheet.Cells[i, 3].Value != null && workSheet.Cells[i, 3].Value.ToString().Trim() != "")
                                {
                                    try
                                    {
                                        // The unit cell follows the template's "id-text" format,
                                        // and only the part before the first '-' is parsed. For
                                        // example, "12-Kg" gives 12, while text without a leading
                                        // integer flags the row.
                                        var dvt = workSheet.Cells[i, 3].Value.ToString().Trim().Split('-');
                                        objectModel.DON_VI_TINH = Convert.ToInt32(dvt[0]);
                                    }
                                    catch
                                    {
                                        objectModel.isError = true;
                                    }
                                }

                                    // Provisional IDs continue after the table maximum, offset by
                                    // row position: with max 100, row 4 gets 101 and row 5 gets
                                    // 102. Flagged rows also keep their slot.
                                    objectModel.DULIEU_BANGGIA_ID = max + i - 3;
                                    // soBanGhi counts only rows without errors, while tongSoBanGhi
                                    // counts every row read, so the caller can compare the two.
                                    if (objectModel.isError == false)
                                    {
                                        result.soBanGhi += 1;
                                    }
                                    result.ListDataPriceConfiguration.Add(objectModel);
                                    i++;
                                


                            }
                            catch (Exception)
                            {
                                // On an unexpected failure the row is still recorded as an error,
                                // and i advances so the loop moves on to the next row.
                                objectModel.isError = true;
                                result.ListDataPriceConfiguration.Add(objectModel);
                                i++;
                            }
                        }
                        package.Save();
                        // i stops at the first fully empty row, so i - 4 is the number of rows
                        // visited; stopping at row 9 gives 5.
                        result.tongSoBanGhi = i - 4;
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }
                }
                else
                {
                    result.iserror = true;
                    result.errormess = "Mẫu import dữ liệu không đúng. Vui lòng chọn đúng file mẫu.";
                }


            }

            return result;
        }

        /// <summary>
        ///     Tạo Dịch vụ SDLGIA
        /// </summary>
        /// <remarks>
        ///     BangGiaQuyetDinhFormDTO
        /// </remarks>
        [HttpPost]
        public void CreateHHDVCSDLGIA(BangGiaQuyetDinhFormDTO<HHDVCTQLGDTO> model)
        {
            
            // The service call and Commit share one transaction; if CreateHHDVCSDLGIA throws,
            // Commit is never reached and the transaction is disposed without committing.
            using (var transaction = _HHDVCSDLGIAService.BeginTransaction())
            {

                int userId = CurrentUser.UserId;
                _HHDVCSDLGIAService.CreateHHDVCSDLGIA(model, userId);
                transaction.Commit();
            }
        }

        /// <summary>
        ///     Cập nhật Dịch vụ SDLGIA
        /// </summary>
        /// <remarks>
        ///     BangGiaQuyetDinhFormDTO
        /// </remarks>
        [HttpPut]
        public void UpdateHHDVCSDLGIA(int id, BangGiaQuyetDinhFormDTO<HHDVCTQLGDTO> model)
        {

            // Same pattern as create: the update runs inside the transaction and commits only if
            // the service call returns normally.
            using (var transaction = _HHDVCSDLGIAService.BeginTransaction())
            {

                int userId = CurrentUser.UserId;
                _HHDVCSDLGIAService.UpdateHHDVCSDLGIA(id, model, userId);
                transaction.Commit();
            }
        }

        /// <summary>
        /// file template
        /// </summary>
        [HttpGet]
        [AllowAnonymous]
        public async Task<HttpResponseMessage> GetFileTemplate()
        {
            // The template's folder comes from FileTemplatePath and is rooted the same way as the
            // upload path in GetDataFromFileImport.
            string uploadPath = ConfigurationManager.AppSettings["FileTemplatePath"];
            if (!Path.IsPathRooted(uploadPath))
            {
                uploadPath = HttpContext.Current.Server.MapPath(uploadPath);
            }
            string filePath = Path.Combine(uploadPath, "hhdvcsdlgia.xlsx");
            // Only units with TRANG_THAI == 1 go into the dropdown source, so the import accepts
            // unit IDs from this set.
            var listDonViTinh = _ThongKeTruyCapService.Filter <C_DON_VI_TINH,DonViTinhDTOSelect > (x => x.TRANG_THAI == 1).OrderBy(x => true).ToList();
            var thongBao = "Chỉ được phép chọn dữ liệu";
            var thongBaoSo = "Chỉ được phép nhập số";
            var datatype = "TH";
            using (ExcelPackage package = new ExcelPackage(new FileInfo(filePath)))
            {
                ExcelWorksheet workSheet = package.Workbook.Worksheets.First();
                // The added ListData sheet holds the dropdown source, kept apart from the data
                // entry sheet.
                ExcelWorksheet dataListWorksheet = package.Workbook.Worksheets.Add("ListData");

                // Writes the marker that GetData checks before it parses an uploaded copy of this
                // template.
                workSheet.Cells["Q50"].Value = "HHDVCSDLGIA";



                ExcelRange range3_3 = workSheet.Cells["C3"];
                ExcelRange range4_4 = workSheet.Cells["D3"];
                ValidateExcel.GetWarning(workSheet, range3_3, thongBao, datatype);
                ValidateExcel.GetWarning(workSheet, range4_4, thongBaoSo, datatype);

                // The loop visits i = 2, 4 and 6, widening columns B, D and F on ListData and
                // turning on wrapping for them in both sheets.
                for (int i = 2; i <= 6; i = i + 2)
                {
                    

                    dataListWorksheet.Column(i).Width = 40;
                    dataListWorksheet.Column(i).Style.WrapText = true;
                    workSheet.Column(i).Style.WrapText = true;
                }

                // Row 1 of column B is a heading, and rows 2 to Count + 1 each hold "id-text", the
                // format GetData splits on '-'. For example, three units fill B2 to B4.
                for (int i = 1; i <= listDonViTinh.Count() + 1; i++)
                {
                    if (i == 1)
                    {
                        dataListWorksheet.Cells["B" + i.ToString()].Value = "Danh sách đối tượng sử dụng";
                        ValidateExcel.GetColor(dataListWorksheet, dataListWorksheet.Cells["B" + i.ToString()].Address);
                    }
                    else
                    {
                        dataListWorksheet.Cells["B" + i.ToString()].Value = listDonViTinh[i - 2].id.ToString() + '-' + listDonViTinh[i - 2].text;
                    }
                }
                // The list formula points at ListData!$B$2 through $B$(Count + 1), the rows just
                // filled with unit entries.
                string dataList = "ListData!" + dataListWorksheet.Cells["$B$2"].Address + ":" + dataListWorksheet.Cells["$B$" + (listDonViTinh.Count() + 1).ToString()].Address;

                // SO_DONG_EXCEL_MAU sets how many rows get validation: rows 4 to value − 1. A
                // value of 100 covers rows 4 to 99, and a missing parameter becomes 0, so no rows
                // are covered.
                var soDongExcelMau = int.Parse(SystemParamterService.GetValue("SO_DONG_EXCEL_MAU") ?? "0");
                for (int i = 4; i < soDongExcelMau; i++)
                {
                    using (var range1 = workSheet.Cells["A" + i.ToString()])
                    {
                        ValidateExcel.GetDataValidation(workSheet, range1.Address, "text");

                        using (var range2 = workSheet.Cells[$"C{i}"])
                        {
                            // Column C gets a dropdown bound to the unit list. The warning style
                            // lets a user keep an unlisted value after the warning, so GetData
                            // still has to cope with free text there.
                            var validation1 = workSheet.DataValidations.AddListValidation(range2.Address);
                            validation1.Formula.ExcelFormula = dataList;
                            validation1.ShowErrorMessage = true;
                            validation1.ErrorStyle = OfficeOpenXml.DataValidation.ExcelDataValidationWarningStyle.warning;
                            validation1.Error = "Vui lòng chọn dữ liệu từ danh sách";
                            ValidateExcel.GetDataValidation(workSheet, range2.Address, "category");
                        };
                        using (var range3 = workSheet.Cells["B" + i.ToString()])
                        {
                            ValidateExcel.GetDataValidation(workSheet, range3.Address, "text");
                        }
                        using (var range4 = workSheet.Cells["D" + i.ToString()])
                        {
                            ValidateExcel.GetDataValidation(workSheet, range4.Address, "number");
                        }

                    }
                }

                // Sheet protection is switched on before the package is serialised.
                workSheet.Protection.IsProtected = true;
                // A new GUID in the download name gives each generated file a distinct name.
                var fileName = "hhdvcsdlgia_Template_" + Guid.NewGuid().ToString() + ".xlsx";
                // GetAsByteArray serialises the modified package in memory; the template file on
                // disk is never saved, so every request starts from the same file.
                MemoryStream stream = new MemoryStream(package.GetAsByteArray());
                HttpResponseMessage result = Request.CreateResponse(HttpStatusCode.OK);
                result.Content = new StreamContent(stream);
                result.Content.Headers.ContentDisposition = new ContentDispositionHeaderValue("attachment");
                result.Content.Headers.ContentDisposition.FileName = fileName;
                result.Content.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream");

                package.Dispose();
                return result;
            }

        }
    }
}
