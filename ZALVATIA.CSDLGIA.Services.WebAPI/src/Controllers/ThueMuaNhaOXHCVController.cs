/*
 * Serves the price-table records for ThueMuaNhaOXHCV over Web API: a paged search, create, update
 * and load by id, plus an Excel import preview and a downloadable import template. The search
 * filters rows by publication state and the caller's unit, fills a display price from one of three
 * price fields chosen by LOAI_GIA, then records an access count under the key "NOXH".
 * GetFileTemplate writes the marker "TMNOXH" into cell Q50 and adds list and number validations.
 * GetData refuses any workbook without that marker, then reads rows from row 4 down into DTOs that
 * carry per-row error flags. Create and update run the service call inside a transaction that is
 * committed only after the call returns.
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
using ZALVATIA.TSNNTT.Data.Context;
using ZALVATIA.Utils.Common;
using ZALVATIA.Utils.Repository;
using log4net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using OfficeOpenXml;
using OfficeOpenXml.DataValidation;
using OfficeOpenXml.DataValidation.Contracts;
using OfficeOpenXml.DataValidation.Formulas;
using OfficeOpenXml.DataValidation.Formulas.Contracts;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using System.Web.Http;
using System.Configuration;
using System.Web;
using System.Web.Http.Results;
using System.Linq.Expressions;
using System.Xml.Serialization;
namespace ZALVATIA.CSDLGIA.Services.WebAPI.Controllers

{
    /// <summary>
    /// Every action requires CustomAuthorize except those marked AllowAnonymous, which are the
    /// search and the template download.
    /// </summary>
    [CustomAuthorize]
    public class ThueMuaNhaOXHCVController : BaseController
    {
        /// <summary>
        /// Reads and writes the access counter that the search updates on each call.
        /// </summary>
        private readonly IThongKeTruyCapService _ThongKeTruyCapService;
        /// <summary>
        /// Main service for the record table; it handles paging, filtering, create, update and
        /// transactions.
        /// </summary>
        private readonly IThueMuaNhaOXHCVService _svcThueMuaNhaOXHCV;
        /// <summary>
        /// Loads the parent decision record and its attached file in GetThueMuaNhaOXHCVById.
        /// </summary>
        private readonly IBangGiaQuyetDinhService _bangGiaQuyetDinhService;
        /// <summary>
        /// Used only by GetData, to reach the entity context and read the current highest
        /// DULIEU_BANGGIA_ID.
        /// </summary>
        private readonly IRepository _repository;
        public ThueMuaNhaOXHCVController(IThueMuaNhaOXHCVService svcThueMuaNhaOXHCV, IBangGiaQuyetDinhService BangGiaQuyetDinhService, IRepository<int> repository, IThongKeTruyCapService thongKeTruyCapService)
        {
            _ThongKeTruyCapService = thongKeTruyCapService;
            _svcThueMuaNhaOXHCV = svcThueMuaNhaOXHCV;
            _bangGiaQuyetDinhService = BangGiaQuyetDinhService;
            _repository = repository;
        }

        /// <summary>
        /// A caller with UserId 0 is handled as anonymous and sees only public rows. Any other
        /// caller also sees the non-public rows of their own DonViId. The result is post-processed
        /// in memory before it is returned.
        /// </summary>
        [HttpPost]
        [AllowAnonymous]
        public async Task<PagingResult<ThueMuaNhaOXHCVDTO>> GetPageTraCuuBangGia(PagingParams<ThueMuaNhaOXHCVAdvanceSearch, D_DULIEU_BANGGIA_TNOXH, ThueMuaNhaOXHCVDTO> pagingParams)
        {
            PagingResult<ThueMuaNhaOXHCVDTO> paggingresult = new PagingResult<ThueMuaNhaOXHCVDTO>();
            // A signed-in caller with DonViId 7 gets rows where TrangThaiCongKhai is true, plus
            // rows from unit 7 that are not public.
            if (CurrentUser.UserId != 0)
            {
                var DonViId = CurrentUser.DonViId;
                paggingresult = await _svcThueMuaNhaOXHCV.GetPagedAsync(
                pagingParams.ToDtoPagingParams(x => x.TrangThaiCongKhai == true || (x.TrangThaiCongKhai != true && x.DON_VI_ID == DonViId)));
            }
            else
            {
                paggingresult = await _svcThueMuaNhaOXHCV.GetPagedAsync(
                pagingParams.ToDtoPagingParams(x => x.TrangThaiCongKhai == true));
            }
            // Copies the price that matches LOAI_GIA into GIA for display: 1 takes GIA_BAN, 2
            // takes GIA_THUE and 3 takes GIA_THUEMUA. Any other value leaves both LOAI_GIA_TEXT
            // and GIA as the service returned them.
            foreach(ThueMuaNhaOXHCVDTO item in paggingresult.Items)
            {
                if(item.LOAI_GIA == 1)
                {
                    item.LOAI_GIA_TEXT = "Giá bán";
                    item.GIA = item.GIA_BAN;
                }
                else if(item.LOAI_GIA == 2)
                {
                    item.LOAI_GIA_TEXT = "Giá cho thuê";
                    item.GIA = item.GIA_THUE;
                }
                else if( item.LOAI_GIA == 3)
                {
                    item.LOAI_GIA_TEXT = "Giá cho thuê mua";
                    item.GIA = item.GIA_THUEMUA;
                }
            }
            // There is a single counter row per LOAI_DICH_VU. It is created the first time it is
            // missing and updated on every later search, including anonymous ones.
            var thongketruycap = _ThongKeTruyCapService.Find<TK_LUOT_TRUY_CAP, ThongKeTruyCapDTO>(x => x.LOAI_DICH_VU == "NOXH");
            if (thongketruycap == null)
            {
                _ThongKeTruyCapService.CreateThongKeTruyCap("NOXH", thongketruycap);

            }
            else
            {
                _ThongKeTruyCapService.UpdateThongKeTruyCap(thongketruycap.ID, thongketruycap);
            }


            return paggingresult;
        }

        [HttpPost]
        public void CreateThueMuaNhaOXHCV(BangGiaQuyetDinhFormDTO<ThueMuaNhaOXHCVDTO> model)
        {
            // If the service throws, control leaves the using block before Commit, so the
            // transaction is disposed without being committed.
            using (var transaction = _svcThueMuaNhaOXHCV.BeginTransaction())
            {
                // The current user id is passed to the service, which stores it with the record.
                var idUser = CurrentUser.UserId;
                _svcThueMuaNhaOXHCV.CreateThueMuaNhaOXHCV(model, idUser);
                transaction.Commit();
            }
        }

        [HttpPut]
        public void UpdateThueMuaNhaOXHCV(int id, BangGiaQuyetDinhFormDTO<ThueMuaNhaOXHCVDTO> model)
        {
            // This follows the same pattern as create: the update is committed only if
            // UpdateThueMuaNhaOXHCV returns without throwing.
            using (var transaction = _svcThueMuaNhaOXHCV.BeginTransaction())
            {
                var idUser = CurrentUser.UserId;
                _svcThueMuaNhaOXHCV.UpdateThueMuaNhaOXHCV(id, model, idUser);
                transaction.Commit();
            }
        }
        [HttpGet]
        public BangGiaQuyetDinhFormDTO<ThueMuaNhaOXHCVDTO> GetThueMuaNhaOXHCVById(int id)
        {
            // Loads the parent decision record as the form DTO; the rows and the file are attached
            // to it below.
            var result = _bangGiaQuyetDinhService.Find<BangGiaQuyetDinhFormDTO<ThueMuaNhaOXHCVDTO>>(x => x.BANGGIA_QUYETDINH_ID == id);
            var file = _bangGiaQuyetDinhService.Find<D_BANGGIA_FILE, FileDTO>(x => x.BANGGIA_QUYETDINH_ID == id);
            // The attachment is optional, so the file fields stay unset when no D_BANGGIA_FILE row
            // exists for this id.
            if (file != null)
            {
                result.DATA_FILE = file.DATA_FILE;
                result.TEN_FILE = file.TEN_FILE;
            }
            // Child rows are matched on the id read back from the loaded record rather than on the
            // raw argument.
            result.ListBangGia = _svcThueMuaNhaOXHCV.Filter<ThueMuaNhaOXHCVDTO>(x => x.BANGGIA_QUYETDINH_ID == result.BANGGIA_QUYETDINH_ID).ToList();
            foreach(ThueMuaNhaOXHCVDTO item in result.ListBangGia)
            {
                // Every load gives each row a fresh random IdU4, so these keys are not stable
                // across requests.
                item.IdU4 = System.Guid.NewGuid();
            }
            return result;
        }
        #region upload import
        /// <summary>
        /// Saves the uploaded file, rebuilds its full path from the FileUploadPath setting and
        /// returns a parsed preview. Nothing is written to the database here.
        /// </summary>
        [HttpPost]
        public async Task<DataPriceConfigurationDTO<ThueMuaNhaOXHCVDTO>> GetDataFromFileImport(BangGiaQuyetDinhFormDTO<ThueMuaNhaOXHCVDTO> model)
        {
            string fileName = FileHelper.SaveFile(model.DATA_FILE_IMPORT, model.TEN_FILE_IMPORT, null);

            // A relative setting is resolved against the web application root through
            // Server.MapPath, and a rooted path is used as it is.
            string lot_save_folder = ConfigurationManager.AppSettings["FileUploadPath"];
            if (!Path.IsPathRooted(lot_save_folder))
            {
                lot_save_folder = HttpContext.Current.Server.MapPath(lot_save_folder);
            }
            string exactpath = Path.Combine(lot_save_folder, fileName);

            return await GetData(exactpath);
        }

        /// <summary>
        /// Reads the first data sheet from row 4 down. Each row becomes a DTO whose isError flag
        /// records any cell that failed to parse. soBanGhi counts the rows without errors and
        /// tongSoBanGhi counts every row read. A workbook without the template marker gets iserror
        /// and a message instead of rows.
        /// </summary>
        [NonAction]
        public async Task<DataPriceConfigurationDTO<ThueMuaNhaOXHCVDTO>> GetData(string filePath)
        {
            DataPriceConfigurationDTO<ThueMuaNhaOXHCVDTO> model = new DataPriceConfigurationDTO<ThueMuaNhaOXHCVDTO>();
            model.ListDataPriceConfiguration = new List<ThueMuaNhaOXHCVDTO>();
            using (ExcelPackage package = new ExcelPackage(new FileInfo(filePath)))
            {
                ExcelWorksheet worksheet = package.Workbook.Worksheets[1];
                var _ctx = _repository.GetDbContext<CSDLGIA2Entities>();

                // Casting to int? makes Max return null on an empty table, and the ?? turns that
                // into 0 instead of letting the query throw. The result only seeds the preview ids
                // below.
                var maxId = _ctx.D_DULIEU_BANGGIA_TNOXH.Select(x => (int?)x.DULIEU_BANGGIA_ID).Max() ?? 0;
                var checkfile = false;
                // Only workbooks produced by GetFileTemplate carry "TMNOXH" in Q50; an empty or
                // different value marks the file as the wrong template.
                if (worksheet.Cells["Q50"].Value == null)
                {
                    checkfile = true;
                }
                else if(worksheet.Cells["Q50"].Value.ToString() != "TMNOXH")
                {
                    checkfile = true;
                }
                if (checkfile == false)
                { 
                    try
                    {
                        // Rows 1 to 3 are header rows in the template, and row 3 holds the header
                        // warnings, so data starts at row 4.
                        int rowIndex = 4;
                        // The loop stops at the first row where both column A and column B are
                        // null. Rows after such a gap are never read, even if they hold data.
                        while (worksheet.Cells[rowIndex, 2].Value != null || worksheet.Cells[rowIndex, 1].Value != null)
                        {
                            ThueMuaNhaOXHCVDTO priceConfigItem = new ThueMuaNhaOXHCVDTO();
                            try
                            {
                                if (worksheet.Cells[rowIndex, 1].Value != null && worksheet.Cells[rowIndex, 1].Value.ToString().Trim() != "")
                                {
                                    try
                                    {
                                        // Column A holds "id-text" entries, and only the leading
                                        // number is kept: "2-xyz" gives LOAI_GIA 2. Non-numeric
                                        // text throws and sets isError.
                                        string[] arr = worksheet.Cells[rowIndex, 1].Value.ToString().Trim().Split('-');
                                        priceConfigItem.LOAI_GIA = Convert.ToInt32(arr[0]);
                                    }
                                    catch
                                    {
                                        priceConfigItem.isError = true;
                                    }
                                }
                                if (worksheet.Cells[rowIndex, 2].Value != null && worksheet.Cells[rowIndex, 2].Value.ToString().Trim() != "")
                                {
                                    try
                                    {
                                        priceConfigItem.TEN_DONVI_HANHCHINH = worksheet.Cells[rowIndex, 2].Value.ToString().Trim();
                                    }
                                    catch
                                    {
                                        priceConfigItem.isError = true;
                                    }
                                }
                                if (worksheet.Cells[rowIndex, 3].Value != null && worksheet.Cells[rowIndex, 3].Value.ToString().Trim() != "")
                                {
                                    try
                                    {
                                        // Convert.ToInt32 on a string rejects decimals, so an area
                                        // such as "45.5" marks the row as an error.
                                        priceConfigItem.DIEN_TICH = Convert.ToInt32(worksheet.Cells[rowIndex, 3].Value.ToString().Trim());
                                    }
                                    catch
                                    {
                                        priceConfigItem.isError = true;
                                    }
                                }
                                if (worksheet.Cells[rowIndex, 4].Value != null && worksheet.Cells[rowIndex, 4].Value.ToString().Trim() != "")
                                {
                                    try
                                    {
                                        // The price is routed by LOAI_GIA, which column A has
                                        // already set. If LOAI_GIA is missing or not 1 to 3, the
                                        // parsed price is dropped without marking an error.
                                        decimal gia = Convert.ToDecimal(worksheet.Cells[rowIndex, 4].Value.ToString().Trim());
                                        if(priceConfigItem.LOAI_GIA == 1)
                                        {
                                            priceConfigItem.GIA_BAN = gia;
                                        }
                                        else if (priceConfigItem.LOAI_GIA == 2)
                                        {
                                            priceConfigItem.GIA_THUE = gia;
                                        }
                                        else if (priceConfigItem.LOAI_GIA == 3)
                                        {
                                            priceConfigItem.GIA_THUEMUA = gia;
                                        }
                                    }
                                    catch
                                    {
                                        priceConfigItem.isError = true;
                                    }
                                }
                               
                                if (worksheet.Cells[rowIndex, 5].Value != null && worksheet.Cells[rowIndex, 5].Value.ToString().Trim() != "")
                                {
                                    try
                                    {
                                        priceConfigItem.HE_SO_TANG = Convert.ToDecimal(worksheet.Cells[rowIndex, 5].Value.ToString().Trim());
                                    }
                                    catch
                                    {
                                        priceConfigItem.isError = true;
                                    }
                                }
                                if (worksheet.Cells[rowIndex, 6].Value != null && worksheet.Cells[rowIndex, 6].Value.ToString().Trim() != "")
                                {
                                    try
                                    {
                                        priceConfigItem.SOTIEN_TRATRUOC = Convert.ToDecimal(worksheet.Cells[rowIndex, 6].Value.ToString().Trim());
                                    }
                                    catch
                                    {
                                        priceConfigItem.isError = true;
                                    }
                                }
                                if (worksheet.Cells[rowIndex, 7].Value != null && worksheet.Cells[rowIndex, 7].Value.ToString().Trim() != "")
                                {
                                    try
                                    {
                                        string[] arr = worksheet.Cells[rowIndex, 7].Value.ToString().Trim().Split('-');
                                        // Column G uses the same "id-text" format as the unit list
                                        // that GetFileTemplate writes, so "5-abc" gives
                                        // DON_VI_TINH_ID 5.
                                        priceConfigItem.DON_VI_TINH_ID = Convert.ToInt32(arr[0]);
                                        
                                    }
                                    catch
                                    {
                                        priceConfigItem.isError = true;
                                    }
                                }
                                if (worksheet.Cells[rowIndex, 8].Value != null && worksheet.Cells[rowIndex, 8].Value.ToString().Trim() != "")
                                {
                                    try
                                    {
                                        priceConfigItem.SO_THANG = Convert.ToDecimal(worksheet.Cells[rowIndex, 8].Value.ToString().Trim());
                                    }
                                    catch
                                    {
                                        priceConfigItem.isError = true;
                                    }
                                }
                                
                                if (worksheet.Cells[rowIndex, 9].Value != null && worksheet.Cells[rowIndex, 9].Value.ToString().Trim() != "")
                                {
                                    try
                                    {
                                        string[] arr = worksheet.Cells[rowIndex, 9].Value.ToString().Trim().Split('-');
                                        // Keeps only the text between the first and second hyphen.
                                        // Text with no hyphen throws IndexOutOfRangeException,
                                        // which is caught and marks the row as an error.
                                        priceConfigItem.TEN_DON_VI_TINH = arr[1];

                                    }
                                    catch
                                    {
                                        priceConfigItem.isError = true;
                                    }
                                }
                                // Preview ids continue from the table's current maximum: with
                                // maxId 120, row 4 gets 121 and row 5 gets 122. They are only
                                // computed here and are not reserved.
                                priceConfigItem.DULIEU_BANGGIA_ID = maxId + rowIndex - 3;
                                if (!priceConfigItem.isError)
                                {
                                    model.soBanGhi++;
                                }
                                // IdU4 is derived from the row number, so it stays the same if the
                                // same sheet is parsed again.
                                priceConfigItem.IdU4 = ToGuid(rowIndex);
                                model.ListDataPriceConfiguration.Add(priceConfigItem);
                                rowIndex++;
                            }
                            catch (Exception)
                            {
                                // The row is still added and rowIndex still advances, so one bad
                                // row cannot make the loop read the same row forever.
                                priceConfigItem.isError = true;
                                model.ListDataPriceConfiguration.Add(priceConfigItem);
                                rowIndex++;
                            }
                        }
                        package.Save();
                        // When the loop stops at rowIndex 10, rows 4 to 9 were read, which gives
                        // tongSoBanGhi 6.
                        model.tongSoBanGhi = rowIndex - 4;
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
        /// Copies the four bytes of value into a zeroed 16-byte array. On a little-endian machine
        /// ToGuid(5) gives 00000005-0000-0000-0000-000000000000.
        /// </summary>
        public static Guid ToGuid(int value)
        {
            byte[] bytes = new byte[16];
            BitConverter.GetBytes(value).CopyTo(bytes, 0);
            return new Guid(bytes);
        }
        #endregion

        #region download file mẫu
        /// <summary>
        /// Builds the import template from the file thuemuanhaoxhcv.xlsx in FileTemplatePath. It
        /// fills the unit list, adds validations and returns the workbook as a download, without
        /// saving changes back to disk.
        /// </summary>
        [HttpGet]
        [AllowAnonymous]
        public async Task<HttpResponseMessage> GetFileTemplate()
        {
            string attachFilePath = ConfigurationManager.AppSettings["FileTemplatePath"];
            if (!Path.IsPathRooted(attachFilePath))
            {
                attachFilePath = HttpContext.Current.Server.MapPath(attachFilePath);
            }
            string exactpath = Path.Combine(attachFilePath, "thuemuanhaoxhcv.xlsx");


            // Only units with TRANG_THAI 1 are offered in the column G list.
            var donViTinhs = _svcThueMuaNhaOXHCV.Filter<C_DON_VI_TINH,DonViTinhDTOSelect>(x=>x.TRANG_THAI == 1).OrderBy(x => true).ToList();
            string warning = "Chỉ được phép chọn dữ liệu";
            string warning1 = "Chỉ được phép nhập số";
            string title = "TH";

            using (ExcelPackage package = new ExcelPackage(new FileInfo(exactpath)))
            {
                var ws = package.Workbook.Worksheets[1];
                var wsCategory = package.Workbook.Worksheets[2];
                // This marker is the one GetData checks before it parses an uploaded file.
                ws.Cells["Q50"].Value = "TMNOXH";
                var range = ws.Cells["A3"];
                var range2 = ws.Cells["C3"];
                var range6 = ws.Cells["D3"];
                var range5 = ws.Cells["E3"];
                var range8 = ws.Cells["F3"];
                var range3 = ws.Cells["G3"];
                var range4 = ws.Cells["H3"];

                // The header cells of the two list columns, A3 and G3, get the "choose only" text,
                // and the other listed header cells get the "numbers only" text.
                ValidateExcel.GetWarning(ws, range, warning, title);
                ValidateExcel.GetWarning(ws, range2, warning1, title);
                ValidateExcel.GetWarning(ws, range6, warning1, title);
                ValidateExcel.GetWarning(ws, range5, warning1, title);
                ValidateExcel.GetWarning(ws, range8, warning1, title);
                ValidateExcel.GetWarning(ws, range3, warning, title);
                ValidateExcel.GetWarning(ws, range4, warning1, title);


                // j takes the values 2, 4 and 6, so columns B, D and F are widened on the list
                // sheet and set to wrap on both sheets.
                for (int j = 2; j <= 6; j = j + 2)
                {
                    wsCategory.Column(j).Width = 40;
                    wsCategory.Column(j).Style.WrapText = true;
                    ws.Column(j).Style.WrapText = true;
                }
                // Row 1 of column B is the header, and unit i-2 goes to row i. With three units
                // the entries fill B2 to B4, which is the range arrList points to.
                for (int i = 1; i <= donViTinhs.Count() + 1; i++)
                {
                    if (i == 1)
                    {
                        wsCategory.Cells["B" + i].Value = "Danh sách đơn vị tính";
                        ValidateExcel.GetColor(wsCategory, wsCategory.Cells["B" + i].Address);
                    }
                    else
                    {
                        wsCategory.Cells["B" + i].Value = donViTinhs[i - 2].id + "-" + donViTinhs[i - 2].text;
                    }
                }

                // The range ends at row count+1, so it covers exactly the unit entries written
                // above.
                var arrList = "ListData!" + wsCategory.Cells["$B$2"].Address + ":" + wsCategory.Cells["$B$" + (donViTinhs.Count() + 1).ToString()].Address;
                // The column A choices come from D2:D4 on ListData, which this method does not
                // write, so they must already be present in the template file.
                var listloaigia = "ListData!" + wsCategory.Cells["$D$2"].Address + ":" + wsCategory.Cells["$D$4"].Address;
                //data validation
                int numberrow = int.Parse(SystemParamterService.GetValue("SO_DONG_EXCEL_MAU") ?? "0");
                // The SO_DONG_EXCEL_MAU setting decides how many rows get validation, from row 4
                // up to one below its value. A missing setting becomes 0, and then no rows are
                // validated.
                for (int k = 4; k < numberrow; k++)
                {
                    using (var rangel = ws.Cells["A" + k.ToString()])
                    {
                        // Column A is limited to the price-type list and column G to the unit
                        // list, and the stop style blocks any value not in the list.
                        var val = ws.DataValidations.AddListValidation(rangel.Address);
                        val.Formula.ExcelFormula = listloaigia;
                        val.ShowErrorMessage = true;
                        val.ErrorStyle = ExcelDataValidationWarningStyle.stop;
                        val.Error = "Vui lòng chọn dữ liệu từ danh sách";
                        ValidateExcel.GetDataValidation(ws, rangel.Address, "category");
                    }
                    using (var rangel = ws.Cells["B" + k.ToString()])
                    {
                        ValidateExcel.GetDataValidation(ws, rangel.Address, "text");
                    }
                    using (var rangel = ws.Cells["G" + k.ToString()])
                    {
                        var val = ws.DataValidations.AddListValidation(rangel.Address);
                        val.Formula.ExcelFormula = arrList;
                        val.ShowErrorMessage = true;
                        val.ErrorStyle = ExcelDataValidationWarningStyle.stop;
                        val.Error = "Vui lòng chọn dữ liệu từ danh sách";
                        ValidateExcel.GetDataValidation(ws, rangel.Address, "category");
                    }
                    using (var rangel = ws.Cells["D" + k.ToString()])
                    {
                        ValidateExcel.GetDataValidation(ws, rangel.Address, "number");
                    }
                    using (var rangel = ws.Cells["E" + k.ToString()])
                    {
                        ValidateExcel.GetDataValidation(ws, rangel.Address, "number");
                    }
                    using (var rangel = ws.Cells["H" + k.ToString()])
                    {
                        ValidateExcel.GetDataValidation(ws, rangel.Address, "number");
                    }
                    using (var rangel = ws.Cells["C" + k.ToString()])
                    {
                        ValidateExcel.GetDataValidation(ws, rangel.Address, "number");
                    }
                    using (var rangel = ws.Cells["F" + k.ToString()])
                    {
                        ValidateExcel.GetDataValidation(ws, rangel.Address, "number");
                    }
                }

                // Protects the list sheet so that the sources of the validation lists are kept
                // intact.
                wsCategory.Protection.IsProtected = true;
                var fileName = "ThueMuaNhaoxhcv_Template_" + System.Guid.NewGuid().ToString() + ".xlsx";
                // The workbook is copied to bytes before the package is disposed, so the response
                // stream does not depend on the package. The Guid in the name makes each
                // download's file name unique.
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
        #endregion
    }
}
