/*
 * Serves the training-service price tables through Web API actions: each table is a decision
 * header with an optional attached file and rows of D_DULIEU_BANGGIA_GDDT. Reads return a header
 * together with its file and rows, or a paged lookup filtered by decision status and the caller's
 * unit, which also bumps a visit counter. Create, update and delete each run inside a service
 * transaction. GetFileTemplate builds an Excel import template, and GetData parses a filled copy
 * back into rows. The template and the parser depend on each other through the "GDDT" marker in
 * Q50, the "id-text" format of column B and data starting at row 4.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.CSDLGIA.Services.BangGiaQuyetDinh;
using ZALVATIA.CSDLGIA.Services.GiaHangHoaDichVu;
using ZALVATIA.CSDLGIA.Services.GiaHangHoaDichVu.DichVuDaoTao;
using ZALVATIA.CSDLGIA.Services.Helper;
using ZALVATIA.CSDLGIA.Services.WebAPI.Authorization;
using ZALVATIA.CSDLGIA.Services.WebAPI.Base;
using ZALVATIA.CSDLGIA.Services.WebAPI.Models;
using ZALVATIA.TSNNTT.Data.Context;
using ZALVATIA.Utils.Repository;
using OfficeOpenXml;
using OfficeOpenXml.DataValidation;
using OfficeOpenXml.DataValidation.Contracts;
using OfficeOpenXml.DataValidation.Formulas.Contracts;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using System.Web;
using System.Web.Http;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Controllers.GiaHangHoaDichVu.DichVuDaoTao
{
    /// <summary>
    /// The attribute covers every action in the class; GetPageTraCuuBangGia and GetFileTemplate opt
    /// out with AllowAnonymous.
    /// </summary>
    [CustomAuthorize()]
    public class DichVuDaoTaoController : BaseController
    {
        /// <summary>
        /// Used only by the lookup action, which counts visits under the "GDDT" key.
        /// </summary>
        private readonly IThongKeTruyCapService _ThongKeTruyCapService;

        private readonly IServiceDichVuDaoTao _DichVuDaoTaoService;
        private readonly IBangGiaQuyetDinhService _BangGiaQuyetDinhService;
        /// <summary>
        /// Used only in GetData, to reach the CSDLGIA2Entities context directly and read the
        /// highest existing row id.
        /// </summary>
        private readonly IRepository _repository;
        public DichVuDaoTaoController(IServiceDichVuDaoTao DichVuDaoTaoService, IBangGiaQuyetDinhService BangGiaQuyetDinhService, IRepository<int> repository, IThongKeTruyCapService thongKeTruyCapService)
        {
            _DichVuDaoTaoService = DichVuDaoTaoService;
            _BangGiaQuyetDinhService = BangGiaQuyetDinhService;
            _ThongKeTruyCapService = thongKeTruyCapService;
            _repository = repository;
        }

        [HttpGet]
        public void GetAllDichVuDaoTao()
        {
            _DichVuDaoTaoService.GetAllDichVuDaoTao();
        }

        [HttpGet]
        public BangGiaQuyetDinhFormDTO<DichVuDaoTaoDTO> GetDichVuDaoTaobyId(int id)
        {
            // The header and its attachment are fetched separately by the same id, and the
            // attachment may be absent.
            var result = _BangGiaQuyetDinhService.Find<D_BANGGIA_QUYETDINH, BangGiaQuyetDinhFormDTO<DichVuDaoTaoDTO>>(x => x.BANGGIA_QUYETDINH_ID == id);
            var filedata = _BangGiaQuyetDinhService.Find<D_BANGGIA_FILE, FileDTO>(x => x.BANGGIA_QUYETDINH_ID == id);
            if (filedata != null)
            {
                // Copies the attachment's content and name onto the form so the client gets
                // header, file and rows in one response.
                result.DATA_FILE = filedata.DATA_FILE;
                result.TEN_FILE = filedata.TEN_FILE;
            }
            // The header was found by the requested id, so filtering by its own id picks out that
            // decision's price rows.
            result.ListBangGia = _DichVuDaoTaoService.Filter<D_DULIEU_BANGGIA_GDDT, DichVuDaoTaoDTO>(x => x.BANGGIA_QUYETDINH_ID == result.BANGGIA_QUYETDINH_ID).ToList();
            return result;
        }

        [HttpPost]
        [AllowAnonymous]
        public async Task<PagingResult<DichVuDaoTaoDTO>> GetPageTraCuuBangGia(PagingParams<DichVuDaoTaoAdvanceSearch, D_DULIEU_BANGGIA_GDDT, DichVuDaoTaoDTO> pagingParams)
        {
            PagingResult<DichVuDaoTaoDTO> pagedResult = new PagingResult<DichVuDaoTaoDTO>();
            // A UserId of 0 is treated as an anonymous caller, since this action allows anonymous
            // access; such callers see only decisions with TRANG_THAI_QD equal to 1.
            if (CurrentUser.UserId == 0)
            {
                pagedResult = await _DichVuDaoTaoService.GetPagedAsync<DichVuDaoTaoDTO>(pagingParams.ToDtoPagingParams(x => x.TRANG_THAI_QD == 1));

            }
            else
            {
                var donViId = CurrentUser.DonViId;
                // Logged-in callers also see decisions with any other status that belong to their
                // own unit. For example, a status-2 decision of DON_VI_ID 5 is visible only to
                // users whose DonViId is 5.
                pagedResult = await _DichVuDaoTaoService.GetPagedAsync<DichVuDaoTaoDTO>(pagingParams.ToDtoPagingParams(x => x.TRANG_THAI_QD == 1 || (x.TRANG_THAI_QD != 1 && x.DON_VI_ID == donViId)));

            }
            foreach (var item in pagedResult.Items)
            {
            }
            try
            {
                // One TK_LUOT_TRUY_CAP row per service type is keyed by "GDDT": the first request
                // creates it, and later requests update it by ID. This runs after paging, so an
                // exception here reaches the caller and no page is returned.
                var savetraffic = _ThongKeTruyCapService.Find<TK_LUOT_TRUY_CAP, ThongKeTruyCapDTO>(x => x.LOAI_DICH_VU == "GDDT");
                if (savetraffic == null)//chưa có dữ liệu lượt truy cập
                {
                    _ThongKeTruyCapService.CreateThongKeTruyCap("GDDT", savetraffic);//tạo mới
                }
                else
                {
                    _ThongKeTruyCapService.UpdateThongKeTruyCap(savetraffic.ID, savetraffic);//update lại lượt truy cập
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return pagedResult;
        }

        [HttpPost]
        public void CreateDichVuDaoTao(BangGiaQuyetDinhFormDTO<DichVuDaoTaoDTO> model)
        {
            // The service call and Commit share the transaction's using block; if the service
            // throws, Commit is skipped and the transaction is disposed uncommitted.
            using (var trans = _DichVuDaoTaoService.BeginTransaction())
            {
                // The caller's id is handed to the service along with the model.
                var userId = CurrentUser.UserId;
                _DichVuDaoTaoService.CreateDichVuDaoTao(model, userId);
                trans.Commit();
            }

        }

        [HttpPut]
        public void UpdateDichVuDaoTao(int id, BangGiaQuyetDinhFormDTO<DichVuDaoTaoDTO> model)
        {
            // Same transaction pattern as create: the commit happens only after the service
            // returns without an exception.
            using (var trans = _DichVuDaoTaoService.BeginTransaction())
            {
                var userId = CurrentUser.UserId;
                _DichVuDaoTaoService.UpdateDichVuDaoTao(id, model, userId);
                trans.Commit();
            }
        }

        [HttpDelete]
        public void DeleteByQuyetDinhId(int id)
        {
            // Deletes by decision id inside its own transaction, passing the caller's id to the
            // service.
            using (var trans = _DichVuDaoTaoService.BeginTransaction())
            {
                var userId = CurrentUser.UserId;
                _DichVuDaoTaoService.DeleteByQuyetDinhId(id, userId);
                trans.Commit();
            }
        }

        [HttpGet]
        public bool CheckDublicate(string ma, string LoaiDichVu)
        {
            // The duplicate check on the code and service type is left to the service.
            var result = _DichVuDaoTaoService.CheckDublicate(ma, LoaiDichVu);
            return result;
        }
        [HttpGet]
        public bool CheckDublicateByLinhVuc(string ma, string LoaiDichVu, string LinhVuc)
        {
            // Same check as above, with LinhVuc passed as an extra criterion to the service
            // overload.
            var result = _DichVuDaoTaoService.CheckDublicate(ma, LoaiDichVu, LinhVuc);
            return result;
        }

        [HttpGet]
        public async Task<List<CapHocDTOSelect>> GetAllCapHoc()
        {
            // Returns only active CAP_HOC entries, built from the same query as the template's
            // drop-down list, so the ids match those the import expects.
            return _DichVuDaoTaoService.Filter<C_CAP_HOC, CapHocDTOSelect>(x => x.TRANG_THAI == true).OrderBy(x => true).ToList();
        }

        [HttpGet]
        [AllowAnonymous]
        public async Task<HttpResponseMessage> GetFileTemplate()
        {
            // The template folder comes from app settings, and a relative value is resolved
            // against the web application's root.
            var filePath = ConfigurationManager.AppSettings["FileTemplatePath"];
            if (!System.IO.Path.IsPathRooted(filePath))
            {
                filePath = HttpContext.Current.Server.MapPath(filePath);
            }
            var path = System.IO.Path.Combine(filePath, "gddt.xlsx");
            var listCapHoc = _DichVuDaoTaoService.Filter<C_CAP_HOC, CapHocDTOSelect>(x => x.TRANG_THAI == true).OrderBy(x => true).ToList();
            using (ExcelPackage excel = new ExcelPackage(new System.IO.FileInfo(path)))
            {
                var workSheet = excel.Workbook.Worksheets[1];
                // Adds a "ListData" sheet that holds the drop-down source. The template file on
                // disk is never saved; the changes go only into the bytes returned to the client.
                var workSheet1 = excel.Workbook.Worksheets.Add("ListData");
                // GetData rejects any workbook whose Q50 does not hold this marker.
                workSheet.Cells["Q50"].Value = "GDDT";
                workSheet1.Column(2).Width = 50;
                var cellcaphoc = workSheet.Cells["B3"];
                var cellhocphi = workSheet.Cells["D3"];
                ValidateExcel.GetWarning(workSheet, cellcaphoc, "Chỉ cho phép chọn dữ liệu", "Warning");
                ValidateExcel.GetWarning(workSheet, cellhocphi, "Chỉ cho phép nhập số", "Warning");
                // Writes the header to B1 and each level as "id-text" from B2 on. With three
                // levels, i runs from 1 to 4 and fills B1 to B4. GetData later splits this text on
                // '-' and keeps the id.
                for (int i = 1; i <= listCapHoc.Count + 1; i++)
                {
                    if (i == 1)
                    {
                        workSheet1.Cells["B" + i.ToString()].Value = "Danh sách cấp học";
                        ValidateExcel.GetColor(workSheet1, workSheet1.Cells["B" + i.ToString()].Address);
                    }
                    else
                    {
                        workSheet1.Cells["B" + i.ToString()].Value = listCapHoc[i - 2].id.ToString() + "-" + listCapHoc[i - 2].text;
                    }
                }
                // The validation range spans B2 to B(count+1) of ListData, for example B2 to B4
                // for three levels. With no active levels, it ends at B1.
                string formula1 = "ListData!" + workSheet1.Cells["$B$2"].Address + ":" + workSheet1.Cells["$B$" + (listCapHoc.Count() + 1).ToString()].Address;
                // The SO_DONG_EXCEL_MAU parameter sets how many rows are prepared. A missing value
                // becomes 0, so the loop below does nothing, while a non-numeric value makes
                // Int32.Parse throw.
                var soDongExcelMau = Int32.Parse(SystemParamterService.GetValue("SO_DONG_EXCEL_MAU") ?? "0");
                // Prepares rows from 4 up to, but not including, the parameter value: a value of
                // 100 covers rows 4 to 99. Row 4 is where GetData starts reading.
                for (int i = 4; i < soDongExcelMau; i++)
                {
                    workSheet.Row(i).Height = 20; // đặt chiều cao
                    using (var cell = workSheet.Cells["A" + i.ToString()])
                    {
                        ValidateExcel.GetDataValidation(workSheet, cell.Address, "text");
                    }
                    using (var cell = workSheet.Cells["B" + i.ToString()])
                    {
                        // Column B gets a list validation tied to the ListData range, and the stop
                        // style makes Excel refuse any value outside that list.
                        IExcelDataValidationList list = workSheet.DataValidations.AddListValidation(cell.Address);
                        list.Formula.ExcelFormula = formula1;
                        list.ShowErrorMessage = true;
                        list.ErrorStyle = ExcelDataValidationWarningStyle.stop;
                        list.Error = "Vui lòng chọn dữ liệu từ danh sách";
                        ValidateExcel.GetDataValidation(workSheet, cell.Address, "category");
                    }
                    using (var cell = workSheet.Cells["C" + i.ToString()])
                    {
                        ValidateExcel.GetDataValidation(workSheet, cell.Address, "text");
                    }
                    using (var cell = workSheet.Cells["D" + i.ToString()])
                    {
                        ValidateExcel.GetDataValidation(workSheet, cell.Address, "number");
                    }

                }
                // ListData is locked so users cannot edit the list source inside the workbook.
                workSheet1.Protection.IsProtected = true; // khóa sheet


                // The GUID gives each download a distinct file name.
                string fileName = "DichVuGDDT_Template_" + Guid.NewGuid().ToString() + ".xlsx";
                // The whole workbook is rendered to bytes in memory and sent as an octet-stream
                // attachment.
                MemoryStream stream = new MemoryStream(excel.GetAsByteArray());
                var result = Request.CreateResponse(HttpStatusCode.OK);
                result.Content = new StreamContent(stream);
                result.Content.Headers.ContentDisposition = new ContentDispositionHeaderValue("attachment");
                result.Content.Headers.ContentDisposition.FileName = fileName;
                result.Content.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream");
                excel.Dispose();

                return result;
            }
        }

        [HttpPost]
        public async Task<DataPriceConfigurationDTO<DichVuDaoTaoDTO>> GetDataFromFileImport(BangGiaQuyetDinhFormDTO<DichVuDaoTaoDTO> model)
        {
            var filePath = string.Empty;

            // The uploaded content is written to disk first, then the returned name is joined with
            // the FileUploadPath setting to locate the file for parsing.
            var fileSave = FileHelper.SaveFile(model.DATA_FILE_IMPORT, model.TEN_FILE_IMPORT); // lưu file

            var uploadPath = ConfigurationManager.AppSettings["FileUploadPath"]; ;
            if (!System.IO.Path.IsPathRooted(uploadPath))
            {
                uploadPath = HttpContext.Current.Server.MapPath(uploadPath);
            }

            filePath = System.IO.Path.Combine(uploadPath, fileSave);


            return await GetData(filePath);

        }
        /// <summary>
        /// NonAction keeps this helper from being routed as an endpoint; it parses the file into
        /// DTOs and writes nothing to the database.
        /// </summary>
        [NonAction]
        public async Task<DataPriceConfigurationDTO<DichVuDaoTaoDTO>> GetData(string filePath)
        {
            DataPriceConfigurationDTO<DichVuDaoTaoDTO> result = new DataPriceConfigurationDTO<DichVuDaoTaoDTO>();
            result.ListDataPriceConfiguration = new List<DichVuDaoTaoDTO>();
            using (ExcelPackage excel = new ExcelPackage(new System.IO.FileInfo(filePath)))
            {
                var context = _repository.GetDbContext<CSDLGIA2Entities>();
                int max = 0;
                // The cast to int? makes Max return null on an empty table, so max becomes 0. Rows
                // get provisional ids counted up from this value.
                max = context.D_DULIEU_BANGGIA_GDDT.Select(x => (int?)x.DULIEU_BANGGIA_ID).Max() ?? 0;
                var workSheet = excel.Workbook.Worksheets[1];

                bool checktemplate = false;
                // A null or different Q50 marker means the workbook did not come from this
                // template, so parsing is skipped.
                if (workSheet.Cells["Q50"].Value == null)
                {
                    checktemplate = true;
                }
                else
                {
                    if (workSheet.Cells["Q50"].Value.ToString() != "GDDT")
                    {
                        checktemplate = true;
                    }
                }
                if (!checktemplate)
                {
                    try
                    {
                        int i = 4;
                        // Reads from row 4 until the first row whose column B is empty; filled
                        // rows after such a gap are not read.
                        while (workSheet.Cells[i, 2].Value != null)
                        {
                            var data = new DichVuDaoTaoDTO();
                            try
                            {
                                if (workSheet.Cells[i, 2].Value != null)
                                {
                                    if (workSheet.Cells[i, 2].Value.ToString().Trim() != "")
                                    {
                                        // A cell such as "3-Tiểu học" gives CAP_HOC_ID 3. Text
                                        // without '-' is flagged as an error. If the part before
                                        // '-' is not numeric, Convert.ToInt32 throws, and the
                                        // row-level catch handles it.
                                        if (workSheet.Cells[i, 2].Value.ToString().Trim().Contains("-"))
                                        {
                                            var vtk = workSheet.Cells[i, 2].Value.ToString().Trim().Split('-');
                                            data.CAP_HOC_ID = Convert.ToInt32(vtk[0]);
                                        }
                                        else
                                        {
                                            data.isError = true;
                                        }
                                    }
                                }
                                if (workSheet.Cells[i, 3].Value != null)
                                {
                                    if (workSheet.Cells[i, 3].Value.ToString().Trim() != "")
                                    {
                                        // Column C is taken as trimmed text, with no validation.
                                        data.DIA_BAN = workSheet.Cells[i, 3].Value.ToString().Trim();
                                    }
                                }
                                if (workSheet.Cells[i, 4].Value != null)
                                {
                                    if (workSheet.Cells[i, 4].Value.ToString().Trim() != "")
                                    {
                                        // The fee is parsed with decimal.TryParse; on failure the
                                        // row is flagged as an error and the remaining fields are
                                        // still filled.
                                        var isnumber = decimal.TryParse(workSheet.Cells[i, 4].Value.ToString().Trim(), out decimal num);
                                        if (isnumber == true)
                                        {
                                            data.HOC_PHI = num;
                                        }
                                        else
                                        {
                                            data.isError = true;
                                        }
                                    }
                                }

                                data.MA_DIA_BAN = CurrentUser.MaDiaBan;
                                // Provisional id: row 4 gets max+1 and row 5 gets max+2, so with
                                // max 120 these are 121 and 122.
                                data.DULIEU_BANGGIA_ID = max + i - 3;
                                if (data.isError == false)
                                {
                                    // soBanGhi counts only valid rows, while every row, valid or
                                    // not, is added to the list.
                                    result.soBanGhi = result.soBanGhi + 1;
                                }
                                result.ListDataPriceConfiguration.Add(data);
                                i++;
                            }
                            catch
                            {
                                // A row that throws is kept with its error flag, and i still
                                // advances; without the increment the loop would retry the same
                                // row forever.
                                data.isError = true;
                                result.ListDataPriceConfiguration.Add(data);
                                i++;
                            }

                        }
                        // Total rows read: if the loop stops at row 10, rows 4 to 9 make 6.
                        result.tongSoBanGhi = i - 4;
                        // Writes the workbook back to the uploaded file it was opened from.
                        excel.Save();
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }

                }
                else
                {
                    // On a template mismatch, the caller gets the error flag, this message and an
                    // empty list.
                    result.iserror = true;
                    result.errormess = "Mẫu import dữ liệu không đúng. Vui lòng chọn đúng file mẫu.";
                }
            }
            return result;
        }
    }
}
