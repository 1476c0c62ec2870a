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
using OfficeOpenXml.DataValidation;
using OfficeOpenXml.Style;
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
using System.Web.Http.Results;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Controllers.GiaHangHoaDichVu.TrungThauHHDV
{
    /// <summary>
    /// The attribute applies to every action of the controller; two actions, the paged lookup and
    /// the template download, also carry AllowAnonymous.
    /// </summary>
    [CustomAuthorize()]
    public class TrungThauHHDVController : BaseController
    {
        #region Private variable

        /// <summary>
        /// Khởi tạo đối tượng thực thi Service tra cứu giá hàng hóa dịch vụ.
        /// </summary>
        private readonly ITrungThauHHDVService _TrungThauHHDVService;
        /// <summary>
        /// Reads decision headers and their attached files for the detail view.
        /// </summary>
        private readonly IBangGiaQuyetDinhService _bangGiaQuyetDinhService;
        /// <summary>
        /// Keeps the per-service access counter that the paged lookup creates or updates on each
        /// call.
        /// </summary>
        private readonly IThongKeTruyCapService _ThongKeTruyCapService;
        /// <summary>
        /// Used only by GetData, to reach the Entity Framework context and read the current highest
        /// record id.
        /// </summary>
        private readonly IRepository _repository;
        #endregion

        #region Constructor
        /// <summary>
        /// Khởi tạo đối tượng.
        /// </summary>
        public TrungThauHHDVController(ITrungThauHHDVService TrungThauHHDVService, IBangGiaQuyetDinhService bangGiaQuyetDinhService, IThongKeTruyCapService thongKeTruyCapService, IRepository<int> repository)
        {
            // Each dependency is injected; nothing here validates them, so every action assumes
            // they are non-null.
            _ThongKeTruyCapService = thongKeTruyCapService;
            _TrungThauHHDVService = TrungThauHHDVService;
            _bangGiaQuyetDinhService = bangGiaQuyetDinhService;
            _repository = repository;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Lấy danh sách Hàng hóa dịch vụ
        /// </summary>
        /// <param name="pagingParams">Tham số tìm kiếm</param>
        [HttpPost]
        [AllowAnonymous]
        public async Task<PagingResult<TrungThauHHDVDTO>> GetPageTraCuuBangGia(PagingParams<TrungThauHHDVAdvanceSearch, D_DULIEU_BANGGIA_TTMS, TrungThauHHDVDTO> pagingParams)
        {
            //Khởi tạo đối tượng trả về
            var result = new PagingResult<TrungThauHHDVDTO>();
            // Goods types are fixed in code rather than read from a table; the same two entries
            // are repeated in GetData and GetFileTemplate, so all three copies must change
            // together.
            var listHHDV = new List<Select2ItemData>() { new Select2ItemData() { id = 1, text = "Máy vi tính để bàn, máy vi tính xách tay hoặc thiết bị điện tử tương đương" },
                                                            new Select2ItemData() { id =2, text = "Bàn ghế học sinh các cấp học" } };
            // A UserId of 0 limits results to approved rows only; any other user also sees
            // unapproved rows that belong to their own unit (DON_VI_ID).
            if (CurrentUser.UserId == 0)
            {
                result = await _TrungThauHHDVService.GetPagedAsync(
                    pagingParams.ToDtoPagingParams(
                        x => x.TRANG_THAI_QD == (int)BangGiaTrangThai.DaPheDuyet
                    )
                );
            }
            else
            {
                int donViId = CurrentUser.DonViId;
                result = await _TrungThauHHDVService.GetPagedAsync(
                    pagingParams.ToDtoPagingParams(
                         x => x.TRANG_THAI_QD == (int)BangGiaTrangThai.DaPheDuyet || (x.TRANG_THAI_QD != (int)BangGiaTrangThai.DaPheDuyet && x.DON_VI_ID == donViId)
                    )
                );
            }
            foreach (var item in result.Items)
            {
                // Matches by comparing the numeric id as a string to LOAI_HANG_HOA_ID; for example
                // "2" gives the school-furniture text, and any other value leaves
                // TEN_LOAI_HANG_HOA null.
                item.TEN_LOAI_HANG_HOA = listHHDV.Find(x => x.id.ToString() == item.LOAI_HANG_HOA_ID)?.text;
            }
            // Runs after the query on every call, so each page request counts as one access to the
            // "TTMS" service entry.
            var dt = _ThongKeTruyCapService.Find<TK_LUOT_TRUY_CAP, ThongKeTruyCapDTO>(x => x.LOAI_DICH_VU == "TTMS");
            if (dt == null)
            {
                // When no counter row exists yet, a new one is created under "TTMS"; otherwise the
                // existing row is updated by its ID.
                _ThongKeTruyCapService.CreateThongKeTruyCap("TTMS", dt);
            }
            else
            {
                _ThongKeTruyCapService.UpdateThongKeTruyCap(dt.ID, dt);
            }
            //Trả về kết quả.
            return result;
        }

        /// <summary>
        /// Builds the edit form for one decision: the header, its single attached file if any, and
        /// all price rows linked to it.
        /// </summary>
        [HttpGet]
        public BangGiaQuyetDinhFormDTO<TrungThauHHDVDTO> GetTrungThauHHDVbyId(int id)
        {
            // The header is used below without a null test, so the id is expected to match an
            // existing decision.
            var result = _bangGiaQuyetDinhService.Find<D_BANGGIA_QUYETDINH, BangGiaQuyetDinhFormDTO<TrungThauHHDVDTO>>
              (x => x.BANGGIA_QUYETDINH_ID == id);

            var file = _bangGiaQuyetDinhService.Find<D_BANGGIA_FILE, FileDTO>(x => x.BANGGIA_QUYETDINH_ID == id);
            // A decision without a file keeps the DATA_FILE and TEN_FILE values mapped from the
            // header.
            if (file != null)
            {
                result.DATA_FILE = file.DATA_FILE;
                result.TEN_FILE = file.TEN_FILE;
            }
            // The filter uses the header's own id, which equals the requested id, and ToList
            // materialises the rows before returning.
            result.ListBangGia = _TrungThauHHDVService.Filter<TrungThauHHDVDTO>(x => x.BANGGIA_QUYETDINH_ID == result.BANGGIA_QUYETDINH_ID).ToList();
            return result;
        }

        [HttpPost]
        public void CreateTrungThauHHDV(BangGiaQuyetDinhFormDTO<TrungThauHHDVDTO> model)
        {
            // The service call and the commit share one transaction; if CreateTrungThauHHDV
            // throws, Commit is never reached.
            using (ITransaction _transaction = _TrungThauHHDVService.BeginTransaction())
            {
                var bang_gia = model;
                var userid = CurrentUser.UserId;
                _TrungThauHHDVService.CreateTrungThauHHDV(userid, bang_gia);
                _transaction.Commit();
            }
        }
        /// <summary>
        /// Unlike create, the update is passed straight to the service with no transaction opened
        /// here.
        /// </summary>
        [HttpPut]
        public void UpdateTrungThauHHDV(int id, BangGiaQuyetDinhFormDTO<TrungThauHHDVDTO> model)
        {
            var userid = CurrentUser.UserId;
            _TrungThauHHDVService.UpdateTrungThauHHDV(id, model, userid);
        }
        [HttpPost]
        public async Task<DataPriceConfigurationDTO<TrungThauHHDVDTO>> GetDataFromFileImport(BangGiaQuyetDinhFormDTO<TrungThauHHDVDTO> model)
        {
            // A null folder is handed to SaveFile, and the returned name is joined with
            // FileUploadPath below, so both must point to the same upload location.
            string folder = null;
            var filename = FileHelper.SaveFile(model.DATA_FILE_IMPORT, model.TEN_FILE_IMPORT, folder);
            string sPath = ConfigurationManager.AppSettings["FileUploadPath"];

            // A relative setting is resolved against the web application's root via MapPath; an
            // absolute path is used as is.
            if (!Path.IsPathRooted(sPath))
            {
                sPath = System.Web.HttpContext.Current.Server.MapPath(sPath);
            }

            var fullname = Path.Combine(sPath, filename);

            // Returns only the parsed preview; nothing is written to the database here.
            return await GetData(fullname);

        }
        /// <summary>
        /// NonAction keeps Web API from exposing this helper as an endpoint; it opens the saved
        /// workbook and turns each data row into a DTO.
        /// </summary>
        [NonAction]
        public async Task<DataPriceConfigurationDTO<TrungThauHHDVDTO>> GetData(string filePath)
        {
            var Data = new DataPriceConfigurationDTO<TrungThauHHDVDTO>();
            Data.ListDataPriceConfiguration = new List<TrungThauHHDVDTO>();
            using (var package = new ExcelPackage(new FileInfo(filePath)))
            {
                // Uses the same sheet index that GetFileTemplate stamps with the Q50 marker.
                var worksheet = package.Workbook.Worksheets[1];
                CSDLGIA2Entities db = _repository.GetDbContext<CSDLGIA2Entities>();
                // The Count test is needed because Max on an empty table throws; an empty table
                // yields 0 as the base id.
                int CountRecordsBefore = db.D_DULIEU_BANGGIA_TTMS.Count() > 0 ? db.D_DULIEU_BANGGIA_TTMS.Max(x => x.DULIEU_BANGGIA_ID) : 0;
                var listHHDV = new List<Select2ItemData>() { new Select2ItemData() { id = 1, text = "Máy vi tính để bàn, máy vi tính xách tay hoặc thiết bị điện tử tương đương" },
                                                        new Select2ItemData() { id =2, text = "Bàn ghế học sinh các cấp học" } };
                // Rejects any workbook that lacks the "TTMS" marker in Q50, which only the
                // generated template carries.
                if (worksheet.Cells["Q50"].Value != null && worksheet.Cells["Q50"].Value.ToString() == "TTMS")
                {
                    try
                    {
                        // Data starts at row 4, below the header rows of the template; the loop
                        // stops at the first row whose column B (project name) is empty.
                        int noOfRow = 4;
                        while (worksheet.Cells[noOfRow, 2].Value != null)
                        {
                            TrungThauHHDVDTO obj = new TrungThauHHDVDTO();
                            // A failure inside one row marks that row as an error and still moves
                            // on to the next row.
                            try
                            {
                                if (worksheet.Cells[noOfRow, 2].Value != null && worksheet.Cells[noOfRow, 2].Value.ToString().Trim() != "")
                                {
                                    obj.TEN_DU_AN = worksheet.Cells[noOfRow, 2].Value.ToString().Trim();
                                }

                                if (worksheet.Cells[noOfRow, 3].Value != null && worksheet.Cells[noOfRow, 3].Value.ToString().Trim() != "")
                                {
                                    obj.TEN_NHA_THAU = worksheet.Cells[noOfRow, 3].Value.ToString().Trim();
                                }

                                if (worksheet.Cells[noOfRow, 7].Value != null && worksheet.Cells[noOfRow, 7].Value.ToString().Trim() != "")
                                {
                                    obj.DON_VI_MOI_THAU = worksheet.Cells[noOfRow, 7].Value.ToString().Trim();
                                }
                                // Column D is the package price; decimal.TryParse uses the current
                                // culture, and a value it cannot read leaves 0 without setting
                                // isError.
                                if (worksheet.Cells[noOfRow, 4].Value != null && worksheet.Cells[noOfRow, 4].Value.ToString().Trim() != "")
                                {
                                    try
                                    {
                                        decimal giagoithau = 0;
                                        decimal.TryParse(worksheet.Cells[noOfRow, 4].Value.ToString(), out giagoithau);
                                        obj.GIA_GOI_THAU = giagoithau;
                                    }
                                    catch
                                    {
                                        obj.isError = true;
                                    }
                                }
                                // Column E is the bid date: text dates go through
                                // Convert.ToDateTime, and failing that the value is read as an
                                // Excel serial number, so "45000" becomes a date via FromOADate; a
                                // fractional serial fails long.Parse and sets isError.
                                if (worksheet.Cells[noOfRow, 5].Value != null && worksheet.Cells[noOfRow, 5].Value.ToString().Trim() != "")
                                {
                                    try
                                    {
                                        obj.NGAY_DAU_THAU = Convert.ToDateTime(worksheet.Cells[noOfRow, 5].Value.ToString().Trim());
                                    }
                                    catch
                                    {
                                        try
                                        {
                                            var temp = long.Parse(worksheet.Cells[noOfRow, 5].Value.ToString().Trim());
                                            obj.NGAY_DAU_THAU = DateTime.FromOADate(temp);
                                        }
                                        catch
                                        {
                                            obj.isError = true;
                                        }
                                    }
                                }
                                // Column F, the result approval date, is parsed the same way as
                                // column E.
                                if (worksheet.Cells[noOfRow, 6].Value != null && worksheet.Cells[noOfRow, 6].Value.ToString().Trim() != "")
                                {
                                    try
                                    {
                                        obj.NGAY_DUYET_KQ = Convert.ToDateTime(worksheet.Cells[noOfRow, 6].Value.ToString().Trim());
                                    }
                                    catch
                                    {
                                        try
                                        {
                                            var temp = long.Parse(worksheet.Cells[noOfRow, 6].Value.ToString().Trim());
                                            obj.NGAY_DUYET_KQ = DateTime.FromOADate(temp); ;
                                        }
                                        catch
                                        {
                                            obj.isError = true;
                                        }
                                    }
                                }
                                if (worksheet.Cells[noOfRow, 9].Value != null && worksheet.Cells[noOfRow, 9].Value.ToString().Trim() != "")
                                {
                                    try
                                    {
                                        var dvtid = worksheet.Cells[noOfRow, 9].Value.ToString().Trim().Split('-');
                                        if (listHHDV.Where(x => x.id.ToString() == dvtid[0]).Count() > 0)
                                        {
                                            obj.LOAI_HANG_HOA_ID = dvtid[0];
                                        }
                                    }
                                    catch
                                    {
                                        obj.isError = true;
                                        obj.LOAI_HANG_HOA_ID = null;
                                    }
                                }
                                // Column K holds "id-text" for the bidding form; a leading part
                                // that is not an integer sets isError.
                                if (worksheet.Cells[noOfRow, 11].Value != null && worksheet.Cells[noOfRow, 11].Value.ToString().Trim() != "")
                                {
                                    try
                                    {
                                        var hinhthucthau = worksheet.Cells[noOfRow, 11].Value.ToString().Trim().Split('-');
                                        obj.HINH_THUC_THAU = Convert.ToInt32(hinhthucthau[0]);
                                    }
                                    catch
                                    {
                                        obj.isError = true;
                                    }
                                }
                                if (worksheet.Cells[noOfRow, 8].Value != null && worksheet.Cells[noOfRow, 8].Value.ToString().Trim() != "")
                                {
                                    obj.TEN_GOI_THAU = worksheet.Cells[noOfRow, 8].Value.ToString().Trim();
                                }
                                // Column J is the winning price and follows the same rules as
                                // column D: unreadable text becomes 0 and is not flagged.
                                if (worksheet.Cells[noOfRow, 10].Value != null && worksheet.Cells[noOfRow, 10].Value.ToString().Trim() != "")
                                {
                                    decimal giagoithau = 0;
                                    decimal.TryParse(worksheet.Cells[noOfRow, 10].Value.ToString(), out giagoithau);
                                    obj.GIA_TRUNG_THAU = giagoithau;
                                }
                                // The area code always comes from the logged-in user, never from
                                // the sheet.
                                obj.MA_DIA_BAN = CurrentUser.MaDiaBan;
                                // Provisional ids continue after the highest stored id; with a
                                // maximum of 120, row 4 gets 121 and row 5 gets 122.
                                obj.DULIEU_BANGGIA_ID = CountRecordsBefore + noOfRow - 3;
                                // soBanGhi counts only rows without errors, while every row,
                                // flagged or not, is added to the list.
                                if (!obj.isError)
                                {
                                    Data.soBanGhi++;
                                }
                                Data.ListDataPriceConfiguration.Add(obj);
                                noOfRow++;
                            }
                            catch
                            {
                                obj.isError = true;
                                Data.ListDataPriceConfiguration.Add(obj);
                                noOfRow++;
                            }
                        }
                        package.Save(); //Saving the changes
                        // Counts the rows read: if rows 4 to 8 are filled the loop ends at 9,
                        // giving 5.
                        Data.tongSoBanGhi = noOfRow - 4;
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }
                }
                else
                {
                    // A file without the marker returns an empty list together with this message
                    // rather than an exception.
                    Data.iserror = true;
                    Data.errormess = "Mẫu import dữ liệu không đúng. Vui lòng chọn đúng file mẫu.";

                }
            }
            return Data;
        }
        [AllowAnonymous()]
        [HttpGet()]
        public async Task<HttpResponseMessage> GetFileTemplate()
        {
            // Loads the stored template and returns an in-memory copy with lists, dropdowns and
            // hints added; the file on disk is not rewritten.
            string sPath = ConfigurationManager.AppSettings["FileTemplatePath"];
            if (!Path.IsPathRooted(sPath))
            {
                sPath = System.Web.HttpContext.Current.Server.MapPath(sPath);
            }
            string fileName = Path.Combine(sPath, "trungthauhhdv.xlsx"); //Get the file path
            var listHHDV = new List<Select2ItemData>() { new Select2ItemData() { id = 1, text = "Máy vi tính để bàn, máy vi tính xách tay hoặc thiết bị điện tử tương đương" },
                                                        new Select2ItemData() { id =2, text = "Bàn ghế học sinh các cấp học" } };
            // Only hidden-bid forms with TRANG_THAI 1 are listed; ordering by a constant key keeps
            // the order in which the service returns them.
            var listHTTD = _TrungThauHHDVService.Filter<C_HINHTHUC_DAUTHAU, HinhThucChonThauDTOSelect>(x => x.TRANG_THAI == 1).OrderBy(x => true).ToList();

            FileInfo file = new FileInfo(fileName);//load file
            var warning = "Chọn dữ liệu từ danh sách";
            var warning_number = "Dữ liệu dạng số";
            var warning_date = "Nhập thông tin ngày tháng đúng định dạng dd/MM/yyyy (tháng, ngày, năm)";
            string title = "TH";

            using (ExcelPackage package = new ExcelPackage(file))
            {
                ExcelWorksheet sheet1 = package.Workbook.Worksheets[1];
                // Adding the sheet throws if the template already has a sheet named ListData.
                ExcelWorksheet sheet2 = package.Workbook.Worksheets.Add("ListData");

                // This marker is what GetData checks for before it parses an upload.
                sheet1.Cells["Q50"].Value = "TTMS";
                // Row 3 cells carry input hints for the price, date, goods-type, winning-price and
                // bidding-form columns, all under the same title.
                var range_D = sheet1.Cells["D3"];
                var range_E = sheet1.Cells["E3"];
                var range_F = sheet1.Cells["F3"];
                var range_I = sheet1.Cells["I3"];
                var range_J = sheet1.Cells["J3"];
                var range_K = sheet1.Cells["K3"];
                ValidateExcel.GetWarning(sheet1, range_D, warning_number, title);
                ValidateExcel.GetWarning(sheet1, range_E, warning_date, title);
                ValidateExcel.GetWarning(sheet1, range_F, warning_date, title);
                ValidateExcel.GetWarning(sheet1, range_I, warning, title);
                ValidateExcel.GetWarning(sheet1, range_J, warning_number, title);
                ValidateExcel.GetWarning(sheet1, range_K, warning, title);
                // Widens and wraps ListData columns B, D and F, and wraps the same columns on the
                // main sheet.
                for (var col = 2; col <= 6; col += 2) sheet2.Column(col).Width = 40;
                for (var col = 2; col <= 6; col += 2) sheet2.Column(col).Style.WrapText = true;
                for (var col = 2; col <= 6; col += 2) sheet1.Column(col).Style.WrapText = true;
                // Row 1 holds a coloured header and rows 2 to count+1 hold "id-text" entries,
                // hence the i - 2 index; with two goods types, B2 is "1-..." and B3 is "2-...".
                for (int i = 1; i <= listHHDV.Count() + 1; i++)
                {
                    if (i == 1)
                    {
                        sheet2.Cells["B" + i.ToString()].Value = "Danh sách hàng hóa";
                        ValidateExcel.GetColor(sheet2, sheet2.Cells["B" + i.ToString()].Address);
                    }
                    else
                    {
                        sheet2.Cells["B" + i.ToString()].Value = listHHDV[i - 2].id.ToString() + '-' + listHHDV[i - 2].text;
                    }

                }
                // Column D is filled with the active bidding forms in the same layout as column B.
                for (int i = 1; i <= listHTTD.Count() + 1; i++)
                {
                    if (i == 1)
                    {
                        sheet2.Cells["D" + i.ToString()].Value = "Danh sách hình thức lựa chọn nhà thầu";
                        ValidateExcel.GetColor(sheet2, sheet2.Cells["D" + i.ToString()].Address);
                    }
                    else
                    {
                        sheet2.Cells["D" + i.ToString()].Value = listHTTD[i - 2].id.ToString() + '-' + listHTTD[i - 2].text;
                    }

                }
                // Builds cross-sheet references for the dropdowns, for example ListData B2:B3 for
                // the two goods types, and D2 down to D(count+1) for the bidding forms.
                var dsvtdvthang = "ListData!" + sheet2.Cells["$B$2"].Address + ":" + sheet2.Cells["$B$" + (listHHDV.Count() + 1).ToString()].Address + "";
                var httdthau = "ListData!" + sheet2.Cells["$D$2"].Address + ":" + sheet2.Cells["$D$" + (listHTTD.Count() + 1).ToString()].Address + "";
                // A missing SO_DONG_EXCEL_MAU parameter falls back to "0", so no row gets
                // validation; with 104, rows 4 to 103 are validated.
                int RowNumber = int.Parse(SystemParamterService.GetValue("SO_DONG_EXCEL_MAU") ?? "0");
                for (var row = 4; row < RowNumber; row++)
                {
                    // Each data row gets per-column validation matching how GetData later parses
                    // it: text, number or date.
                    using (var cella = sheet1.Cells["A" + row.ToString()])
                    {
                        ValidateExcel.GetDataValidation(sheet1, cella.Address, "text");

                    }
                    using (var cella = sheet1.Cells["B" + row.ToString()])
                    {
                        ValidateExcel.GetDataValidation(sheet1, cella.Address, "text");

                    }
                    using (var cella = sheet1.Cells["C" + row.ToString()])
                    {
                        ValidateExcel.GetDataValidation(sheet1, cella.Address, "text");

                    }
                    using (var cella = sheet1.Cells["D" + row.ToString()])
                    {
                        ValidateExcel.GetDataValidation(sheet1, cella.Address, "number");

                    }
                    using (var cella = sheet1.Cells["E" + row.ToString()])
                    {
                        ValidateExcel.GetDataValidation(sheet1, cella.Address, "date");

                    }
                    using (var cella = sheet1.Cells["F" + row.ToString()])
                    {
                        ValidateExcel.GetDataValidation(sheet1, cella.Address, "date");

                    }
                    using (var cella = sheet1.Cells["G" + row.ToString()])
                    {
                        ValidateExcel.GetDataValidation(sheet1, cella.Address, "text");

                    }
                    using (var cella = sheet1.Cells["H" + row.ToString()])
                    {
                        ValidateExcel.GetDataValidation(sheet1, cella.Address, "text");

                    }
                    using (var cella = sheet1.Cells["I" + row.ToString()])
                    {
                        var validation = sheet1.DataValidations.AddListValidation(cella.Address);
                        validation.Formula.ExcelFormula = dsvtdvthang;
                        validation.ShowErrorMessage = true;
                        validation.ErrorStyle = ExcelDataValidationWarningStyle.stop;
                        validation.Error = "Vui lòng chọn dữ liệu từ danh sách";
                        ValidateExcel.GetDataValidation(sheet1, cella.Address, "category");
                    }
                    using (var cella = sheet1.Cells["J" + row.ToString()])
                    {
                        ValidateExcel.GetDataValidation(sheet1, cella.Address, "number");
                    }
                    // Column K is limited to the bidding-form list in the same way.
                    using (var cella = sheet1.Cells["K" + row.ToString()])
                    {
                        var validation = sheet1.DataValidations.AddListValidation(cella.Address);
                        validation.Formula.ExcelFormula = httdthau;
                        validation.ShowErrorMessage = true;
                        validation.ErrorStyle = ExcelDataValidationWarningStyle.stop;
                        validation.Error = "Vui lòng chọn dữ liệu từ danh sách";
                        ValidateExcel.GetDataValidation(sheet1, cella.Address, "category");

                    }

                }
                // Protecting ListData keeps users from editing the lists that the dropdowns read
                // from.
                sheet2.Protection.IsProtected = true;
                // A GUID in the name keeps each download's file name unique.
                var FileName = "TrungThauHHDV_Template_" + Guid.NewGuid().ToString() + ".xlsx";
                // GetAsByteArray serialises the modified package into memory, and the bytes are
                // sent as a binary attachment.
                Stream stream = new MemoryStream(package.GetAsByteArray());
                var response1 = Request.CreateResponse(HttpStatusCode.OK);
                response1.Content = new StreamContent(stream);
                response1.Content.Headers.ContentDisposition = new ContentDispositionHeaderValue("attachment");
                response1.Content.Headers.ContentDisposition.FileName = FileName;
                response1.Content.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream");
                package.Dispose();
                return response1;
            }
        }

        #endregion

    }
}
