/*
 * Serves price-table data for entries tagged with the service type "HHDVCTQLG". Reads load a
 * decision together with its attached file and price rows, and paged searches return only
 * published decisions to anonymous callers, then add to an access counter. An Excel template is
 * built with a hidden marker in Q50 and a drop-down list of units. An uploaded workbook carrying
 * that marker is parsed back into DTOs for review. Create, update and delete calls hand off to the
 * service inside a transaction that is committed only after the service call returns.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Services.BangGiaQuyetDinh;
using ZALVATIA.CSDLGIA.Services.GiaHangHoaDichVu;
using ZALVATIA.CSDLGIA.Services.GiaHangHoaDichVu.HHDVCTQLG;
using ZALVATIA.CSDLGIA.Services.Helper;
using ZALVATIA.CSDLGIA.Services.WebAPI.Authorization;
using ZALVATIA.CSDLGIA.Services.WebAPI.Base;
using ZALVATIA.CSDLGIA.Services.WebAPI.Models;
using ZALVATIA.Utils.Repository;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using System.Web;
using System.Web.Http;
using ZALVATIA.CSDLGIA.Data.Dto;
using OfficeOpenXml;
using System.IO;
using OfficeOpenXml.DataValidation;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Controllers.GiaHangHoaDichVu.HHDVCTQLG
{
    [CustomAuthorize]
    public class HHDVCTQLGController : BaseController
    {
        private readonly IThongKeTruyCapService _ThongKeTruyCapService;
        private readonly IServiceHHDVCTQLG _HHDVCTQLGService;
        private readonly IBangGiaQuyetDinhService _BangGiaQuyetDinhService;
        private readonly IRepository _repository;

        /// <summary>
        /// The repository arrives as IRepository&lt;int&gt; and is used only by GetData, to reach
        /// the underlying database context when numbering imported rows.
        /// </summary>
        public HHDVCTQLGController(IServiceHHDVCTQLG HHDVCTQLGService, IBangGiaQuyetDinhService BangGiaQuyetDinhService, ZALVATIA.Utils.Repository.IRepository<int> repository, IThongKeTruyCapService thongKeTruyCapService)
        {
            _ThongKeTruyCapService = thongKeTruyCapService;
            _HHDVCTQLGService = HHDVCTQLGService;
            _BangGiaQuyetDinhService = BangGiaQuyetDinhService;
            _repository = repository;
        }

        [HttpGet]
        public void GetAllHHDVCTQLG()
        {

            _HHDVCTQLGService.GetAllHHDVCTQLG();

        }

        [HttpGet]
        public BangGiaQuyetDinhFormDTO<HHDVCTQLGDTO> GetHHDVCTQLGbyId(int id)
        {
            // The decision header, its file and its rows are read separately, all keyed by the
            // same decision ID.
            BangGiaQuyetDinhFormDTO<HHDVCTQLGDTO> result = _BangGiaQuyetDinhService.Find<BangGiaQuyetDinhFormDTO<HHDVCTQLGDTO>>(x => x.BANGGIA_QUYETDINH_ID == id);
            FileDTO file = _BangGiaQuyetDinhService.Find<D_BANGGIA_FILE, FileDTO>(x => x.BANGGIA_QUYETDINH_ID == id);
            // A decision with no stored file keeps its DATA_FILE and TEN_FILE fields as the header
            // lookup returned them.
            if (file != null)
            {
                result.DATA_FILE = file.DATA_FILE;
                result.TEN_FILE = file.TEN_FILE;
            }
            result.ListBangGia = _HHDVCTQLGService.Filter<HHDVCTQLGDTO>(x => x.BANGGIA_QUYETDINH_ID == result.BANGGIA_QUYETDINH_ID).ToList();
            return result;
        }

        [HttpPost]
        [AllowAnonymous]
        public async Task<PagingResult<HHDVCTQLGDTO>> GetPageTraCuuBangGia(PagingParams<HHDVCTQLGAdvanceSearch, D_DULIEU_BANGGIA_HHDVKHAC, HHDVCTQLGDTO> pagingParams)
        {
            var result = new PagingResult<HHDVCTQLGDTO>();
            // A UserId of 0 is treated as an anonymous caller, who sees only decisions with
            // TRANG_THAI_QD equal to 1.
            if (CurrentUser.UserId == 0)
            {
                result = await _HHDVCTQLGService.GetPagedAsync(pagingParams.ToDtoPagingParams(x=> x.TRANG_THAI_QD == 1 && x.LOAI_DICH_VU == "HHDVCTQLG"));
            }
            else {
                var don_vi_id = CurrentUser.DonViId;
                // A signed-in user also sees decisions in any other state, but only those
                // belonging to their own unit (DON_VI_ID).
                result = await _HHDVCTQLGService.GetPagedAsync(pagingParams.ToDtoPagingParams(x => x.LOAI_DICH_VU == "HHDVCTQLG" && (x.TRANG_THAI_QD == 1 || (x.TRANG_THAI_QD != 1 && x.DON_VI_ID == don_vi_id))));
            }

            // The access counter is keyed by service type alone, so every search for this type,
            // anonymous or not, updates the same row, and the row is created on the first search.
            var ThongKeTruyCap = _ThongKeTruyCapService.Find<TK_LUOT_TRUY_CAP, ThongKeTruyCapDTO>(x => x.LOAI_DICH_VU == "HHDVCTQLG");
            if (ThongKeTruyCap == null)
            {
                _ThongKeTruyCapService.CreateThongKeTruyCap("HHDVCTQLG", ThongKeTruyCap);
            }
            else
            {
                _ThongKeTruyCapService.UpdateThongKeTruyCap(ThongKeTruyCap.ID, ThongKeTruyCap);
            }
            return result;
        }
        [HttpGet]
        [AllowAnonymous]
        public async Task<HttpResponseMessage> GetFileTemplate()
        {
            // A relative FileTemplatePath is resolved against the web application root through
            // MapPath, and a rooted path is used as it is.
            var path = ConfigurationManager.AppSettings["FileTemplatePath"];
            if (!System.IO.Path.IsPathRooted(path))
            {
                path = HttpContext.Current.Server.MapPath(path);
            }
            var filepath = System.IO.Path.Combine(path, "hhdvctqlg.xlsx");           
            // Active units (TRANG_THAI 1) feed the drop-down list written to the ListData sheet.
            var Data_DonviTinh = _ThongKeTruyCapService.Filter<C_DON_VI_TINH, DonViTinhDTOSelect>(x => x.TRANG_THAI == 1).OrderBy(x => true).ToList();
            var strTitleWarning = "Chỉ được phép chọn dữ liệu";
            var strxTitleWarning = "Chỉ được phép nhập số";
            var type = "TH";
            // The template is opened from disk and changed only in memory, and GetAsByteArray
            // later serializes the changed copy without writing back to the template file.
            using (ExcelPackage excel = new ExcelPackage(new FileInfo(filepath)))
            {
                var sheetTemplate = excel.Workbook.Worksheets.First();
                ExcelWorksheet sheet_list = excel.Workbook.Worksheets.Add("ListData");
                // Q50 holds the marker that GetData checks, so an upload that did not start from
                // this template is rejected.
                sheetTemplate.Cells["Q50"].Value = "HHDVCTQLG";
                ExcelRange dsdoituongsudung = sheetTemplate.Cells["C3"];
                ExcelRange dsdonvitinh = sheetTemplate.Cells["D3"];

                ValidateExcel.GetWarning(sheetTemplate, dsdoituongsudung, strTitleWarning, type);
                ValidateExcel.GetWarning(sheetTemplate, dsdonvitinh, strxTitleWarning, type);

                // i takes the values 2, 4 and 6, so columns B, D and F are widened and set to
                // wrap.
                for (int i = 2; i <= 6; i += 2)
                {
                    sheet_list.Column(i).Width = 40;
                    sheet_list.Column(i).Style.WrapText = true;
                    sheetTemplate.Column(i).Style.WrapText = true;
                }
                // Row 1 of ListData holds a header, and each unit fills the row below it as
                // "id-text". With 3 units, rows B2 to B4 are filled.
                for (int i = 1; i <= (Data_DonviTinh.Count() + 1); i++)
                {
                    if (i == 1)
                    {
                        sheet_list.Cells["B" + i].Value = "Danh sách đối tượng sử dụng";
                        ValidateExcel.GetColor(sheet_list, sheet_list.Cells["B" + i].Address);
                    }
                    else
                    {
                        sheet_list.Cells["B" + i].Value = $"{Data_DonviTinh[i - 2].id.ToString()}-{Data_DonviTinh[i - 2].text}";
                    }

                }
                // Builds a range reference on the ListData sheet from B2 to B(count+1). With 3
                // units that covers B2 to B4, the same cells filled above.
                var dataValidation = $"{"ListData" + "!" + sheet_list.Cells["$B$2"].Address + ":" + sheet_list.Cells["$B$" + (Data_DonviTinh.Count() + 1).ToString()].Address}";
                // SO_DONG_EXCEL_MAU sets how far the validations reach. A missing value falls back
                // to "0", and the loop then adds nothing.
                var data_row = int.Parse(SystemParamterService.GetValue("SO_DONG_EXCEL_MAU") ?? "0");
                                          
                // Data rows start at 4, right below the header cells of row 3, and stop one short
                // of data_row. A value of 100 covers rows 4 to 99.
                for (int j = 4; j < data_row; j++)
                {
                    using (ExcelRange col = sheetTemplate.Cells["A" + j])
                    {
                        ValidateExcel.GetDataValidation(sheetTemplate, col.Address, "text");
                    }

                    using (ExcelRange col = sheetTemplate.Cells["C" + j])
                    {
                        // Column C takes the unit list, and the stop style rejects any value not
                        // on the list instead of only warning.
                        var DataValidation = sheetTemplate.DataValidations.AddListValidation(col.Address);
                        DataValidation.Formula.ExcelFormula = dataValidation;
                        DataValidation.ShowErrorMessage = true;
                        DataValidation.ErrorStyle = ExcelDataValidationWarningStyle.stop;
                        DataValidation.Error = "Vui lòng chọn dữ liệu từ danh sách";
                        ValidateExcel.GetDataValidation(sheetTemplate, col.Address, "category");
                    }
                    using (ExcelRange col = sheetTemplate.Cells["B" + j])
                    {
                        ValidateExcel.GetDataValidation(sheetTemplate, col.Address, "text");
                    }

                    using (ExcelRange col = sheetTemplate.Cells["D" + j])
                    {
                        ValidateExcel.GetDataValidation(sheetTemplate, col.Address, "number");
                    }
                }
                // The ListData sheet is protected so users cannot edit the list that the
                // drop-downs point at.
                sheet_list.Protection.IsProtected = true;

                // The GUID gives each download a distinct file name.
                var filename = $"hhdvctqlg_Template_{Guid.NewGuid().ToString()}.xlsx";

                MemoryStream dataStream = new MemoryStream(excel.GetAsByteArray());

                HttpResponseMessage result = Request.CreateResponse(HttpStatusCode.OK);
                result.Content = new StreamContent(dataStream);
                result.Content.Headers.ContentDisposition =
                    new ContentDispositionHeaderValue("attachment");
                result.Content.Headers.ContentDisposition.FileName = filename;
                result.Content.Headers.ContentType =
                    new MediaTypeHeaderValue("application/octet-stream");
                excel.Dispose();
                return result;
            }
        }
        [HttpPost]
        public async Task<DataPriceConfigurationDTO<HHDVCTQLGDTO>> GetDataFromFileImport(BangGiaQuyetDinhFormDTO<HHDVCTQLGDTO> model)
        {
            // The string returned by SaveFile is combined with FileUploadPath below, so it is
            // treated as a name relative to that folder.
            var stringFile = FileHelper.SaveFile(model.DATA_FILE_IMPORT, model.TEN_FILE_IMPORT);
            var path = ConfigurationManager.AppSettings["FileUploadPath"];

            if (!System.IO.Path.IsPathRooted(path))
            {
                path = HttpContext.Current.Server.MapPath(path);
            }
            var file = System.IO.Path.Combine(path, stringFile);

            return await GetData(file);

        }

        [NonAction]
        public async Task<DataPriceConfigurationDTO<HHDVCTQLGDTO>> GetData(string filePath)
        {
            // The result always carries a list, which stays empty when the marker check fails.
            DataPriceConfigurationDTO<HHDVCTQLGDTO> model = new DataPriceConfigurationDTO<HHDVCTQLGDTO>();
            model.ListDataPriceConfiguration = new List<HHDVCTQLGDTO>();
            using (ExcelPackage excel = new ExcelPackage(new FileInfo(filePath)))
            {
                var worksheet = excel.Workbook.Worksheets[1];
                var data = _repository.GetDbContext<CSDLGIA2Entities>();
                int newid = 0;
                // The highest existing row ID is read so that imported rows can be given IDs
                // numbered after it, with 0 used when the table is empty.
                newid = data.D_DULIEU_BANGGIA_HHDVKHAC.Select(x => (int?)x.DULIEU_BANGGIA_ID).Max() ?? 0;
                bool isError = false;
                // A missing or different Q50 marker skips parsing and returns an error message
                // instead of throwing.
                if (worksheet.Cells["Q50"].Value == null)
                {
                    isError = true;
                }
                else if (worksheet.Cells["Q50"].Value.ToString() != "HHDVCTQLG")
                {
                    isError = true;
                }
                if (!isError)
                {
                    try
                    {

                        var row = 4;
                        // Reading stops at the first row where both column B (name) and column C
                        // (unit) are empty. A price in column D alone does not keep the loop
                        // going.
                        while (worksheet.Cells[row, 2].Value != null || worksheet.Cells[row, 3].Value != null)
                        {
                            var Dto = new HHDVCTQLGDTO();
                            try
                            {
                                // Empty or whitespace-only cells are skipped and leave the DTO
                                // field at its default without marking the row as an error.
                                if (worksheet.Cells[row, 2].Value != null && worksheet.Cells[row, 2].Value.ToString().Trim() != "")
                                {
                                    try
                                    {
                                        Dto.TEN_HANGHOA_DICHVU = worksheet.Cells[row, 2].Value.ToString().Trim();
                                    }
                                    catch
                                    {
                                        Dto.isError = true;
                                    }
                                }
                                if (worksheet.Cells[row, 4].Value != null && worksheet.Cells[row, 4].Value.ToString().Trim() != "")
                                {
                                    try
                                    {
                                        // A price that Convert.ToDecimal cannot parse marks the
                                        // row as an error, but the row is still added to the list.
                                        Dto.DON_GIA = Convert.ToDecimal(worksheet.Cells[row, 4].Value.ToString().Trim());
                                    }
                                    catch
                                    {
                                        Dto.isError = true;
                                    }
                                }
                                if (worksheet.Cells[row, 3].Value != null && worksheet.Cells[row, 3].Value.ToString().Trim() != "")
                                {
                                    try
                                    {
                                        // The unit cell is expected in the template's "id-text"
                                        // form, and only the part before the first '-' is parsed.
                                        // For "5-Kg" the ID is 5, while a non-numeric first part
                                        // marks the row as an error.
                                        string[] don_vi_tinh = worksheet.Cells[row, 3].Value.ToString().Trim().Split('-');
                                        Dto.DON_VI_TINH = Convert.ToInt32(don_vi_tinh[0]);                                       
                                    }
                                    catch
                                    {
                                        Dto.isError = true;
                                    }
                                }

                                // These IDs are provisional. With a maximum existing ID of 120,
                                // row 4 gets 121 and row 5 gets 122.
                                Dto.DULIEU_BANGGIA_ID = newid + row - 3;
                                if (Dto.isError == false)
                                {
                                    // soBanGhi counts only rows without errors, while the list
                                    // keeps every row so the caller can show the failed ones too.
                                    model.soBanGhi++;
                                }
                                model.ListDataPriceConfiguration.Add(Dto);
                                row++;
                            }
                            catch (Exception ex)
                            {
                                Dto.isError = true;
                                model.ListDataPriceConfiguration.Add(Dto);
                                row++;
                            }
                        }

                        // Saves the package back to the uploaded file it was opened from.
                        excel.Save();
                        // row now points at the first empty row. Reading rows 4 to 8 ends at 9,
                        // which gives a total of 9 - 4 = 5.
                        model.tongSoBanGhi = row - 4;
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }
                }
                else
                {
                    model.iserror = true;
                    model.errormess = "Mẫu import dữ liệu không đúng. Vui lòng chọn đúng file mẫu.";
                }
            }
            return model;
        }

        [HttpPost]
        public void CreateHHDVCTQLG(BangGiaQuyetDinhFormDTO<HHDVCTQLGDTO> model)
        {
            // If the service call throws, Commit is skipped and the transaction is disposed
            // without being committed.
            using (var tran = _HHDVCTQLGService.BeginTransaction())
            {
                var userId = CurrentUser.UserId;
                // The current user's ID is passed to the service along with the form.
                _HHDVCTQLGService.CreateHHDVCTQLG(model, userId);
                tran.Commit();
            }
        }

        [HttpPut]
        public void UpdateHHDVCTQLG(int id, BangGiaQuyetDinhFormDTO<HHDVCTQLGDTO> model)
        {
            using (var tran = _HHDVCTQLGService.BeginTransaction())
            {
                var userId = CurrentUser.UserId;
                // The decision ID comes from the route and the new contents from the body.
                _HHDVCTQLGService.UpdateHHDVCTQLG(id, model, userId);
                tran.Commit();
            }
        }

        [HttpDelete]
        public void DeleteByQuyetDinhId(int id)
        {
            using (var tran = _HHDVCTQLGService.BeginTransaction())
            {
                var userId = CurrentUser.UserId;
                // Deletes by decision ID, inside the same kind of transaction as create and
                // update.
                _HHDVCTQLGService.DeleteByQuyetDinhId(id, userId);
                tran.Commit();
            }
        }
    }
}
