/*
 * Serves HTTP endpoints for a price decision whose line items are XulyChatThaiDTO rows: loading
 * one decision with its attached file and items, a paged public lookup, lookup lists, and create,
 * update and delete, each run inside a service transaction. Spreadsheet import goes through
 * GetDataFromFileImport, which saves the uploaded bytes, resolves the saved path under the
 * configured upload folder and hands it to GetData to parse rows into a preview list.
 * GetFileTemplate builds the matching workbook. It writes the D1 marker that GetData checks and
 * fills a hidden ListData sheet with "id-text" entries, whose leading id GetData splits back out.
 * DMGiaService supplies the unit and service-type lists that both the template and the paged
 * lookup use.
 */
namespace ZALVATIA.CSDLGIA.Services.WebAPI.Controllers.GiaTaiSan
{
    using ZALVATIA.CSDLGIA.Services.GiaHangHoaDichVu;
    using ZALVATIA.CSDLGIA.Services.WebAPI.Base;
    using ZALVATIA.CSDLGIA.Services;
    using System;
    using System.Configuration;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Net.Http;
    using System.Net.Http.Headers;
    using System.Web;
    using System.Web.Http;
    using ZALVATIA.CSDLGIA.Data.Context;
    using ZALVATIA.CSDLGIA.Data.Dto;
    using System.Threading.Tasks;
    using Newtonsoft.Json;
    using AutoMapper;
    using ZALVATIA.Utils.Repository;
    using System.Configuration;
    using System.IO;
    using ZALVATIA.CSDLGIA.Data.Context;
    using ZALVATIA.CSDLGIA.Data.Dto.Common;
    using ZALVATIA.CSDLGIA.Services.Common;
    using ZALVATIA.CSDLGIA.Services.Helper;
    using ZALVATIA.CSDLGIA.Services.WebAPI.Models;
    using ZALVATIA.TSNNTT.Data.Context;
    using OfficeOpenXml;
    using OfficeOpenXml.DataValidation.Formulas.Contracts;
    using OfficeOpenXml.DataValidation.Contracts;
    using System.Web.Script.Serialization;
    using ZALVATIA.CSDLGIA.Data.Dto;
    using ZALVATIA.CSDLGIA.Services;
    using ZALVATIA.CSDLGIA.Services.BangGiaQuyetDinh;
    using ZALVATIA.CSDLGIA.Services.WebAPI.Authorization;
    using Newtonsoft.Json;
    using OfficeOpenXml;
    using AutoMapper;
    using JsonSerializer = Newtonsoft.Json.JsonSerializer;
    using System.Web.Http.Description;
    using System.Threading.Tasks;
    using DryIoc.WebApi;
    using OfficeOpenXml.Style;
    [CustomAuthorize()]
    public class XuLyChatThaiController : BaseController
    {
        private readonly IThongKeTruyCapService _ThongKeTruyCapService;
        private readonly IXuLyChatThai _XuLyChatThaiService;
        private readonly IBangGiaQuyetDinhService _BangGiaQuyetDinhService;
        /// <summary>
        /// Used only in GetData, to reach the CSDLGIA2Entities context for the highest existing row
        /// id; the other lookups go through the base class's Repository property.
        /// </summary>
        private readonly IRepository _repository;


        public XuLyChatThaiController(IXuLyChatThai XuLyChatThaiService, IBangGiaQuyetDinhService BangGiaQuyetDinhService, IRepository<int> repository, IThongKeTruyCapService thongKeTruyCapService, IServicePhanVungKinhTe svcPhanVungKinhTe)
        {
            _ThongKeTruyCapService = thongKeTruyCapService;
            _XuLyChatThaiService = XuLyChatThaiService;
            _BangGiaQuyetDinhService = BangGiaQuyetDinhService;
            _repository = repository;
        }
        [HttpGet]
        public BangGiaQuyetDinhFormDTO<XulyChatThaiDTO> GetXuLyChatThaiById(int id)
        {
            var result = new BangGiaQuyetDinhFormDTO<XulyChatThaiDTO>();
            // The decision header is matched on BANGGIA_QUYETDINH_ID and mapped straight into the
            // form DTO; the following steps only add fields to it.
            result = _BangGiaQuyetDinhService.Find<BangGiaQuyetDinhFormDTO<XulyChatThaiDTO>>(x => x.BANGGIA_QUYETDINH_ID == id);
            // The company name is looked up only when the decision has a DOANH_NGHIEP_ID, so
            // TEN_DOANH_NGHIEP stays unset for decisions without one.
            if (result.DOANH_NGHIEP_ID.HasValue)
                result.TEN_DOANH_NGHIEP = Repository.Find<C_DOANH_NGHIEP>(x => x.ID == result.DOANH_NGHIEP_ID).TEN_DOANH_NGHIEP;
            // At most one attached file is read; when none exists, DATA_FILE and TEN_FILE keep
            // whatever the header mapping gave them.
            var file = _BangGiaQuyetDinhService.Find<D_BANGGIA_FILE, FileDTO>(x => x.BANGGIA_QUYETDINH_ID == id);
            if (file != null)
            {
                result.DATA_FILE = file.DATA_FILE;
                result.TEN_FILE = file.TEN_FILE;
            }
            // Items are filtered by the id taken from the loaded header, which equals the
            // requested id because the header was matched on it.
            result.ListBangGia = _XuLyChatThaiService.Filter<XulyChatThaiDTO>(x => x.BANGGIA_QUYETDINH_ID == result.BANGGIA_QUYETDINH_ID).ToList();
            return result;
        }
        [HttpPost]
        [AllowAnonymous]
        public async Task<PagingResult<XulyChatThaiDTO>> GetPageTraCuuBangGia(PagingParams<XuLyChatThaiAdvanceSearch, D_DULIEU_BANGGIA_XLVCR, XulyChatThaiDTO> pagingParams)
        {
            PagingResult<XulyChatThaiDTO> query = new PagingResult<XulyChatThaiDTO>();
            // Every call, anonymous or not, touches the access counter keyed by the service type
            // "XLVCR". A missing counter is created, and null is passed as its current record; an
            // existing one is updated by its ID.
            var thongke = _ThongKeTruyCapService.Find<TK_LUOT_TRUY_CAP, ThongKeTruyCapDTO>(x => x.LOAI_DICH_VU == "XLVCR");
            if (thongke == null)
            {
                _ThongKeTruyCapService.CreateThongKeTruyCap("XLVCR", thongke);
            }
            else
            {
                _ThongKeTruyCapService.UpdateThongKeTruyCap(thongke.ID, thongke);
            }

            // Signed-in users (UserId above 0) see public rows plus non-public rows of their own
            // unit; "!= true" covers both false and null. For example, a user of unit 5 sees a
            // non-public row with MA_DON_VI 5 but not one with MA_DON_VI 7. Anonymous callers see
            // only rows whose TrangThaiCongKhai is true.
            if (CurrentUser.UserId > 0)
            {
                int donvi = CurrentUser.DonViId;
                query = await _XuLyChatThaiService.GetPagedAsync(pagingParams.ToDtoPagingParams<XulyChatThaiDTO>(x => x.TrangThaiCongKhai == true || (x.TrangThaiCongKhai != true && x.MA_DON_VI == donvi)));
            }
            else
            {
                query = await _XuLyChatThaiService.GetPagedAsync(pagingParams.ToDtoPagingParams<XulyChatThaiDTO>(x => x.TrangThaiCongKhai == true));
            }
            // Both lookup lists are fetched once per request and reused for every item on the
            // page, rather than being queried per row.
            var dvts = DMGiaService.DM_DonViTinh_XLCT();
            var lloaidv = DMGiaService.DM_LoaiDV_XLCT();
            if (query.Items.Count > 0)
            {
                foreach (XulyChatThaiDTO item in query.Items)
                {
                    // Dates are shown as dd/MM/yyyy; an item without NGAY_TAO gets null text.
                    item.NGAY_TAO_Text = item.NGAY_TAO.HasValue ? item.NGAY_TAO.GetValueOrDefault().ToString("dd/MM/yyyy") : null;
                    if (item.DON_VI_TINH_ID.HasValue)
                        item.DVT_Text = dvts.Where(x => (x.id == item.DON_VI_TINH_ID.GetValueOrDefault() && item.DON_VI_TINH_ID.HasValue)).Select(x => x.text).FirstOrDefault();
                    if (item.LOAI_DV_RAC_ID.HasValue)
                        item.LoaiDV_Text = lloaidv.Where(x => (x.id == item.LOAI_DV_RAC_ID.GetValueOrDefault() && item.LOAI_DV_RAC_ID.HasValue)).Select(x => x.text).FirstOrDefault();
                }
            }
            return query;
        }
        /// <summary>
        /// These four anonymous lookups return DMGiaService results unchanged. The two list
        /// endpoints give the same data that GetFileTemplate writes into the hidden ListData sheet.
        /// </summary>
        [HttpGet]
        [AllowAnonymous]
        public async Task<List<Select2Item<int>>> GetComDVT()
        {
            return DMGiaService.DM_DonViTinh_XLCT();
        }
        [HttpGet]
        [AllowAnonymous]
        public async Task<List<Select2Item<int>>> GetComLoaiDV()
        {
            return DMGiaService.DM_LoaiDV_XLCT();
        }
        [HttpGet]
        [AllowAnonymous]
        public async Task<Select2Item<int>> GetDVT(int id)
        {
            return DMGiaService.getDVTXLCT(id);
        }
        [HttpGet]
        [AllowAnonymous]
        public async Task<Select2Item<int>> GetLoaiDV(int id)
        {
            return DMGiaService.getLoaiDV(id);
        }
        [HttpGet]
        public BangGiaQuyetDinhFormDTO<XulyChatThaiDTO> GetSPDVTLbyId(int id)
        {
            // Produces the same result as GetXuLyChatThaiById by the same steps: header, optional
            // company name, optional file, then all items of the decision.
            var result = new BangGiaQuyetDinhFormDTO<XulyChatThaiDTO>();
            result = _BangGiaQuyetDinhService.Find<BangGiaQuyetDinhFormDTO<XulyChatThaiDTO>>(x => x.BANGGIA_QUYETDINH_ID == id);
            if (result.DOANH_NGHIEP_ID.HasValue)
                result.TEN_DOANH_NGHIEP = Repository.Find<C_DOANH_NGHIEP>(x => x.ID == result.DOANH_NGHIEP_ID).TEN_DOANH_NGHIEP;
            var file = _BangGiaQuyetDinhService.Find<D_BANGGIA_FILE, FileDTO>(x => x.BANGGIA_QUYETDINH_ID == id);
            if (file != null)
            {
                result.DATA_FILE = file.DATA_FILE;
                result.TEN_FILE = file.TEN_FILE;
            }
            result.ListBangGia = _XuLyChatThaiService.Filter<XulyChatThaiDTO>(x => x.BANGGIA_QUYETDINH_ID == result.BANGGIA_QUYETDINH_ID).ToList();
            return result;
        }
        [HttpPost]
        public void Create(BangGiaQuyetDinhFormDTO<XulyChatThaiDTO> model)
        {
            // The service call and the commit share one transaction scope. If the service throws,
            // the exception leaves the using block before Commit runs.
            using (var scope = _XuLyChatThaiService.BeginTransaction())
            {
                // The acting user's id is read from the request's CurrentUser and passed to the
                // service along with the model.
                int userId = CurrentUser.UserId;
                _XuLyChatThaiService.Create(model, userId);
                scope.Commit();
            }
        }
        [HttpPut]
        public void Update(int id, BangGiaQuyetDinhFormDTO<XulyChatThaiDTO> model)
        {
            // The same transaction pattern as Create applies: Commit is reached only when Update
            // returns normally.
            using (var scope = _XuLyChatThaiService.BeginTransaction())
            {
                int userId = CurrentUser.UserId;
                _XuLyChatThaiService.Update(id, model, userId);
                scope.Commit();
            }
        }
        [HttpDelete]
        public void DeleteByQuyetDinhId(int id)
        {
            // The deletion is keyed by the decision id, not by a single item id, and the acting
            // user's id goes to the service.
            using (var scope = _XuLyChatThaiService.BeginTransaction())
            {
                int userId = CurrentUser.UserId;
                _XuLyChatThaiService.DeleteByQuyetDinhId(id, userId);
                scope.Commit();
            }
        }
        //for import
        [HttpPost]
        public async Task<DataPriceConfigurationDTO<XulyChatThaiDTO>> GetDataFromFileImport(BangGiaQuyetDinhFormDTO<XulyChatThaiDTO> model)
        {
            // Path.GetFileName strips any directory part from the client-supplied name before
            // SaveFile is called. The name SaveFile returns is what gets located below.
            var fileName = FileHelper.SaveFile(model.DATA_FILE_IMPORT, System.IO.Path.GetFileName(model.TEN_FILE_IMPORT));

            // FileUploadPath may be relative; a relative value is mapped through the server to a
            // physical folder.
            var path = ConfigurationManager.AppSettings["FileUploadPath"];
            if (!System.IO.Path.IsPathRooted(path))
            {
                path = System.Web.HttpContext.Current.Server.MapPath(path);
            }
            var basePath = System.IO.Path.GetFullPath(path);
            if (!basePath.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
            {
                basePath += System.IO.Path.DirectorySeparatorChar;
            }
            var pathFile = System.IO.Path.GetFullPath(System.IO.Path.Combine(basePath, fileName));
            // GetFullPath collapses ".." segments first, so a name that resolves outside the
            // upload folder is rejected with 400 before any workbook is opened.
            if (!pathFile.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
            {
                throw new HttpResponseException(HttpStatusCode.BadRequest);
            }

            return await GetData(pathFile);
        }

        /// <summary>
        /// NonAction keeps this public method from being routed as an endpoint; it is reached
        /// through GetDataFromFileImport.
        /// </summary>
        [NonAction]
        public async Task<DataPriceConfigurationDTO<XulyChatThaiDTO>> GetData(string filePath)
        {
            var rs = new DataPriceConfigurationDTO<XulyChatThaiDTO>();
            rs.ListDataPriceConfiguration = new List<XulyChatThaiDTO>();
            using (var package = new ExcelPackage(new FileInfo(filePath)))
            {
                // The sheet at index 1 is the one GetFileTemplate fills and marks, so an exported
                // template read back here lands on the same sheet.
                var ws = package.Workbook.Worksheets[1];
                Data.Context.CSDLGIA2Entities db = _repository.GetDbContext<Data.Context.CSDLGIA2Entities>();
                int maxId = 0;

                // Row ids for the import preview continue upward from the highest
                // DULIEU_BANGGIA_ID in D_DULIEU_BANGGIA_XLVCR. With a maximum of 100, sheet
                // row 4 gets id 101 and row 5 gets id 102; an empty table counts as 0.
                maxId = db.D_DULIEU_BANGGIA_XLVCR.Select(x => (int?)x.DULIEU_BANGGIA_ID).Max() ?? 0;
                bool isError = false;
                // D1 must hold exactly "XuLyChatThai", the marker GetFileTemplate writes.
                // Otherwise no rows are parsed and only the error fields are set.
                if (ws.Cells["D1"].Value == null)
                {
                    isError = true;
                }
                else
                {
                    if (ws.Cells["D1"].Value.ToString() != "XuLyChatThai")
                    {
                        isError = true;
                    }
                }
                if (!isError)
                {
                    try
                    {
                        // Data starts on sheet row 4. The loop runs while column B or C of the row
                        // is non-null and stops at the first row where both are null, even if
                        // later rows hold data. A row that has only columns D to F filled also
                        // ends the loop.
                        int i = 4;
                        while (ws.Cells[i, 2].Value != null || ws.Cells[i, 3].Value != null)
                        {
                            var item = new XulyChatThaiDTO();
                            try
                            {
                                if (ws.Cells[i, 2].Value != null && ws.Cells[i, 2].Value.ToString().Trim() != "")
                                {

                                    try
                                    {
                                        // Cells hold "id-text" entries such as "3-Name", and only
                                        // the part before the first '-' is converted, giving 3. A
                                        // plain number like "3" also works. A non-numeric first
                                        // part marks the row as an error but keeps it.
                                        var loaidvId = (ws.Cells[i, 2].Value.ToString().Trim()).Split('-');
                                        item.LOAI_DV_RAC_ID = Convert.ToInt32(loaidvId[0]);
                                    }
                                    catch
                                    {
                                        item.isError = true;
                                    }
                                }
                                if (ws.Cells[i, 3].Value != null && ws.Cells[i, 3].Value.ToString().Trim() != "")
                                {
                                    try
                                    {
                                        // Column C is kept as trimmed free text.
                                        item.NOI_DUNG_THU = ws.Cells[i, 3].Value.ToString().Trim();
                                    }
                                    catch
                                    {
                                        item.isError = true;
                                    }
                                }

                                if (ws.Cells[i, 4].Value != null && ws.Cells[i, 4].Value.ToString().Trim() != "")
                                {
                                    try
                                    {
                                        // Column D follows the same "id-text" rule as column B,
                                        // but yields the unit id.
                                        var dvtId = (ws.Cells[i, 4].Value.ToString().Trim()).Split('-');
                                        item.DON_VI_TINH_ID = Convert.ToInt32(dvtId[0]);
                                    }
                                    catch
                                    {
                                        item.isError = true;
                                    }
                                }

                                if (ws.Cells[i, 5].Value != null && ws.Cells[i, 5].Value.ToString().Trim() != "")
                                {
                                    try
                                    {
                                        // Convert.ToDecimal parses with the current culture, so
                                        // the decimal separator accepted depends on the server's
                                        // culture. A failed parse flags the row and leaves the
                                        // price unset.
                                        item.GIA_DB_TINH = Convert.ToDecimal(ws.Cells[i, 5].Value.ToString().Trim());
                                    }
                                    catch
                                    {
                                        item.isError = true;
                                    }
                                }
                                if (ws.Cells[i, 6].Value != null && ws.Cells[i, 6].Value.ToString().Trim() != "")
                                {
                                    try
                                    {
                                        item.GIA_DB_HUYEN = Convert.ToDecimal(ws.Cells[i, 6].Value.ToString().Trim());
                                    }
                                    catch
                                    {
                                        item.isError = true;
                                    }
                                }
                                item.DULIEU_BANGGIA_ID = maxId + i - 3;
                                // soBanGhi counts only error-free rows, while every row read is
                                // still added to the preview list.
                                if (item.isError == false)
                                {
                                    rs.soBanGhi += 1;
                                }
                                rs.ListDataPriceConfiguration.Add(item);
                                i++;
                            }
                            catch (Exception ex)
                            {
                                // Any other failure still adds the row flagged as an error and
                                // advances i, so the loop moves on instead of rereading the same
                                // row.
                                item.isError = true;
                                rs.ListDataPriceConfiguration.Add(item);
                                i++;
                            }
                        }

                        // i is now the first empty row, so i - 4 is the number of rows read. Five
                        // rows (4 to 8) stop the loop at i = 9, giving 5; if one of them had a bad
                        // price, soBanGhi would be 4.
                        rs.tongSoBanGhi = i - 4;
                        package.Save();
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }
                }
                else
                {
                    // A template mismatch returns an empty list with both counts at zero and the
                    // error flag and message set.
                    rs.iserror = true;
                    rs.errormess = "Mẫu import dữ liệu không đúng. Vui lòng chọn đúng file mẫu.";
                    rs.iserror = true;
                    rs.errormess = "Mẫu import dữ liệu không đúng. Vui lòng chọn đúng file mẫu.";
                }
            }
            return rs;

        }
        //Download file excel mẫu

        [AllowAnonymous]
        [HttpGet]
        public async Task<HttpResponseMessage> GetFileTemplate()
        {

            // FileTemplatePath may be relative and is then mapped to a physical folder; the
            // workbook is edited in memory and sent back as bytes.
            var path = ConfigurationManager.AppSettings["FileTemplatePath"];
            var fileName = @"xulychatthai.xlsx";
            if (!Path.IsPathRooted(path))
            {
                path = HttpContext.Current.Server.MapPath(path);
            }
            var pathFile = Path.Combine(path, fileName);
            var comdvts = DMGiaService.DM_DonViTinh_XLCT();
            var comloaidvs = DMGiaService.DM_LoaiDV_XLCT();
            using (var package = new ExcelPackage(new FileInfo(pathFile)))
            {
                // Maps column numbers 1 to 6 to letters A to F for the note cells in row 3.
                Dictionary<int, string> alphs = new Dictionary<int, string> { { 1, "A" }, { 2, "B" }, { 3, "C" }, { 4, "D" }, { 5, "E" }, { 6, "F" } };
                var worksheet = package.Workbook.Worksheets[1];
                var ListData = package.Workbook.Worksheets.Add("ListData");
                // This is the marker GetData requires in D1 of the first sheet before it will
                // parse an upload.
                worksheet.Cells["D1"].Value = "XuLyChatThai";

                ListData.Hidden = eWorkSheetHidden.Hidden;


                // Columns 2 to 7 (B to G) of both sheets get width 40 and wrapped text.
                for (int i = 2; i < 8; i++)
                {
                    worksheet.Column(i).Style.WrapText = true;
                    worksheet.Column(i).Width = 40;
                    ListData.Column(i).Width = 40;
                    ListData.Column(i).Style.WrapText = true;
                }
                //<----Lấy danh sách đơn vị tính,loại dịch vụ------------------------------------------------------------------------
                for (int i = 1; i <= comloaidvs.Count() + 1; i++)
                {
                    // Row 1 holds a heading and rows 2 to Count+1 hold entry i-2. With three
                    // service types, the entries fill B2 to B4.
                    if (i == 1)
                    {
                        ListData.Cells["B" + i.ToString()].Value = "Danh sách vùng miền";
                        ValidateExcel.GetColor(ListData, ListData.Cells["B" + i.ToString()].Address);

                    }
                    else
                    {
                        ListData.Cells["B" + i.ToString()].Style.Locked = true;
                        ListData.Cells["B" + i.ToString()].Value = comloaidvs[i - 2].id.ToString() + '-' + comloaidvs[i - 2].text;
                    }

                }

                // This range spans ListData column B, the service-type entries, from row 2 to the
                // last entry row. It feeds the list validation on column B of the main sheet.
                var rangedvt = ListData.Name + '!' + ListData.Cells["$B$2"].Address + ":" + ListData.Cells["$B$" + (comloaidvs.Count() + 1).ToString()].Address;
                // The unit list is written to ListData column D using the same layout: heading in
                // row 1, entries below.
                for (int i = 1; i <= comdvts.Count() + 1; i++)
                {
                    if (i == 1)
                    {
                        ListData.Cells["D" + i.ToString()].Value = "Danh sách đơn vị tính";
                        ValidateExcel.GetColor(ListData, ListData.Cells["D" + i.ToString()].Address);

                    }
                    else
                    {
                        ListData.Cells["D" + i.ToString()].Style.Locked = true;
                        ListData.Cells["D" + i.ToString()].Value = comdvts[i - 2].id.ToString() + '-' + comdvts[i - 2].text;
                    }

                }
                // This range spans ListData column D, the unit entries, and feeds the list
                // validation on column D of the main sheet.
                var rangeloaidv = ListData.Name + '!' + ListData.Cells["$D$2"].Address + ":" + ListData.Cells["$D$" + (comdvts.Count() + 1).ToString()].Address;
                // Row 3 only receives cell notes on A3 to F3 and is skipped with continue. Rows 4
                // to 51 (48 rows) get validations, starting at the same row where GetData begins
                // reading.
                for (int i = 3; i < 52; i++)
                {
                    if (i == 3)
                    {
                        var commentLoaiDV = worksheet.Cells[(alphs[1] + i.ToString())];
                        worksheet.Comments.Add(commentLoaiDV, "Chỉ được phép nhập số, không cho phép nhập", "Admin:");

                        var commentNoiDungTongThu = worksheet.Cells[alphs[2] + i.ToString()];
                        worksheet.Comments.Add(commentNoiDungTongThu, "Chọn từ danh mục loại dịch vụ, không cho phép nhập", "Admin:");

                        var commentDVT = worksheet.Cells[alphs[3] + i.ToString()];
                        worksheet.Comments.Add(commentDVT, "Nhập text, chữ,số, kí tự đặc biệt", "Admin:");

                        var commentTyLe = worksheet.Cells[alphs[4] + i.ToString()];
                        worksheet.Comments.Add(commentTyLe, "Chọn từ danh mục loại đơn vị tính, không cho phép nhậ", "Admin:");

                        var commentGiaQD = worksheet.Cells[alphs[5] + i.ToString()];
                        worksheet.Comments.Add(commentGiaQD, "Chỉ được phép nhật số", "Admin:");

                        var commentGiaCK = worksheet.Cells[alphs[6] + i.ToString()];
                        worksheet.Comments.Add(commentGiaCK, "Chỉ được phép nhật số", "Admin:");

                        continue;
                    }
                    // The helper is called with kinds "text", "category" and "number" for the
                    // matching columns.
                    using (ExcelRange STT = worksheet.Cells["A" + i.ToString()])
                    {
                        ValidateExcel.GetDataValidation(worksheet, STT.Address, "text");
                    }

                    using (ExcelRange loaidv = worksheet.Cells["B" + i.ToString()])
                    {
                        // The list validation in stop style makes Excel refuse a value that is not
                        // in the referenced range. Its entries are the "id-text" strings that
                        // GetData splits back apart.
                        var validationDonViTinh = worksheet.DataValidations.AddListValidation(loaidv.Address);
                        validationDonViTinh.Formula.ExcelFormula = rangedvt;
                        validationDonViTinh.ShowErrorMessage = true;
                        validationDonViTinh.ErrorStyle = OfficeOpenXml.DataValidation.ExcelDataValidationWarningStyle.stop;
                        validationDonViTinh.Error = "Vui lòng chọn dữ liệu từ danh sách";
                        ValidateExcel.GetDataValidation(worksheet, loaidv.Address, "category");
                    }
                    using (ExcelRange noidungtong = worksheet.Cells["C" + i.ToString()])
                    {
                        ValidateExcel.GetDataValidation(worksheet, noidungtong.Address, "text");
                    }
                    using (ExcelRange dvt = worksheet.Cells["D" + i.ToString()])
                    {
                        // Column D is limited to the unit entries in ListData column D, again in
                        // stop style.
                        var validationDonViTinh = worksheet.DataValidations.AddListValidation(dvt.Address);
                        validationDonViTinh.Formula.ExcelFormula = rangeloaidv;
                        validationDonViTinh.ShowErrorMessage = true;
                        validationDonViTinh.ErrorStyle = OfficeOpenXml.DataValidation.ExcelDataValidationWarningStyle.stop;
                        validationDonViTinh.Error = "Vui lòng chọn dữ liệu từ danh sách";
                        ValidateExcel.GetDataValidation(worksheet, dvt.Address, "category");
                    }
                    using (ExcelRange giaqD = worksheet.Cells["E" + i.ToString()])
                    {
                        ValidateExcel.GetDataValidation(worksheet, giaqD.Address, "number");
                    }
                    using (ExcelRange giaCK = worksheet.Cells["F" + i.ToString()])
                    {
                        ValidateExcel.GetDataValidation(worksheet, giaCK.Address, "number");

                    }

                }
                // Both sheets are protected, and ListData is also hidden, so its lists stay in
                // place behind the validations.
                worksheet.Protection.IsProtected = true;
                ListData.Protection.IsProtected = true;

                // get filename
                string newFileName = "xulychatthai_Template_" + Guid.NewGuid() + @".xlsx";

                // The package is turned into a byte array before disposal, so the response stream
                // does not depend on the package.
                var stream = new System.IO.MemoryStream(package.GetAsByteArray());
                var result = Request.CreateResponse(HttpStatusCode.OK);
                result.Content = new StreamContent(stream);
                // The content is marked as an attachment with an octet-stream type, so the client
                // receives it as a download.
                result.Content.Headers.ContentDisposition = new ContentDispositionHeaderValue("attachment");
                result.Content.Headers.ContentDisposition.FileName = newFileName;
                result.Content.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream");
                package.Dispose();
                return result;
            }

        }


    }
}
