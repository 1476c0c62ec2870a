/*
 * Serves one kind of price-table record (DauGiaQSDDatDTO) over Web API, covering paged lookup,
 * create and update, loading one price decision with its rows, and a round trip through an Excel
 * template. The paged lookup picks its filter from the caller's unit and then bumps an access
 * counter keyed "DGSDD". Create and update each run the service call inside a transaction that
 * commits only after the call returns. GetFileTemplate writes the marker "DGSDD" into cell Q50 and
 * adds validation from row 4 on. GetData refuses any workbook whose Q50 lacks that marker and
 * reads rows from row 4, in the same column layout the template validates.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.CSDLGIA.Services.GiaHangHoaDichVu.DichVuDaoTao;
using System.Threading.Tasks;
using System.Web.Http;
using ZALVATIA.CSDLGIA.Services.WebAPI.Authorization;
using ZALVATIA.CSDLGIA.Services.WebAPI.Base;
using ZALVATIA.CSDLGIA.Services.WebAPI.Models;
using ZALVATIA.CSDLGIA.Services.GiaHangHoaDichVu;
using ZALVATIA.CSDLGIA.Services.BangGiaQuyetDinh;
using ZALVATIA.Utils.Repository;
using ZALVATIA.CSDLGIA.Services.Helper;
using OfficeOpenXml;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http.Headers;
using System.Web;
using System;
using System.Collections.Generic;
using System.Net.Http;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Controllers
{
    /// <summary>
    /// CustomAuthorize guards the controller, and two actions, GetPageTraCuuBangGia and
    /// GetFileTemplate, also carry AllowAnonymous.
    /// </summary>
    [CustomAuthorize]
    public class DauGiaQSDDatController : BaseController
    {
        private readonly IDauGiaQSDDatService _svcDauGiaQSDDat;
        private readonly IBangGiaQuyetDinhService _bangGiaQuyetDinhService;
        /// <summary>
        /// Only GetData uses this repository, and only to reach the DbContext for the highest
        /// existing row id.
        /// </summary>
        private readonly IRepository _repository;
        private readonly IThongKeTruyCapService _ThongKeTruyCapService;
        private readonly IServiceDichVuDaoTao _DichVuDaoTaoService;
        /// <summary>
        /// Dependencies are injected; the repository arrives as IRepository&lt;int&gt; and is
        /// stored through the non-generic interface.
        /// </summary>
        public DauGiaQSDDatController(IDauGiaQSDDatService svcDauGiaQSDDat, IBangGiaQuyetDinhService BangGiaQuyetDinhService, IRepository<int> repository, IThongKeTruyCapService thongKeTruyCapService, IServiceDichVuDaoTao DichVuDaoTaoService)
        {
            _DichVuDaoTaoService = DichVuDaoTaoService;
            _ThongKeTruyCapService = thongKeTruyCapService;
            _svcDauGiaQSDDat = svcDauGiaQSDDat;
            _bangGiaQuyetDinhService = BangGiaQuyetDinhService;
            _repository = repository;
        }

        [HttpPost]
        [AllowAnonymous]
        public async Task<PagingResult<DauGiaQSDDatDTO>> GetPageTraCuuBangGia(PagingParams<DauGiaQSDDatAdvanceSearch, D_DULIEU_BANGGIA_DGQSDD, DauGiaQSDDatDTO> pagingParams)
        {
            PagingResult<DauGiaQSDDatDTO> ketQua = new PagingResult<DauGiaQSDDatDTO>();

            // A UserId of 0 takes the public-only branch, so such callers see only records with
            // TrangThaiCongKhai set to true.
            if (this.CurrentUser.UserId == 0)
            {
                ketQua = await _svcDauGiaQSDDat.GetPagedAsync(pagingParams.ToDtoPagingParams<DauGiaQSDDatDTO>(x => x.TrangThaiCongKhai == true));
            }
            else
            {
                int donviId = this.CurrentUser.DonViId;
                // Signed-in callers see every public record plus the non-public ones of their own
                // unit; a null TrangThaiCongKhai counts as non-public because the test is "!=
                // true".
                ketQua = await _svcDauGiaQSDDat.GetPagedAsync(pagingParams.ToDtoPagingParams<DauGiaQSDDatDTO>(x => x.TrangThaiCongKhai == true || (x.DON_VI_ID == donviId && x.TrangThaiCongKhai != true)));
            }
            // The counter row is found by its service code; when it is missing it is created,
            // otherwise it is updated through its ID, which is cast from a nullable or wider type.
            ThongKeTruyCapDTO ThongKeTruyCap = this._ThongKeTruyCapService.Find<TK_LUOT_TRUY_CAP, ThongKeTruyCapDTO>(x => x.LOAI_DICH_VU == "DGSDD");
            if (ThongKeTruyCap == null)
            {
                this._ThongKeTruyCapService.CreateThongKeTruyCap("DGSDD", ThongKeTruyCap);
            }
            else
            {
                this._ThongKeTruyCapService.UpdateThongKeTruyCap((int)ThongKeTruyCap.ID, ThongKeTruyCap);
            }
            return ketQua;
        }

        /// <summary>
        /// API cho chức năng bổ sung thông tin bảng giá quyết định
        /// </summary>
        [HttpPost]
        public void CreateDauGiaQSDDat(BangGiaQuyetDinhFormDTO<DauGiaQSDDatDTO> model)
        {
            // If CreateDauGiaQSDDat throws, the using block disposes the transaction without
            // reaching Commit.
            using (var transaction = _svcDauGiaQSDDat.BeginTransaction())
            {
                int userId = this.CurrentUser.UserId;
                // The current user's id goes to the service, which writes the header and rows from
                // the posted model.
                _svcDauGiaQSDDat.CreateDauGiaQSDDat(model, userId);
                transaction.Commit();
            }
        }

        /// <summary>
        /// API cho chức năng chỉnh sửa thông tin bảng giá quyết định
        /// </summary>
        [HttpPut]
        public void UpdateDauGiaQSDDat(int id, BangGiaQuyetDinhFormDTO<DauGiaQSDDatDTO> model)
        {
            using (var transaction = _svcDauGiaQSDDat.BeginTransaction())
            {
                int userId = this.CurrentUser.UserId;
                _svcDauGiaQSDDat.UpdateDauGiaQSDDat(id, model, userId);
                transaction.Commit();
            }
        }

        [HttpGet]
        public BangGiaQuyetDinhFormDTO<DauGiaQSDDatDTO> GetDauGiaQSDDatById(int id)
        {
            var result = new BangGiaQuyetDinhFormDTO<DauGiaQSDDatDTO>();

            result = _bangGiaQuyetDinhService.Find<BangGiaQuyetDinhFormDTO<DauGiaQSDDatDTO>>(x => x.BANGGIA_QUYETDINH_ID == id);

            // The file record is looked up by the same decision id, and only its content and name
            // are copied onto the form.
            var data = _bangGiaQuyetDinhService.Find<D_BANGGIA_FILE, FileDTO>(x => x.BANGGIA_QUYETDINH_ID == id);

            if (data != null)
            {
                result.DATA_FILE = data.DATA_FILE;
                result.TEN_FILE = data.TEN_FILE;
            }

            // The header was found with BANGGIA_QUYETDINH_ID == id, so this filter uses the same
            // id.
            result.ListBangGia = _svcDauGiaQSDDat.Filter<DauGiaQSDDatDTO>(x => x.BANGGIA_QUYETDINH_ID == result.BANGGIA_QUYETDINH_ID).ToList();
            foreach (var add in result.ListBangGia)
            {
                // Each row gets a fresh random Guid in IdU4 on every call, so these values differ
                // between two loads of the same decision.
                add.IdU4 = Guid.NewGuid();
            }
            return result;
        }

        [HttpGet]
        public bool CheckDublicate(string ma)
        {
            var MaNhom = "DGSDD";
            return this._DichVuDaoTaoService.CheckDublicate(ma, MaNhom);
        }

        #region import
        [HttpPost]
        public async Task<DataPriceConfigurationDTO<DauGiaQSDDatDTO>> GetDataFromFileImport(BangGiaQuyetDinhFormDTO<DauGiaQSDDatDTO> model)
        {
            //// Save File
            var fileName = FileHelper.SaveFile(model.DATA_FILE_IMPORT, model.TEN_FILE_IMPORT);
            string path = ConfigurationManager.AppSettings["FileUploadPath"];
            // A relative FileUploadPath is mapped under the web application root, and a rooted one
            // is used as it stands.
            if (!Path.IsPathRooted(path))
            {
                path = HttpContext.Current.Server.MapPath(path);
            }
            // The path is joined with the file name that SaveFile returned, so GetData opens the
            // name SaveFile reports.
            string filePath = Path.Combine(path, fileName);
            return await GetData(filePath);
        }
        [NonAction]
        public async Task<DataPriceConfigurationDTO<DauGiaQSDDatDTO>> GetData(string filePath)
        {
            DataPriceConfigurationDTO<DauGiaQSDDatDTO> data = new DataPriceConfigurationDTO<DauGiaQSDDatDTO>();
            data.ListDataPriceConfiguration = new List<DauGiaQSDDatDTO>();
            using (ExcelPackage excel = new ExcelPackage(new FileInfo(filePath)))
            {
                ExcelWorksheet worksheet = excel.Workbook.Worksheets[1];
                CSDLGIA2Entities dbContext = _repository.GetDbContext<CSDLGIA2Entities>();
                int MaxIdDB = 0;
                // Casting to int? makes Max return null on an empty table, so MaxIdDB becomes 0
                // instead of throwing.
                MaxIdDB = dbContext.D_DULIEU_BANGGIA_DGQSDD.Select(x => (int?)x.DULIEU_BANGGIA_ID).Max() ?? 0;
                bool isCheckType = false;
                // The workbook is accepted only when Q50 holds exactly "DGSDD", the marker
                // GetFileTemplate writes; a missing or different value sets the template error
                // message below.
                if (worksheet.Cells["Q50"].Value == null)
                {
                    isCheckType = true;
                }
                else
                {
                    if (worksheet.Cells["Q50"].Value.ToString() != "DGSDD")
                        isCheckType = true;
                }

                if (!isCheckType)
                {
                    try
                    {
                        // Data starts at row 4, the first row GetFileTemplate validates. Reading
                        // stops at the first row where both column 2 and column 3 are empty, so a
                        // blank row ends the import even if rows follow it.
                        int row = 4;
                        while (worksheet.Cells[row, 2].Value != null || worksheet.Cells[row, 3].Value != null)
                        {
                            DauGiaQSDDatDTO temp = new DauGiaQSDDatDTO();
                            try
                            {
                                #region BIND
                                //Số văn bản
                                if (worksheet.Cells[row, 2].Value != null && worksheet.Cells[row, 2].Value.ToString().Trim() != "")
                                {
                                    try
                                    {
                                        temp.SO_VAN_BAN = worksheet.Cells[row, 2].Value.ToString().Trim();
                                    }
                                    catch
                                    {
                                        temp.isError = true;
                                    }
                                }
                                //Tên tài sản
                                if (worksheet.Cells[row, 3].Value != null && worksheet.Cells[row, 3].Value.ToString().Trim() != "")
                                {
                                    try
                                    {
                                        temp.TEN_TAI_SAN = worksheet.Cells[row, 3].Value.ToString().Trim();
                                    }
                                    catch
                                    {
                                        temp.isError = true;

                                    }
                                }
                                //Địa chỉ
                                if (worksheet.Cells[row, 4].Value != null && worksheet.Cells[row, 4].Value.ToString().Trim() != "")
                                {
                                    try
                                    {
                                        temp.DIA_CHI = worksheet.Cells[row, 4].Value.ToString().Trim();
                                    }
                                    catch
                                    {
                                        temp.isError = true;
                                    }
                                }
                                //Số tờ
                                if (worksheet.Cells[row, 5].Value != null && worksheet.Cells[row, 5].Value.ToString().Trim() != "")
                                {
                                    try
                                    {
                                        temp.SO_TO = worksheet.Cells[row, 5].Value.ToString().Trim();
                                    }
                                    catch
                                    {
                                        temp.isError = true;
                                    }
                                }
                                // Column 6 (F) is parsed as a decimal, matching the "number"
                                // validation the template puts on column F.
                                if (worksheet.Cells[row, 6].Value != null && worksheet.Cells[row, 6].Value.ToString().Trim() != "")
                                {
                                    try
                                    {
                                        temp.GIA_TRUNG_GIA = Convert.ToDecimal(worksheet.Cells[row, 6].Value.ToString().Trim());
                                    }
                                    catch
                                    {
                                        temp.isError = true;
                                    }
                                }
                                // Columns are read out of order here. Column 9 (I) holds
                                // SO_THUA_DAT and columns 7 and 8 follow.
                                if (worksheet.Cells[row, 9].Value != null && worksheet.Cells[row, 9].Value.ToString().Trim() != "")
                                {
                                    try
                                    {
                                        temp.SO_THUA_DAT = worksheet.Cells[row, 9].Value.ToString().Trim();
                                    }
                                    catch
                                    {
                                        temp.isError = true;
                                    }
                                }
                                if (worksheet.Cells[row, 7].Value != null && worksheet.Cells[row, 7].Value.ToString().Trim() != "")
                                {
                                    try
                                    {
                                        temp.QD_KE_HOACH = worksheet.Cells[row, 7].Value.ToString().Trim();
                                    }
                                    catch
                                    {
                                        temp.isError = true;
                                    }
                                }
                                // Column 8 (H) is parsed as a decimal, matching the template's
                                // "numberfloat" validation on column H.
                                if (worksheet.Cells[row, 8].Value != null && worksheet.Cells[row, 8].Value.ToString().Trim() != "")
                                {
                                    try
                                    {
                                        temp.THOI_HAN_SU_DUNG = Convert.ToDecimal(worksheet.Cells[row, 8].Value.ToString().Trim());
                                    }
                                    catch
                                    {
                                        temp.isError = true;
                                    }
                                }
                                //Ngày đấu giá
                                if (worksheet.Cells[row, 10].Value != null && worksheet.Cells[row, 10].Value.ToString().Trim() != "")
                                {
                                    try
                                    {
                                        temp.NGAY_DAU_GIA = Convert.ToDateTime(worksheet.Cells[row, 10].Value.ToString().Trim());
                                    }
                                    catch
                                    {
                                        try
                                        {
                                            long date = long.Parse(worksheet.Cells[row, 10].Value.ToString().Trim());
                                            temp.NGAY_DAU_GIA = DateTime.FromOADate(date);
                                        }
                                        catch
                                        {
                                            temp.isError = true;
                                        }

                                    }
                                }
                                if (worksheet.Cells[row, 11].Value != null && worksheet.Cells[row, 11].Value.ToString().Trim() != "")
                                {
                                    try
                                    {
                                        temp.CANHAN_TOCHUC = worksheet.Cells[row, 11].Value.ToString().Trim();
                                    }
                                    catch
                                    {
                                        temp.isError = true;
                                    }
                                }
                                // IdU4 comes from the row number, so within one import each row
                                // has a distinct, repeatable Guid.
                                temp.IdU4 = ToGuid(row);
                                // The id is numbered on from the current table maximum. Example:
                                // MaxIdDB 120 gives row 4 the id 121 and row 5 the id 122.
                                temp.DULIEU_BANGGIA_ID = MaxIdDB + row - 3;
                                #endregion

                                // soBanGhi counts only rows without errors, while every row read,
                                // good or bad, is added to the list.
                                if (temp.isError == false)
                                {
                                    data.soBanGhi++;
                                }
                                data.ListDataPriceConfiguration.Add(temp);
                                row++;
                            }
                            catch (Exception)
                            {
                                temp.isError = true;
                                data.ListDataPriceConfiguration.Add(temp);
                                row++;
                            }
                        }
                        excel.Save();
                        // tongSoBanGhi is the number of rows read. Example: stopping at row 10
                        // means rows 4 to 9 were read, so the total is 6.
                        data.tongSoBanGhi = row - 4;
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }
                }
                else
                {
                    data.iserror = true;
                    data.errormess = "Mẫu import dữ liệu không đúng. Vui lòng chọn đúng file mẫu.";
                }
                return data;
            }

        }
        /// <summary>
        /// Copies the four bytes of value, in BitConverter's platform byte order, into the start of
        /// a 16-byte array with the rest left zero. On a little-endian machine, 4 becomes
        /// 00000004-0000-0000-0000-000000000000.
        /// </summary>
        public static Guid ToGuid(int value)
        {
            byte[] bytes = new byte[16];
            BitConverter.GetBytes(value).CopyTo(bytes, 0);
            return new Guid(bytes);
        }
        #endregion

        #region File mau excel
        [HttpGet]
        [AllowAnonymous]
        public async Task<HttpResponseMessage> GetFileTemplate()
        {
            string path = ConfigurationManager.AppSettings["FileTemplatePath"];
            if (!Path.IsPathRooted(path))
            {
                path = HttpContext.Current.Server.MapPath(path);
            }
            string filePath = Path.Combine(path, "daugiaqsdd.xlsx");
            string warning = "Chỉ được phép nhập số";
            string warningDate = "Nhập thông tin ngày tháng đúng định dạng dd/MM/yyyy";
            string sheetName = "TH";
            using (var excel = new ExcelPackage(new FileInfo(filePath)))
            {
                ExcelWorksheet worksheet = excel.Workbook.Worksheets[1];
                // Stamps the marker that GetData checks in Q50; a workbook without it is rejected
                // on import.
                worksheet.Cells["Q50"].Value = "DGSDD";
                // The warnings go on the header cells of row 3: F and H get the number message and
                // J gets the date message, matching the number and date columns below.
                var cell4 = worksheet.Cells["F3"];
                var cell5 = worksheet.Cells["J3"];
                var cell6 = worksheet.Cells["H3"];
                ValidateExcel.GetWarning(worksheet, cell4, warning, sheetName);
                ValidateExcel.GetWarning(worksheet, cell6, warning, sheetName);
                ValidateExcel.GetWarning(worksheet, cell5, warningDate, sheetName);
                // The row limit comes from the system parameter SO_DONG_EXCEL_MAU, and a null
                // value falls back to "0". Validation covers rows 4 to maxRow - 1, so 504 gives
                // rows 4 to 503 (500 rows), and a value of 4 or less adds none.
                int maxRow = int.Parse(SystemParamterService.GetValue("SO_DONG_EXCEL_MAU") ?? "0");
                for (var rowIndex = 4; rowIndex < maxRow; rowIndex++)
                {
                    using (var cell8 = worksheet.Cells["A" + rowIndex.ToString()])
                    {
                        ValidateExcel.GetDataValidation(worksheet, cell8.Address, "text");
                    }

                    using (var cell9 = worksheet.Cells["B" + rowIndex.ToString()])
                    {
                        ValidateExcel.GetDataValidation(worksheet, cell9.Address, "text");
                    }
                    using (var cell10 = worksheet.Cells["C" + rowIndex.ToString()])
                    {
                        ValidateExcel.GetDataValidation(worksheet, cell10.Address, "text");
                    }
                    using (var cell11 = worksheet.Cells["D" + rowIndex.ToString()])
                    {
                        ValidateExcel.GetDataValidation(worksheet, cell11.Address, "text");
                    }
                    using (var cell12 = worksheet.Cells["E" + rowIndex.ToString()])
                    {
                        ValidateExcel.GetDataValidation(worksheet, cell12.Address, "text");
                    }
                    using (var cell13 = worksheet.Cells["F" + rowIndex.ToString()])
                    {
                        ValidateExcel.GetDataValidation(worksheet, cell13.Address, "number");
                    }
                    using (var cell19 = worksheet.Cells["G" + rowIndex.ToString()])
                    {
                        ValidateExcel.GetDataValidation(worksheet, cell19.Address, "text");
                    }
                    using (var cell20 = worksheet.Cells["H" + rowIndex.ToString()])
                    {
                        ValidateExcel.GetDataValidation(worksheet, cell20.Address, "numberfloat");
                    }
                    using (var cell21 = worksheet.Cells["I" + rowIndex.ToString()])
                    {
                        ValidateExcel.GetDataValidation(worksheet, cell21.Address, "text");
                    }
                    using (var cell14 = worksheet.Cells["J" + rowIndex.ToString()])
                    {
                        ValidateExcel.GetDataValidation(worksheet, cell14.Address, "date");
                    }
                    using (var cell15 = worksheet.Cells["K" + rowIndex.ToString()])
                    {
                        ValidateExcel.GetDataValidation(worksheet, cell15.Address, "text");
                    }

                }

                //Save your file
                String fileName = "DauGiaqsdd_Template_" + Guid.NewGuid().ToString() + ".xlsx";
                // The package is turned into bytes before the response is built, so the response
                // stream holds its own copy of the workbook.
                var stream = new MemoryStream(excel.GetAsByteArray());
                var result = this.Request.CreateResponse(HttpStatusCode.OK);
                result.Content = new StreamContent(stream);
                // Sending it as an attachment with an octet-stream content type makes the client
                // download it under the generated name.
                result.Content.Headers.ContentDisposition = new ContentDispositionHeaderValue("attachment");
                result.Content.Headers.ContentDisposition.FileName = fileName;
                result.Content.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream");
                excel.Dispose();
                return result;
            }
        }
        #endregion
    }
}
