/*
 * Web API endpoints for rental price rows of infrastructure works, tied to price decisions: a
 * paged public lookup, reading one decision with its file and rows, create and update through the
 * service, and an Excel round trip. GetFileTemplate fills a workbook with lookup lists, a marker
 * in cell Q50 and cell validations, and GetDataFromFileImport saves an uploaded copy that GetData
 * reads back. The two halves share a layout: data from row 4, name in B, field and unit as
 * "id-text" in C and D, price in E. GetData relies on the Q50 marker and the "id-text" form that
 * GetFileTemplate writes.
 */
using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.CSDLGIA.Services;
using ZALVATIA.CSDLGIA.Services.BangGiaQuyetDinh;
using ZALVATIA.CSDLGIA.Services.GiaHangHoaDichVu;
using ZALVATIA.CSDLGIA.Services.Helper;
using ZALVATIA.CSDLGIA.Services.WebAPI.Authorization;
using ZALVATIA.CSDLGIA.Services.WebAPI.Base;
using ZALVATIA.CSDLGIA.Services.WebAPI.Models;
using ZALVATIA.Utils.Email;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Base;
using log4net;
using OfficeOpenXml;
using OfficeOpenXml.DataValidation;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using System.Web;
using System.Web.Http;
using HttpResponseMessage = System.Net.Http.HttpResponseMessage;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Controllers.GiaHangHoaDichVu.ThueCongTrinhKCHT
{
    /// <summary>
    /// Every action here requires an authorized caller unless it carries AllowAnonymous.
    /// </summary>
    [CustomAuthorize]

    public class ThueCongTrinhKCHTController : BaseController
    {
        private readonly IThongKeTruyCapService _ThongKeTruyCapService;
        private readonly IThueCongTrinhKCHTService _ThueCongTrinhKCHTService;
        private readonly IBangGiaQuyetDinhService _bangGiaQuyetDinhService;
        /// <summary>
        /// Declared as the non-generic interface but filled with the IRepository&lt;int&gt; from
        /// the constructor; GetData is the only member that reads it, to reach the database
        /// context.
        /// </summary>
        private readonly IRepository _repository;




        public ThueCongTrinhKCHTController(IThueCongTrinhKCHTService ThueCongTrinhKCHTService, IBangGiaQuyetDinhService bangGiaQuyetDinhService,
             IThongKeTruyCapService thongKeTruyCapService,
            IRepository<int> repository)
        {
            _ThongKeTruyCapService = thongKeTruyCapService;
            _ThueCongTrinhKCHTService = ThueCongTrinhKCHTService;
            _bangGiaQuyetDinhService = bangGiaQuyetDinhService;
            _repository = repository;
        }
        /// <summary>
        /// Open to anonymous callers; a UserId of 0 is taken as no logged-in user, and the visible
        /// rows depend on that.
        /// </summary>
        [AllowAnonymous]
        [HttpPost]
        public async Task<PagingResult<ThueCongTrinhKCHTDTO>> GetPageTraCuuBangGia(PagingParams<ThueCongTrinhKCHTAdvanceSearch, D_DULIEU_BANGGIA_CTKCHT, ThueCongTrinhKCHTDTO> pagingParams)
        {
            PagingResult<ThueCongTrinhKCHTDTO> dataResult = new PagingResult<ThueCongTrinhKCHTDTO>();

            // Anonymous callers only get rows marked public.
            if (CurrentUser.UserId == 0)
                dataResult = await _ThueCongTrinhKCHTService.GetPagedAsync
               (pagingParams.ToDtoPagingParams(x => x.TrangThaiCongKhai == true));
            else
            {
                // Logged-in callers get every public row plus the non-public rows of their own
                // unit; the unit id is copied into a local so the filter captures a plain int.
                int donViId = CurrentUser.DonViId;
                dataResult = await _ThueCongTrinhKCHTService.GetPagedAsync
               (pagingParams.ToDtoPagingParams(x => x.TrangThaiCongKhai == true || (x.TrangThaiCongKhai != true && x.DON_VI_ID == donViId)));
            }
            foreach (var add in dataResult.Items)
            {
            }
            // The visit counter for service type "CTKC" is created when missing and updated
            // otherwise, once for each page request, after the query has run.
            var thongketructap = _ThongKeTruyCapService.Find<TK_LUOT_TRUY_CAP, ThongKeTruyCapDTO>(x => x.LOAI_DICH_VU == "CTKC");
            if (thongketructap == null)
            {
                _ThongKeTruyCapService.CreateThongKeTruyCap("CTKC", thongketructap);
            }
            else
            {
                _ThongKeTruyCapService.UpdateThongKeTruyCap(thongketructap.ID, thongketructap);
            }
            return dataResult;
        }
        [HttpGet]
        public BangGiaQuyetDinhFormDTO<ThueCongTrinhKCHTDTO> GetThueCongTrinhKCHTbyId(int id)
        {
            // The decision header must exist: result is used below without a null check.
            var result = _bangGiaQuyetDinhService.Find<D_BANGGIA_QUYETDINH, BangGiaQuyetDinhFormDTO<ThueCongTrinhKCHTDTO>>(x => x.BANGGIA_QUYETDINH_ID == id);
            var fileresult = _bangGiaQuyetDinhService.Find<D_BANGGIA_FILE, FileDTO>(x => x.BANGGIA_QUYETDINH_ID == id);
            // An attached file is optional; when one matches, its content and name are copied onto
            // the form.
            if (fileresult != null)
            {
                result.DATA_FILE = fileresult.DATA_FILE;
                result.TEN_FILE = fileresult.TEN_FILE;
            }
            // The rows are every price row linked to the decision's BANGGIA_QUYETDINH_ID.
            result.ListBangGia = _ThueCongTrinhKCHTService.Filter<ThueCongTrinhKCHTDTO>(x => x.BANGGIA_QUYETDINH_ID == result.BANGGIA_QUYETDINH_ID).ToList();
            return result;
        }

        [HttpPost]
        public void CreateThueCongTrinhKCHT(BangGiaQuyetDinhFormDTO<ThueCongTrinhKCHTDTO> model)
        {
            // Commit runs only after the service call returns, so an exception inside it skips the
            // commit.
            using (var ts = _ThueCongTrinhKCHTService.BeginTransaction())
            {
                BangGiaQuyetDinhFormDTO<ThueCongTrinhKCHTDTO> add = model;
                int userId = CurrentUser.UserId;
                _ThueCongTrinhKCHTService.CreateThueCongTrinhKCHT((int)userId, add);
                ts.Commit();
            }
        }
        [HttpPut]
        public void UpdateThueCongTrinhKCHT(int id, BangGiaQuyetDinhFormDTO<ThueCongTrinhKCHTDTO> model)
        {
            var userId = CurrentUser.UserId;
            // Unlike create, no transaction is opened here; the row id and the current user id go
            // straight to the service.
            _ThueCongTrinhKCHTService.UpdateThueCongTrinhKCHT(id, model, (int)userId);
        }
        [HttpPost]
        public async Task<DataPriceConfigurationDTO<ThueCongTrinhKCHTDTO>> GetDataFromFileImport(BangGiaQuyetDinhTDGFormDTO<ThueCongTrinhKCHTDTO> model)
        {
            var result = new DataPriceConfigurationDTO<ThueCongTrinhKCHTDTO>();
            string newFileName = string.Empty;
            // The upload is stored by FileHelper.SaveFile, and the name it returns is joined with
            // the FileUploadPath setting to find the file to parse.
            var TEN_FILE = FileHelper.SaveFile(model.DATA_FILE_IMPORT, model.TEN_FILE_IMPORT, null);
            string path = ConfigurationManager.AppSettings["FileUploadPath"];
            // A relative FileUploadPath is resolved against the web application's root.
            if (!Path.IsPathRooted(path))
            {
                path = HttpContext.Current.Server.MapPath(path);
            }
            string downloadFilePath = Path.Combine(path, TEN_FILE);
            return await GetData(downloadFilePath);
        }

        /// <summary>
        /// NonAction keeps this public helper from being routed as an endpoint.
        /// </summary>
        [NonAction]
        public async Task<DataPriceConfigurationDTO<ThueCongTrinhKCHTDTO>> GetData(string filePath)
        {
            var result = new DataPriceConfigurationDTO<ThueCongTrinhKCHTDTO>();
            result.ListDataPriceConfiguration = new List<ThueCongTrinhKCHTDTO>();
            using (var p = new ExcelPackage(new System.IO.FileInfo(filePath)))
            {
                // Index 1 is the sheet GetFileTemplate fills; the ListData sheet it adds is not
                // read here.
                ExcelWorksheet ws = p.Workbook.Worksheets[1];
                var db = _repository.GetDbContext<CSDLGIA2Entities>();

                int DULIEU_BANGGIA_ID = 0;
                // The nullable cast makes Max return null on an empty table, so the base id
                // becomes 0 rather than throwing.
                DULIEU_BANGGIA_ID = db.D_DULIEU_BANGGIA_CTKCHT.Max(x => (int?)x.DULIEU_BANGGIA_ID) ?? 0;
                bool iserror = false;
                // Only workbooks carrying the marker that GetFileTemplate writes into Q50 are
                // accepted.
                if (ws.Cells["Q50"].Value == null)
                {
                    iserror = true;
                }
                else if (ws.Cells["Q50"].Value.ToString() != "TCTKCHT")
                {
                    iserror = true;
                }
                if (!iserror)
                {
                    try
                    {
                        // Data starts on row 4. The loop stops at the first row where both B and C
                        // are empty, so any rows after a blank row are never read.
                        int row = 4;
                        while (ws.Cells[row, 2].Value != null || ws.Cells[row, 3].Value != null)
                        {

                            var item = new ThueCongTrinhKCHTDTO();
                            try
                            {
                                // Each cell is parsed on its own; a bad cell flags the row with
                                // isError, but the row is still added to the list.
                                if (ws.Cells[row, 2].Value != null && ws.Cells[row, 2].Value.ToString().Trim() != "")
                                {
                                    try
                                    {
                                        item.TEN_CONG_TRINH = ws.Cells[row, 2].Value.ToString().Trim();
                                    }
                                    catch
                                    {
                                        item.isError = true;
                                    }
                                }
                                if (ws.Cells[row, 5].Value != null && ws.Cells[row, 5].Value.ToString().Trim() != "")
                                {
                                    try
                                    {
                                        // The price text is converted with the current culture's
                                        // number format.
                                        item.GIA_CHO_THUE = Convert.ToDecimal(ws.Cells[row, 5].Value.ToString().Trim());
                                    }
                                    catch
                                    {
                                        item.isError = true;
                                    }
                                }
                                if (ws.Cells[row, 3].Value != null && ws.Cells[row, 3].Value.ToString().Trim() != "")
                                {
                                    try
                                    {
                                        // Values look like "12-Name" from the template list:
                                        // splitting on '-' and taking the first part gives 12. A
                                        // non-numeric prefix throws and flags the row.
                                        var Temp = ws.Cells[row, 3].Value.ToString().Trim().Split('-');
                                        item.LINH_VUC_ID = Convert.ToInt32(Temp[0]);
                                    }
                                    catch
                                    {
                                        item.isError = true;
                                    }
                                }
                                if (ws.Cells[row, 4].Value != null && ws.Cells[row, 4].Value.ToString().Trim() != "")
                                {
                                    try
                                    {
                                        var Temp = ws.Cells[row, 4].Value.ToString().Trim().Split('-');
                                        item.DON_VI_TINH_ID = Convert.ToInt32(Temp[0]);
                                    }
                                    catch
                                    {
                                        item.isError = true;
                                    }
                                }


                                // Provisional ids continue from the table maximum: with a maximum
                                // of 100, row 4 gets 101 and row 5 gets 102. They are not reserved
                                // in the database.
                                item.DULIEU_BANGGIA_ID = DULIEU_BANGGIA_ID + row - 3;
                                if (!item.isError)
                                {
                                    // soBanGhi counts only rows without errors, while the list
                                    // keeps every row.
                                    result.soBanGhi += 1;
                                }
                                result.ListDataPriceConfiguration.Add(item);
                                row += 1;
                            }
                            catch (Exception e)
                            {
                                // The row is still listed as an error, and row is advanced so the
                                // loop moves on instead of rereading it.
                                item.isError = true;
                                result.ListDataPriceConfiguration.Add(item);
                                row += 1;
                                continue;
                            }
                        }
                        // Save writes the package back to the uploaded file.
                        p.Save();
                        // Total rows read: if rows 4 to 7 were read, row ends at 8, giving 4.
                        result.tongSoBanGhi = row - 4;
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }
                }
                else
                {
                    // On a wrong template no rows are read; only the error flag and the message
                    // are set.
                    result.iserror = true;
                    result.errormess = "Mẫu import dữ liệu không đúng. Vui lòng chọn đúng file mẫu.";
                }
            }
            return result;
        }
        [AllowAnonymous]
        [HttpGet]
        public async Task<HttpResponseMessage> GetFileTemplate()
        {
            // The template comes from the FileTemplatePath folder, resolved like the upload
            // folder; the workbook is only changed in memory, and the bytes are returned without
            // saving back to disk.
            string path = ConfigurationManager.AppSettings["FileTemplatePath"];
            if (!Path.IsPathRooted(path))
            {
                path = HttpContext.Current.Server.MapPath(path);
            }
            String downloadFilePath = Path.Combine(path, "thuecongtrinhkcht.xlsx");

            // Only active entries (TRANG_THAI 1) are listed; ordering by a constant key leaves the
            // source order as it is.
            var danhsachlinhvuc = _ThueCongTrinhKCHTService.Filter<C_LINH_VUC, LinhVucDTOSelect>(x => x.TRANG_THAI == 1).OrderBy(x => 1 == 1).ToList();
            var danhsachdonvitinh = _ThueCongTrinhKCHTService.Filter<C_DON_VI_TINH, DonViTinhDTOSelect>(x => x.TRANG_THAI == 1).OrderBy(x => 1 == 1).ToList();
            string TenLinhVuc = "Chỉ được phép chọn dữ liệu";
            string SoTien = "Chỉ được phép nhập số";
            string WarningId = "TH";
            using (var p = new ExcelPackage(new System.IO.FileInfo(downloadFilePath)))
            {
                ExcelWorksheet ws = p.Workbook.Worksheets[1];
                ExcelWorksheet wsData = p.Workbook.Worksheets.Add("ListData");
                // This marker is what GetData checks before it reads any rows.
                ws.Cells["Q50"].Value = "TCTKCHT";
                var Cell_TenLinhVuc = ws.Cells["C3"];
                var Cell_TenDonViTinh = ws.Cells["D3"];
                var Cell_SoTien = ws.Cells["E3"];

                // Warnings go on the header cells C3, D3 and E3; D3 reuses the choose-from-list
                // text.
                ValidateExcel.GetWarning(ws, Cell_TenLinhVuc, TenLinhVuc, WarningId);
                ValidateExcel.GetWarning(ws, Cell_TenDonViTinh, TenLinhVuc, WarningId);
                ValidateExcel.GetWarning(ws, Cell_SoTien, SoTien, WarningId);

                for (int i = 2; i <= 5; i++)
                {
                    wsData.Column(i).Width = 40;
                    wsData.Column(i).Style.WrapText = true;
                    ws.Column(i).Style.WrapText = true;
                }

                // Row 1 holds the heading and rows 2 to count+1 hold "ID-text" entries, the form
                // GetData splits on '-'. With 3 fields they fill B2 to B4.
                for (int i = 1; i <= danhsachlinhvuc.Count() + 1; i++)
                {
                    if (i == 1)
                    {
                        wsData.Cells["B" + i.ToString()].Value = "Danh sách lĩnh vực";
                        ValidateExcel.GetColor(wsData, wsData.Cells["B" + i.ToString()].Address);
                    }
                    else
                    {
                        wsData.Cells["B" + i.ToString()].Value = "" + danhsachlinhvuc[i - 2].ID + "-" + danhsachlinhvuc[i - 2].text;
                    }
                }
                for (int i = 1; i <= danhsachdonvitinh.Count() + 1; i++)
                {
                    if (i == 1)
                    {
                        wsData.Cells["F" + i.ToString()].Value = "Danh sách đơn vị tính";
                        ValidateExcel.GetColor(wsData, wsData.Cells["F" + i.ToString()].Address);
                    }
                    else
                    {
                        // The unit DTO exposes its key as id, while the field DTO uses ID.
                        wsData.Cells["F" + i.ToString()].Value = "" + danhsachdonvitinh[i - 2].id + "-" + danhsachdonvitinh[i - 2].text;
                    }
                }
                // The list sources cover the filled cells only: with 3 fields the field list spans
                // B2 to B4 on ListData.
                var lsthequanxacnhandeXuatChungTu = "ListData!" + wsData.Cells["$B$2"].Address + ":" + wsData.Cells["$B$" + (danhsachlinhvuc.Count() + 1)].Address;
                var donViTinhdeXuatChungTu = "ListData!" + wsData.Cells["$F$2"].Address + ":" + wsData.Cells["$F$" + (danhsachdonvitinh.Count() + 1)].Address;
                // The number of validated rows comes from the SO_DONG_EXCEL_MAU system parameter;
                // if it is missing, the 0 default means no row gets validation. Rows run from 4 up
                // to, but not including, that number.
                var totalrows = int.Parse(SystemParamterService.GetValue("SO_DONG_EXCEL_MAU") ?? "0");
                for (int i = 4; i < totalrows; i++)
                {
                    using (var celA = ws.Cells["A" + (i).ToString()])
                        ValidateExcel.GetDataValidation(ws, celA.Address, "text");
                    using (var celB = ws.Cells["B" + (i).ToString()])
                        ValidateExcel.GetDataValidation(ws, celB.Address, "text");
                    // Column C only accepts a field from the ListData list; the stop style rejects
                    // any other typed value.
                    using (var celC = ws.Cells["C" + (i).ToString()])
                    {
                        var dataValidation = ws.DataValidations.AddListValidation(celC.Address);
                        dataValidation.Formula.ExcelFormula = lsthequanxacnhandeXuatChungTu;
                        dataValidation.ShowErrorMessage = true;
                        dataValidation.ErrorStyle = ExcelDataValidationWarningStyle.stop;
                        dataValidation.Error = "Vui lòng chọn dữ liệu từ danh sách";
                        ValidateExcel.GetDataValidation(ws, celC.Address, "category");
                    }
                    // Column D works the same way but against the unit list in column F.
                    using (var celC = ws.Cells["D" + (i).ToString()])
                    {
                        var dataValidation = ws.DataValidations.AddListValidation(celC.Address);
                        dataValidation.Formula.ExcelFormula = donViTinhdeXuatChungTu;
                        dataValidation.ShowErrorMessage = true;
                        dataValidation.ErrorStyle = ExcelDataValidationWarningStyle.stop;
                        dataValidation.Error = "Vui lòng chọn dữ liệu từ danh sách";
                        ValidateExcel.GetDataValidation(ws, celC.Address, "category");
                    }
                    // Column E gets the number rule, matching the decimal parse in GetData.
                    using (var celE = ws.Cells["E" + (i).ToString()])
                        ValidateExcel.GetDataValidation(ws, celE.Address, "number");

                }
                // Protecting ListData keeps users from editing the lists the dropdowns point to.
                wsData.Protection.IsProtected = true;
                // A GUID in the file name gives each download a distinct name.
                string excelName = "ThueCongTrinhkcht_Template_" + Guid.NewGuid().ToString() + ".xlsx";

                // The bytes are taken before Dispose, so the response stream does not depend on
                // the package.
                var stream = new MemoryStream(p.GetAsByteArray());
                var result = Request.CreateResponse(System.Net.HttpStatusCode.OK);
                result.Content = new StreamContent(stream);
                result.Content.Headers.ContentDisposition = new ContentDispositionHeaderValue("attachment");
                result.Content.Headers.ContentDisposition.FileName = excelName;
                result.Content.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream");
                p.Dispose();
                return result;
            }
        }

        /// <summary>
        /// Open to anonymous callers: active fields as Select2 items, in source order.
        /// </summary>
        [AllowAnonymous]
        [HttpGet]
        public async Task<List<Select2ItemData>> GetAllLinhVuc()
        {
            return _ThueCongTrinhKCHTService.Filter<C_LINH_VUC, Select2ItemData>(x => x.TRANG_THAI == 1).OrderBy(x => 1 == 1).ToList();
        }

        /// <summary>
        /// Open to anonymous callers: active construction types as Select2 items, in source order.
        /// </summary>
        [AllowAnonymous]
        [HttpGet]
        public async Task<List<Select2ItemData>> GetAllLoaiCongTrinh()
        {
            return _ThueCongTrinhKCHTService.Filter<C_LOAI_CONG_TRINH, Select2ItemData>(x => x.TRANG_THAI == 1).OrderBy(x => 1 == 1).ToList();
        }
    }
}
