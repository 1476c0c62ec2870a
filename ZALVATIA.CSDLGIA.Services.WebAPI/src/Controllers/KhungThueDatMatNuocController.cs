/*
 * Serves one kind of price-table decision over Web API: paged lookup, create and update inside
 * transactions, loading a decision with its attached file and rows, importing rows from an
 * uploaded Excel workbook, and downloading a blank template workbook. Paged lookup hides decisions
 * whose TRANG_THAI_QD is not 1 unless they belong to the caller's unit, and records each lookup in
 * the "DMNUOC" access counter. The template download stamps cell Q50 with "KTDMN", and the import
 * refuses any workbook whose Q50 differs, so users must fill the downloaded template. Imported
 * rows start at row 4 and are returned for review rather than saved.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.CSDLGIA.Services.BangGiaQuyetDinh;
using ZALVATIA.CSDLGIA.Services.HeThong;
using ZALVATIA.CSDLGIA.Services.WebAPI.Authorization;
using ZALVATIA.CSDLGIA.Services.WebAPI.Base;
using ZALVATIA.CSDLGIA.Services.WebAPI.Models;
using ZALVATIA.CSDLGIA.Services.GiaHangHoaDichVu;
using ZALVATIA.Utils.Repository;
using OfficeOpenXml;
using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using System.Web;
using System.Web.Http;
using System.Linq;


namespace ZALVATIA.CSDLGIA.Services.WebAPI.Controllers
{
    [CustomAuthorize()]
    public class KhungThueDatMatNuocController : BaseController
    {
        /// <summary>
        /// Row-level service; it also supplies the transactions that wrap create and update.
        /// </summary>
        private readonly Services.KhungThueDatMatNuoc.IServiceKhungThueDatMatNuoc _svcKhungThueDatMatNuoc;
        private readonly IBangGiaQuyetDinhService _bangGiaQuyetDinhService;
        private readonly IThongKeTruyCapService _ThongKeTruyCapService;
        private readonly IRepository _repository;

        /// <summary>
        /// Supplies the SO_DONG_EXCEL_MAU setting that limits how many template rows get data
        /// validation.
        /// </summary>
        private ISystemParameterService _systemParamterService;


        public KhungThueDatMatNuocController(Services.KhungThueDatMatNuoc.IServiceKhungThueDatMatNuoc svcKhungThueDatMatNuoc, IBangGiaQuyetDinhService BangGiaQuyetDinhService,
            IRepository<int> repository, IThongKeTruyCapService thongKeTruyCapService, ISystemParameterService systemParamterService)
        {
            _ThongKeTruyCapService = thongKeTruyCapService;
            _svcKhungThueDatMatNuoc = svcKhungThueDatMatNuoc;
            _bangGiaQuyetDinhService = BangGiaQuyetDinhService;
            _repository = repository;
            _systemParamterService = systemParamterService;
        }

        /// <summary>
        /// Anonymous callers arrive with UserId 0 and take the first branch. A signed-in caller
        /// also sees decisions in any other status whose DON_VI_ID matches their own unit.
        /// </summary>
        [HttpPost, AllowAnonymous]
        public async Task<PagingResult<KhungThueDatMatNuocDTO>> GetPageTraCuuBangGia(PagingParams<KhungThueDatMatNuocAdvanceSearch, D_DULIEU_BANGGIA_KGTDMN, KhungThueDatMatNuocDTO> pagingParams)
        {
            PagingResult<KhungThueDatMatNuocDTO> result = new PagingResult<KhungThueDatMatNuocDTO>();
            if (CurrentUser.UserId == 0)
            {
                result = await _svcKhungThueDatMatNuoc.GetPagedAsync(pagingParams.ToDtoPagingParams(n => n.TRANG_THAI_QD == 1));
            }
            else
            {
                var donViId = CurrentUser.DonViId;
                result = await _svcKhungThueDatMatNuoc.GetPagedAsync(pagingParams.ToDtoPagingParams(n => n.TRANG_THAI_QD == 1 || (n.TRANG_THAI_QD != 1 && n.DON_VI_ID == donViId)));
            }
            // Each call bumps the single counter stored under LOAI_DICH_VU "DMNUOC". The first
            // call creates it and later calls update the existing record.
            var thongKeTruyCap = _ThongKeTruyCapService.Find<TK_LUOT_TRUY_CAP, ThongKeTruyCapDTO>(n => n.LOAI_DICH_VU == "DMNUOC");
            if (thongKeTruyCap == null)
            {
                _ThongKeTruyCapService.CreateThongKeTruyCap("DMNUOC", thongKeTruyCap);
            }
            else
            {
                _ThongKeTruyCapService.UpdateThongKeTruyCap(thongKeTruyCap.ID, thongKeTruyCap);
            }

            return result;
        }

        /// <summary>
        /// The row is written and committed inside one transaction. If the service throws, the
        /// exception is rethrown and the transaction is disposed without Commit.
        /// </summary>
        [HttpPost]
        public void CreateKhungThueDatMatNuoc(BangGiaQuyetDinhFormDTO<KhungThueDatMatNuocDTO> model)
        {
            using (var trans = _svcKhungThueDatMatNuoc.BeginTransaction())
            {
                int userId = CurrentUser.UserId;
                try
                {
                    _svcKhungThueDatMatNuoc.CreateKhungThueDatMatNuoc(model, userId);
                    trans.Commit();
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
        }
        /// <summary>
        /// Same transaction pattern as create, without a catch. An exception skips Commit, and the
        /// using block still disposes the transaction.
        /// </summary>
        [HttpPut]
        public void UpdateKhungThueDatMatNuoc(int id, BangGiaQuyetDinhFormDTO<KhungThueDatMatNuocDTO> model)
        {
            using (var trans = _svcKhungThueDatMatNuoc.BeginTransaction())
            {
                int userId = CurrentUser.UserId;
                _svcKhungThueDatMatNuoc.UpdateKhungThueDatMatNuoc(id, model, userId);
                trans.Commit();
            }
        }

        /// <summary>
        /// Assembles the edit form in three steps: the decision found by id, the optional attached
        /// file copied onto it, then its rows. The empty object made on the first line is replaced
        /// by the Find result.
        /// </summary>
        [HttpGet]
        public BangGiaQuyetDinhFormDTO<KhungThueDatMatNuocDTO> GetKhungThueDatMatNuocById(int id)
        {
            var result = new BangGiaQuyetDinhFormDTO<KhungThueDatMatNuocDTO>();
            result = _bangGiaQuyetDinhService.Find<BangGiaQuyetDinhFormDTO<KhungThueDatMatNuocDTO>>(x => x.BANGGIA_QUYETDINH_ID == id);
            var fileDTO = _bangGiaQuyetDinhService.Find<D_BANGGIA_FILE, FileDTO>(x => x.BANGGIA_QUYETDINH_ID == id);
            if (fileDTO != null)
            {
                result.DATA_FILE = fileDTO.DATA_FILE;
                result.TEN_FILE = fileDTO.TEN_FILE;
            }
            result.ListBangGia = _svcKhungThueDatMatNuoc.Filter<KhungThueDatMatNuocDTO>(x => x.BANGGIA_QUYETDINH_ID == result.BANGGIA_QUYETDINH_ID).ToList();
            foreach (var item in result.ListBangGia)
            {
                // Rows loaded from the database get fresh random IdU4 values. Import rows instead
                // get values derived from their sheet row number.
                item.IdU4 = Guid.NewGuid();
            }
            return result;
        }

        /// <summary>
        /// Saves the uploaded bytes, then parses the saved copy. Only the file-name part of
        /// TEN_FILE_IMPORT is kept, so any directory segments in the client-supplied name are
        /// dropped. A null or empty name is passed on unchanged.
        /// </summary>
        [HttpPost]
        public async Task<DataPriceConfigurationDTO<KhungThueDatMatNuocDTO>> GetDataFromFileImport(BangGiaQuyetDinhFormDTO<KhungThueDatMatNuocDTO> model)
        {
            var result = new DataPriceConfigurationDTO<KhungThueDatMatNuocDTO>();
            var filePath = string.Empty;

            var tenFileImport = string.IsNullOrEmpty(model.TEN_FILE_IMPORT) ? model.TEN_FILE_IMPORT : Path.GetFileName(model.TEN_FILE_IMPORT);
            var folderFileTemp = Services.Helper.FileHelper.SaveFile(model.DATA_FILE_IMPORT, tenFileImport);
            var folderPath = System.Configuration.ConfigurationManager.AppSettings["FileUploadPath"];
            // FileUploadPath may be absolute or application-relative. A relative value is mapped
            // onto the site's physical folder before SaveFile's returned path is appended to it.
            if (!Path.IsPathRooted(folderPath))

            {
                folderPath = HttpContext.Current.Server.MapPath(folderPath);
            }

            filePath = Path.Combine(folderPath, folderFileTemp);

            return await GetData(filePath);
        }

        /// <summary>
        /// Excluded from routing. It builds the review list: column B is the content text, C is
        /// DON_GIA_TU and D is DON_GIA_DEN.
        /// </summary>
        [NonAction]
        public async Task<DataPriceConfigurationDTO<KhungThueDatMatNuocDTO>> GetData(string filePath)
        {
            DataPriceConfigurationDTO<KhungThueDatMatNuocDTO> model = new DataPriceConfigurationDTO<KhungThueDatMatNuocDTO>();
            model.ListDataPriceConfiguration = new System.Collections.Generic.List<KhungThueDatMatNuocDTO>();

            using (var p = new ExcelPackage(new FileInfo(filePath)))
            {
                var ws = p.Workbook.Worksheets[1];
                var objDbContext = _repository.GetDbContext<CSDLGIA2Entities>();
                int maxBangGiaID = 0;
                // Taking Max over int? lets an empty table yield null, which becomes 0.
                // Provisional row ids therefore continue after the largest existing id.
                maxBangGiaID = objDbContext.D_DULIEU_BANGGIA_KGTDMN.Select(x => (int?)x.DULIEU_BANGGIA_ID).Max() ?? 0;
                bool AsError = false;
                // Q50 is the marker GetFileTemplate writes. A missing or different value sets
                // iserror and errormess on the result and reads no rows.
                if (ws.Cells["Q50"].Value == null)
                {
                    AsError = true;
                }
                else
                {
                    if (ws.Cells["Q50"].Value.ToString() != "KTDMN")
                    {
                        AsError = true;
                    }
                }
                if (!AsError)
                {
                    try
                    {

                        int iRow = 4;
                        // Reading stops at the first row where both B and C are empty, so a row
                        // holding only a value in D ends the import.
                        while (ws.Cells[iRow, 2].Value != null || ws.Cells[iRow, 3].Value != null)
                        {
                            var record = new KhungThueDatMatNuocDTO();
                            // Each cell has its own try, so an unconvertible value only flags the
                            // record and the remaining cells are still read. A row with errors is
                            // still added to the list.
                            try
                            {
                                if (ws.Cells[iRow, 2].Value != null && ws.Cells[iRow, 2].Value.ToString().Trim() != "")
                                {
                                    try
                                    {
                                        record.NOI_DUNG = ws.Cells[iRow, 2].Value.ToString().Trim();
                                    }
                                    catch
                                    {
                                        record.isError = true;
                                    }

                                }


                                if (ws.Cells[iRow, 3].Value != null && ws.Cells[iRow, 3].Value.ToString().Trim() != "")
                                {
                                    try
                                    {
                                        record.DON_GIA_TU = Convert.ToDecimal(ws.Cells[iRow, 3].Value.ToString().Trim());
                                    }
                                    catch
                                    {
                                        record.isError = true;
                                    }

                                }
                                if (ws.Cells[iRow, 4].Value != null && ws.Cells[iRow, 4].Value.ToString().Trim() != "")
                                {
                                    try
                                    {
                                        record.DON_GIA_DEN = Convert.ToDecimal(ws.Cells[iRow, 4].Value.ToString().Trim());
                                    }
                                    catch
                                    {
                                        record.isError = true;
                                    }

                                }
                                // A stable key from the sheet row. For row 4 on a little-endian
                                // machine, ToGuid gives 00000004-0000-0000-0000-000000000000.
                                record.IdU4 = ToGuid(iRow);
                                // Provisional id derived from the row. If the current maximum is
                                // 120, row 4 gets 121 and row 5 gets 122.
                                record.DULIEU_BANGGIA_ID = maxBangGiaID + iRow - 3;
                                if (!record.isError)
                                {
                                    // soBanGhi counts only rows without errors, while tongSoBanGhi
                                    // counts every row read.
                                    model.soBanGhi++;
                                }
                                model.ListDataPriceConfiguration.Add(record);
                                iRow++;
                            }
                            catch (Exception)
                            {
                                record.isError = true;
                                model.ListDataPriceConfiguration.Add(record);
                                iRow++;
                            }
                        }
                        // Writes the workbook back to the uploaded file.
                        p.Save();
                        // The loop leaves iRow one past the last data row. If rows 4 to 8 were
                        // read, iRow is 9 and the total is 5.
                        model.tongSoBanGhi = iRow - 4;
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


        /// <summary>
        /// Copies the int's four bytes, in machine byte order, into the first four bytes of an
        /// otherwise zero 16-byte array. Distinct row numbers therefore give distinct GUIDs.
        /// </summary>
        public static Guid ToGuid(int value)
        {
            byte[] bytes = new byte[16];
            BitConverter.GetBytes(value).CopyTo(bytes, 0);
            return new Guid(bytes);
        }

        /// <summary>
        /// Builds the template in memory from khungthuedatmatnuoc.xlsx under FileTemplatePath. The
        /// file on disk is never saved, so every download starts from the same base.
        /// </summary>
        [HttpGet, AllowAnonymous]
        public async Task<HttpResponseMessage> GetFileTemplate()
        {
            var filePath = System.Configuration.ConfigurationManager.AppSettings["FileTemplatePath"];
            if (!Path.IsPathRooted(filePath))

            {
                filePath = HttpContext.Current.Server.MapPath(filePath);
            }
            var fileInfo = new FileInfo(Path.Combine(filePath, "khungthuedatmatnuoc.xlsx"));

            string strTextTemplate = "Chỉ được nhập text";
            string strNumberTemplate = "Chỉ được nhập số";
            string strColorTemplate = "TH";
            using (var package = new ExcelPackage(fileInfo))
            {
                var workSheet = package.Workbook.Worksheets[1];
                // A missing setting falls back to "0", which skips the validation loop entirely. A
                // non-numeric value makes int.Parse throw.
                int maxrow = int.Parse(_systemParamterService.GetValue("SO_DONG_EXCEL_MAU") ?? "0");
                // This stamp is what GetData checks before reading rows.
                workSheet.Cells["Q50"].Value = "KTDMN";

                var cell = workSheet.Cells["B3"];
                var cell1 = workSheet.Cells["C3"];
                var cell2 = workSheet.Cells["D3"];

                // B3 gets a text-only warning, and C3 and D3 get number-only warnings, each with
                // the "TH" value passed as the color argument.
                ValidateExcel.GetWarning(workSheet, cell, strTextTemplate, strColorTemplate);
                ValidateExcel.GetWarning(workSheet, cell1, strNumberTemplate, strColorTemplate);
                ValidateExcel.GetWarning(workSheet, cell2, strNumberTemplate, strColorTemplate);

                // The validation loop runs from row 4, the first row the import reads, up to but
                // not including maxrow. Columns A and B are typed as text, and C and D as number.
                for (int i = 4; i < maxrow; i++)
                {
                    using (var cellNoiDung = workSheet.Cells["A" + i.ToString()])
                    {
                        ValidateExcel.GetDataValidation(workSheet, cellNoiDung.Address, "text");
                    }
                    using (var cellTu = workSheet.Cells["B" + i.ToString()])
                    {
                        ValidateExcel.GetDataValidation(workSheet, cellTu.Address, "text");
                    }
                    using (var cellDen = workSheet.Cells["C" + i.ToString()])
                    {
                        ValidateExcel.GetDataValidation(workSheet, cellDen.Address, "number");
                    }
                    using (var cellGia = workSheet.Cells["D" + i.ToString()])
                    {
                        ValidateExcel.GetDataValidation(workSheet, cellGia.Address, "number");
                    }
                }
                // A random GUID in the download name keeps repeated downloads from clashing.
                var fileName = "KhungThueDatMatNuoc_Template_" + Guid.NewGuid().ToString() + ".xlsx";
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
    }
}
