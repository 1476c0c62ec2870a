/*
 * Serves the HTTP endpoints for appraised price boards, which hold two kinds of detail rows: asset
 * rows (the TAISAN tables) and land or real-estate rows (the NDBDS tables). Create and update
 * calls each run one service method inside a service transaction. Detail reads choose the row
 * table by LOAI_TAI_SAN_ID and compute totals. Paged lookups filter on status fields and then bump
 * a shared access counter keyed "TDG". Template downloads stamp a marker cell (AQ1 = "TDG_TaiSan"
 * or C1 = "TDG_NDBDS") that the import parsers read back to pick a column layout, so the writers
 * and readers of a layout must change together. Imports save the upload, parse it into unsaved
 * rows with provisional IDs and counts, and write nothing to the database.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.CSDLGIA.Services.WebAPI.Authorization;
using ZALVATIA.CSDLGIA.Services.WebAPI.Base;
using ZALVATIA.CSDLGIA.Services.WebAPI.Models;
using ZALVATIA.Utils.Repository;
using Microsoft.Owin.Security.OAuth;
using OfficeOpenXml;
using OfficeOpenXml.DataValidation.Formulas.Contracts;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Configuration;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using System.Transactions;
using System.Web;
using System.Web.Http;
using AutoMapper;
using System.Data.Entity;
using System.Linq.Expressions;
using ZALVATIA.CSDLGIA.Services.GiaHangHoaDichVu;
using ZALVATIA.CSDLGIA.Services.Helper;
using ZALVATIA.CSDLGIA.Services.BangGiaQuyetDinh;
using ZALVATIA.CSDLGIA.Data.Dto.Common;
using ZALVATIA.CSDLGIA.Data.Dto.HeThong;
using ZALVATIA.CSDLGIA.Services.HeThong;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Controllers
{
    /// <summary>
    /// CustomAuthorize covers every action in the class. Actions marked AllowAnonymous still branch
    /// on CurrentUser.UserId being 0 to decide whether a unit-based clause is added to their
    /// filters.
    /// </summary>
    [CustomAuthorize]
    public class ThamDinhGiaController : BaseController
    {
        /// <summary>
        /// Used only for the access counter row whose LOAI_DICH_VU is "TDG", which every paged
        /// lookup below finds and then creates or updates.
        /// </summary>
        private readonly IThongKeTruyCapService _ThongKeTruyCapService;
        /// <summary>
        /// Handles the writes (create, update, approval) and the paged queries over the detail row
        /// tables, and also supplies the transactions that the write actions commit.
        /// </summary>
        private readonly IThamDinhGiaService _thamDinhGiaService;
        /// <summary>
        /// Reads the board header and its attached file by BANGGIA_QUYETDINH_ID for the detail
        /// endpoints.
        /// </summary>
        private readonly IBangGiaQuyetDinhService _bangGiaQuyetDinhService;
        /// <summary>
        /// Gives raw access to the CSDLGIA2Entities context, used for the direct table queries and
        /// the ID maximums in the import parsers. It is a different object from the Repository
        /// property inherited from BaseController, which some reads use instead.
        /// </summary>
        private readonly IRepository _repository;
        /// <summary>
        /// Supplies the district and commune lists, as DiaBanSelect items with id and text, for the
        /// NDBDS detail view and the NDBDS templates.
        /// </summary>
        private IDMDiaBanService _diaBanService;



        /// <summary>
        /// The constructor only stores its dependencies. The repository arrives as
        /// IRepository&lt;int&gt; and is kept through the non-generic IRepository field.
        /// </summary>
        public ThamDinhGiaController(IThamDinhGiaService thamDinhGiaService, IBangGiaQuyetDinhService bangGiaQuyetDinhService
                                                , IThongKeTruyCapService thongKeTruyCapService, IRepository<int> repository, IDMDiaBanService diaBanService)
        {
            _ThongKeTruyCapService = thongKeTruyCapService;
            _thamDinhGiaService = thamDinhGiaService;
            _bangGiaQuyetDinhService = bangGiaQuyetDinhService;
            _repository = repository;
            _diaBanService = diaBanService;
        }
        /// <summary>
        /// Returns a board header with its file and its rows, read through
        /// _thamDinhGiaService.Filter. Unlike GetThamDinhGiaById, it does not branch on
        /// LOAI_TAI_SAN_ID, does not attach location lists and does not compute totals.
        /// </summary>
        [HttpGet]
        public BangGiaQuyetDinhTDGFormDTO<ThamDinhGiaDTO> GetDichVuCongIchbyId(int id)
        {
            // The id must belong to an existing board, because result is dereferenced below
            // without a null check.
            var result = _bangGiaQuyetDinhService.Find<BangGiaQuyetDinhTDGFormDTO<ThamDinhGiaDTO>>(x => x.BANGGIA_QUYETDINH_ID == id);
            // The attached file is optional. When it is absent, DATA_FILE and TEN_FILE keep
            // whatever the header mapping produced.
            var bangGia = _bangGiaQuyetDinhService.Find<D_BANGGIA_FILE, FileDTO>(x => x.BANGGIA_QUYETDINH_ID == id);
            if (bangGia != null)
            {
                result.DATA_FILE = bangGia.DATA_FILE;
                result.TEN_FILE = bangGia.TEN_FILE;
            }
            // The key comes from the loaded header, not from the id argument. The query is
            // materialized with ToList so the DTO carries a plain list.
            result.ListBangGia = _thamDinhGiaService.Filter<ThamDinhGiaDTO>(x => x.BANGGIA_QUYETDINH_ID == result.BANGGIA_QUYETDINH_ID).ToList();

            return result;
        }


        /// <summary>
        /// Runs creation as one unit of work. Commit is reached only if CreateThamDinhGia returns
        /// normally. An exception leaves the using block without committing, and the transaction is
        /// disposed uncommitted.
        /// </summary>
        [HttpPost]
        public void CreateThamDinhGia(BangGiaQuyetDinhTDGFormDTO<ThamDinhGiaDTO> model)
        {
            using (var transaction = _thamDinhGiaService.BeginTransaction())
            {
                // The user id is read inside the transaction scope and handed to the service,
                // which records it with the created board.
                var userId = CurrentUser.UserId;
                _thamDinhGiaService.CreateThamDinhGia(userId, model);
                transaction.Commit();
            }
        }

        /// <summary>
        /// Same commit-or-dispose pattern as creation. The route id and the posted model go to the
        /// service together with the current user's id.
        /// </summary>
        [HttpPut]
        public void UpdateThamDinhGia(int id, BangGiaQuyetDinhTDGFormDTO<ThamDinhGiaDTO> model)
        {
            using (var transaction = _thamDinhGiaService.BeginTransaction())
            {
                var userId = CurrentUser.UserId;
                _thamDinhGiaService.UpdateThamDinhGia(id, model, userId);
                transaction.Commit();
            }
        }

        /// <summary>
        /// This approval variant differs from UpdateThamDinhGia only in the service method it
        /// calls. Both commit only when the service returns without throwing.
        /// </summary>
        [HttpPut]
        public void UpdateThamDinhGiaPheDuyet(int id, BangGiaQuyetDinhTDGFormDTO<ThamDinhGiaDTO> model)
        {
            using (var transaction = _thamDinhGiaService.BeginTransaction())
            {
                var userId = CurrentUser.UserId;
                _thamDinhGiaService.UpdateThamDinhGiaPheDuyet(id, model, userId);
                transaction.Commit();
            }
        }

        /// <summary>
        /// Builds the editable detail view of a board. LOAI_TAI_SAN_ID decides which detail table
        /// the rows come from. NDBDS rows also get district choices, and both totals are summed
        /// from the loaded rows.
        /// </summary>
        [HttpGet]
        public BangGiaQuyetDinhTDGFormDTO<ThamDinhGiaDTO> GetThamDinhGiaById(int id)
        {
            // The id must name an existing board, because result is dereferenced below.
            var result = _bangGiaQuyetDinhService.Find<BangGiaQuyetDinhTDGFormDTO<ThamDinhGiaDTO>>(x => x.BANGGIA_QUYETDINH_ID == id);
            var bangGia = _bangGiaQuyetDinhService.Find<D_BANGGIA_FILE, FileDTO>(x => x.BANGGIA_QUYETDINH_ID == id);
            var hop = Repository.Find<D_BANGGIA_QUYETDINH_TDG>(x => x.BANGGIA_QUYETDINH_ID == id);
            if (bangGia != null)
            {
                result.DATA_FILE = bangGia.DATA_FILE;
                result.TEN_FILE = bangGia.TEN_FILE;
            }
            // The direct context is used here so the entity rows can be mapped with the static
            // AutoMapper configuration instead of going through the service Filter.
            var context = _repository.GetDbContext<CSDLGIA2Entities>();

            // A value of 1 selects the asset table. Any other value, including null, falls through
            // to the NDBDS table.
            if (result.LOAI_TAI_SAN_ID == 1)
            {
                // Rows are loaded into memory with ToList, mapped to an array of ThamDinhGiaDTO,
                // and then turned back into a List, because ListBangGia is list-typed.
                result.ListBangGia = AutoMapper.Mapper.Map<ThamDinhGiaDTO[]>(context.D_DULIEU_BANGGIA_TDG_TAISAN.Where(x => x.BANGGIA_QUYETDINH_ID == result.BANGGIA_QUYETDINH_ID).ToList()).ToList();


            }
            else
            {
                result.ListBangGia = AutoMapper.Mapper.Map<ThamDinhGiaDTO[]>(context.D_DULIEU_BANGGIA_TDG_NDBDS.Where(x => x.BANGGIA_QUYETDINH_ID == result.BANGGIA_QUYETDINH_ID).ToList()).ToList();
                // Fetches every area whose MaDiaBanCha equals "27", the same parent filter the
                // NDBDS templates use. The result is sorted by display text before it is given to
                // the rows.
                var listMasPre = _diaBanService.Filter<C_DIA_BAN, DiaBanSelect>(x => x.MaDiaBanCha == "27");
                var listMas = listMasPre.OrderBy(x => x.text).ToList();



                // Every row receives a reference to the same listMas instance, not a copy, so a
                // change made through one row's Huyens is visible through all of them.
                foreach (var item in result.ListBangGia)
                {
                    if (listMas.Count() > 0)
                    {
                        item.Huyens = listMas;
                    }
                    else
                    {
                        // With no districts found, each row gets its own empty list, so Huyens is
                        // never null for the client.
                        item.Huyens = new List<DiaBanSelect>();
                    }
                    // Communes always start empty here. They are not loaded for the row's current
                    // district.
                    item.Xas = new List<DiaBanSelect>();
                }

            }
            // The names are easy to confuse: TONGCONG sums THANH_TIEN and TongCong sums DON_GIA.
            // For example, rows with DON_GIA 100 and 200 and THANH_TIEN 300 and 400 give TONGCONG
            // 700 and TongCong 300. GetThamDinhGiaPheDuyetById fills these two fields with
            // different sums.
            result.TONGCONG = result.ListBangGia.Sum(x => x.THANH_TIEN);
            result.TongCong = result.ListBangGia.Sum(x => x.DON_GIA);
            return result;
        }


        /// <summary>
        /// Public paged lookup over asset rows. It resolves the requested unit code to an id,
        /// queries through the service with a status filter, then counts the access under "TDG"
        /// before returning the page.
        /// </summary>
        [HttpPost, AllowAnonymous]
        public async Task<PagingResult<ThamDinhGiaTraCuuDTO>> GetPageTraCuuBangGiaTAISAN(PagingParams<ThamDinhGiaAdvanceSearch, D_DULIEU_BANGGIA_TDG_TAISAN, ThamDinhGiaTraCuuDTO> pagingParams)
        {
            PagingResult<ThamDinhGiaTraCuuDTO> result = new PagingResult<ThamDinhGiaTraCuuDTO>();
            // The search sends a unit code (MA_DON_VI), while the rows are filtered by DON_VI_ID.
            // The code is translated here, and the id is left unchanged when no unit matches.
            var maDonVi = _repository.Filter<C_DON_VI>(x => x.MA_DON_VI == pagingParams.Predicate.AdvanceSearchInfo.DON_VI).FirstOrDefault();
            if (maDonVi != null)
            {
                pagingParams.Predicate.AdvanceSearchInfo.DON_VI_ID = maDonVi.DON_VI_ID;
            }
            // A UserId of 0 takes the branch without any unit clause. The only filter is
            // TRANG_THAI_QD equal to 1.
            if (CurrentUser.UserId == 0)
            {
                // ToDtoPagingParams combines the caller's paging and search data with this extra
                // predicate over D_DULIEU_BANGGIA_TDG_TAISAN before GetPagedAsync runs it.
                result = await _thamDinhGiaService.GetPagedAsync<ThamDinhGiaTraCuuDTO>(pagingParams.ToDtoPagingParams(x => x.TRANG_THAI_QD == 1));
            }
            else
            {
                // DonViId of the signed-in user is captured in a local so the predicate expression
                // refers to a plain value.
                var donVi = CurrentUser.DonViId;
                result = await _thamDinhGiaService.GetPagedAsync<ThamDinhGiaTraCuuDTO>(pagingParams.ToDtoPagingParams(x => x.TRANG_THAI_QD == 1 || (x.TRANG_THAI_QD == 1 && x.DON_VI_ID == donVi)));

            }
            foreach (var item in result.Items)
            {

            }
            // The counter is updated after the page query, so a query that throws is not counted.
            // The first call creates the "TDG" row and later calls update it by its ID.
            var thongKe = _ThongKeTruyCapService.Find<TK_LUOT_TRUY_CAP, ThongKeTruyCapDTO>(x => x.LOAI_DICH_VU == "TDG");
            if (thongKe == null)
            {

                _ThongKeTruyCapService.CreateThongKeTruyCap("TDG", thongKe);
            }
            else
            {
                _ThongKeTruyCapService.UpdateThongKeTruyCap(thongKe.ID, thongKe);
            }



            return result;

        }
        /// <summary>
        /// Paged lookup over NDBDS rows with the same shape as the asset version. It does no
        /// unit-code translation and calls the GetPagedAsync overload that names the entity type
        /// explicitly.
        /// </summary>
        [HttpPost, AllowAnonymous]
        public async Task<PagingResult<ThamDinhGiaTraCuuDTO>> GetPageTraCuuBangGiaNDBDS(PagingParams<ThamDinhGiaAdvanceSearch, D_DULIEU_BANGGIA_TDG_NDBDS, ThamDinhGiaTraCuuDTO> pagingParams)
        {
            PagingResult<ThamDinhGiaTraCuuDTO> result = new PagingResult<ThamDinhGiaTraCuuDTO>();

            if (CurrentUser.UserId == 0)
            {
                // The explicit D_DULIEU_BANGGIA_TDG_NDBDS type argument tells the service which
                // table to page, because the DTO type alone matches both asset and NDBDS lookups.
                result = await _thamDinhGiaService.GetPagedAsync<D_DULIEU_BANGGIA_TDG_NDBDS, ThamDinhGiaTraCuuDTO>(pagingParams.ToDtoPagingParams(x => x.TRANG_THAI_QD == 1));
            }
            else
            {
                // The current user's unit id is captured for the predicate in the next statement.
                var donVi = CurrentUser.DonViId;
                result = await _thamDinhGiaService.GetPagedAsync<D_DULIEU_BANGGIA_TDG_NDBDS, ThamDinhGiaTraCuuDTO>(pagingParams.ToDtoPagingParams(x => x.TRANG_THAI_QD == 1 || (x.TRANG_THAI_QD == 1 && x.ID == donVi)));

            }
            foreach (var add in result.Items)
            {

            }
            // Shares the same "TDG" counter row as the asset lookup, so both lookups add to one
            // total.
            var thongKe = _ThongKeTruyCapService.Find<TK_LUOT_TRUY_CAP, ThongKeTruyCapDTO>(x => x.LOAI_DICH_VU == "TDG");
            if (thongKe == null)
            {

                _ThongKeTruyCapService.CreateThongKeTruyCap("TDG", thongKe);
            }
            else
            {
                _ThongKeTruyCapService.UpdateThongKeTruyCap(thongKe.ID, thongKe);
            }

            return result;

        }
        /// <summary>
        /// Saves the uploaded file, rebuilds its full path and parses it with GetData. The returned
        /// rows are for preview only and nothing is inserted. The result is null when the workbook
        /// carries neither template marker.
        /// </summary>
        [HttpPost]
        public async Task<DataPriceConfigurationDTO<ThamDinhGiaDTO>> GetDataFromFileImport(BangGiaQuyetDinhTDGFormDTO<ThamDinhGiaDTO> model)
        {
            DataPriceConfigurationDTO<ThamDinhGiaDTO> DataPriceConfiguration = new DataPriceConfigurationDTO<ThamDinhGiaDTO>();
            var tenTemplate = string.Empty;
            // SaveFile writes the uploaded data and returns the stored file name. Only that name
            // is used afterwards, joined to the configured upload folder.
            var fileNameToSave = FileHelper.SaveFile(model.DATA_FILE_IMPORT, model.TEN_FILE_IMPORT);
            string folderPath = ConfigurationManager.AppSettings["FileUploadPath"];
            // A relative FileUploadPath is resolved against the web application through
            // Server.MapPath. This depends on HttpContext.Current, so the action must run on a
            // request thread that has a context.
            if (!Path.IsPathRooted(folderPath))
            {
                folderPath = HttpContext.Current.Server.MapPath(folderPath);

            }
            var filePath = Path.Combine(folderPath, fileNameToSave);
            var lisData = await GetData(filePath);
            return lisData;

        }

        /// <summary>
        /// NonAction stops Web API from routing requests to this helper. It is reached only through
        /// GetDataFromFileImport.
        /// </summary>
        [NonAction]
        public async Task<DataPriceConfigurationDTO<ThamDinhGiaDTO>> GetData(string filePath)
        {
            DataPriceConfigurationDTO<ThamDinhGiaDTO> DataPriceConfiguration = new DataPriceConfigurationDTO<ThamDinhGiaDTO>();
            // The list is created before parsing, so a workbook that has the marker but no data
            // rows returns an empty list with zero counts.
            DataPriceConfiguration.ListDataPriceConfiguration = new List<ThamDinhGiaDTO>();
            using (ExcelPackage package = new ExcelPackage(new FileInfo(filePath)))
            {
                // Reads the worksheet at index 1, the same index the template methods write their
                // marker to.
                ExcelWorksheet worksheet = package.Workbook.Worksheets[1];


                // AQ1 holding "TDG_TaiSan" selects the asset layout: B name, C technical features,
                // D origin, E unit, F quantity, G unit price, H amount. Both asset templates write
                // this marker.
                if (worksheet.Cells["AQ1"].Value != null && worksheet.Cells["AQ1"].Value.ToString().Trim() != "" && worksheet.Cells["AQ1"].Value.ToString().Trim().Equals("TDG_TaiSan"))
                {
                    var context = _repository.GetDbContext<CSDLGIA2Entities>();
                    int c = 0;
                    // c is the current largest DULIEU_BANGGIA_ID, or 0 for an empty table. The
                    // nullable cast lets Max return null on no rows instead of throwing.
                    c = context.D_DULIEU_BANGGIA_TDG_TAISAN.Select(x => (int?)x.DULIEU_BANGGIA_ID).Max() ?? 0;
                    try
                    {
                        // Data starts at row 4. The rows above it hold the template headers and
                        // the row-3 cell notes.
                        var row = 4;
                        // Reading stops at the first row whose column B value is null, so a blank
                        // name cell ends the import even if rows below it hold data.
                        while (worksheet.Cells[row, 2].Value != null)
                        {
                            // A fresh DTO per row keeps the isError flag of one row from carrying
                            // over to the next.
                            ThamDinhGiaDTO item = new ThamDinhGiaDTO();
                            try
                            {

                                // Each field is assigned only when its cell is non-blank after
                                // trimming. Blank cells leave the DTO defaults and do not mark the
                                // row as an error.
                                if (worksheet.Cells[row, 2].Value != null && worksheet.Cells[row, 2].Value.ToString().Trim() != "")
                                {
                                    try { item.TEN_TAI_SAN = worksheet.Cells[row, 2].Value.ToString().Trim(); } catch { item.isError = true; }
                                }
                                if (worksheet.Cells[row, 3].Value != null && worksheet.Cells[row, 3].Value.ToString().Trim() != "")
                                {
                                    try { item.DACDIEM_KTKT = worksheet.Cells[row, 3].Value.ToString().Trim(); } catch { item.isError = true; }
                                }
                                if (worksheet.Cells[row, 4].Value != null && worksheet.Cells[row, 4].Value.ToString().Trim() != "")
                                {
                                    try { item.XUAT_XU = worksheet.Cells[row, 4].Value.ToString().Trim(); } catch { item.isError = true; }
                                }
                                if (worksheet.Cells[row, 5].Value != null && worksheet.Cells[row, 5].Value.ToString().Trim() != "")
                                {
                                    try { item.DON_VI_TINH = worksheet.Cells[row, 5].Value.ToString().Trim(); } catch { item.isError = true; }
                                }
                                if (worksheet.Cells[row, 6].Value != null && worksheet.Cells[row, 6].Value.ToString().Trim() != "")
                                {
                                    // Quantity must parse as a whole number. A value such as
                                    // "12.5" or "abc" makes Convert.ToInt32 throw, which sets
                                    // isError, and the row is still kept.
                                    try { item.SO_LUONG = Convert.ToInt32(worksheet.Cells[row, 6].Value.ToString().Trim()); } catch { item.isError = true; }
                                }
                                if (worksheet.Cells[row, 7].Value != null && worksheet.Cells[row, 7].Value.ToString().Trim() != "")
                                {
                                    // Decimal parsing uses the server's current culture, so the
                                    // accepted decimal and group separators follow the server's
                                    // settings.
                                    try { item.DON_GIA = Convert.ToDecimal(worksheet.Cells[row, 7].Value.ToString().Trim()); } catch { item.isError = true; }
                                }
                                if (worksheet.Cells[row, 8].Value != null && worksheet.Cells[row, 8].Value.ToString().Trim() != "")
                                {
                                    try { item.THANH_TIEN = Convert.ToDecimal(worksheet.Cells[row, 8].Value.ToString().Trim()); } catch { item.isError = true; }
                                }

                                // The provisional id follows on from the table maximum. For
                                // example, with c = 120, row 4 gets 121 and row 5 gets 122.
                                item.DULIEU_BANGGIA_ID = c + row - 3;
                                // soBanGhi counts only the rows that parsed cleanly. Rows with
                                // errors are still added to the list so the client can show them.
                                if (!item.isError)
                                {
                                    DataPriceConfiguration.soBanGhi += 1;
                                }
                                DataPriceConfiguration.ListDataPriceConfiguration.Add(item);
                                row += 1;

                            }
                            catch (Exception)
                            {
                                // If any step outside the per-cell try blocks throws, the row is
                                // still added, flagged as an error, and row is advanced so the
                                // loop keeps going.
                                item.isError = true;
                                DataPriceConfiguration.ListDataPriceConfiguration.Add(item);
                                row += 1;

                            }

                        }
                        // Counts every row read, with or without errors. If rows 4 through 9 are
                        // filled, row ends at 10 and tongSoBanGhi is 6.
                        DataPriceConfiguration.tongSoBanGhi = row - 4;
                        package.Save();
                        return DataPriceConfiguration;
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }

                }
                else if (worksheet.Cells["C1"].Value != null && worksheet.Cells["C1"].Value.ToString().Trim() != "" && worksheet.Cells["C1"].Value.ToString().Trim().Equals("TDG_NDBDS"))
                {
                    var context = _repository.GetDbContext<CSDLGIA2Entities>();
                    int c = 0;
                    // Same provisional id base as the asset branch, taken from the NDBDS table
                    // instead.
                    c = context.D_DULIEU_BANGGIA_TDG_NDBDS.Select(x => (int?)x.DULIEU_BANGGIA_ID).Max() ?? 0;
                    try
                    {
                        var row = 4;
                        while (worksheet.Cells[row, 2].Value != null)
                        {
                            ThamDinhGiaDTO item = new ThamDinhGiaDTO();
                            try
                            {

                                if (worksheet.Cells[row, 2].Value != null && worksheet.Cells[row, 2].Value.ToString().Trim() != "")
                                {
                                    try { item.TEN_TAI_SAN = worksheet.Cells[row, 2].Value.ToString().Trim(); } catch { item.isError = true; }
                                }
                                if (worksheet.Cells[row, 3].Value != null && worksheet.Cells[row, 3].Value.ToString().Trim() != "")
                                {
                                    try { item.DIA_CHI = worksheet.Cells[row, 3].Value.ToString().Trim(); } catch { item.isError = true; }
                                }
                                if (worksheet.Cells[row, 4].Value != null && worksheet.Cells[row, 4].Value.ToString().Trim() != "")
                                {
                                    try
                                    {
                                        // District cells hold "code-name" entries from the hidden
                                        // list sheet, and only the text before the first '-' is
                                        // kept. For example, "123-Name" becomes "123". A cell
                                        // without '-' is kept whole.
                                        string[] huyen = worksheet.Cells[row, 4].Value.ToString().Trim().Split('-');
                                        item.QUAN_HUYEN = huyen[0].ToString();
                                    }
                                    catch
                                    {
                                        item.isError = true;
                                    }
                                }
                                if (worksheet.Cells[row, 5].Value != null && worksheet.Cells[row, 5].Value.ToString().Trim() != "")
                                {
                                    try
                                    {
                                        // Commune cells use the same "code-name" format and are
                                        // cut at the first '-' in the same way.
                                        string[] xa = worksheet.Cells[row, 5].Value.ToString().Trim().Split('-');
                                        item.XA_PHUONG = xa[0].ToString();
                                    }
                                    catch
                                    {
                                        item.isError = true;
                                    }
                                }
                                if (worksheet.Cells[row, 6].Value != null && worksheet.Cells[row, 6].Value.ToString().Trim() != "")
                                {
                                    try { item.DON_GIA = Convert.ToDecimal(worksheet.Cells[row, 6].Value.ToString().Trim()); } catch { item.isError = true; }
                                }
                                // Empty Huyens and Xas lists give the client non-null collections,
                                // matching the shape that GetThamDinhGiaById returns.
                                item.Huyens = new List<DiaBanSelect>();
                                item.Xas = new List<DiaBanSelect>();
                                item.DULIEU_BANGGIA_ID = c + row - 3;
                                if (!item.isError)
                                {
                                    DataPriceConfiguration.soBanGhi += 1;
                                }

                                DataPriceConfiguration.ListDataPriceConfiguration.Add(item);
                                row += 1;

                            }
                            catch (Exception)
                            {
                                item.isError = true;
                                DataPriceConfiguration.ListDataPriceConfiguration.Add(item);
                                row += 1;

                            }

                        }
                        // The totals follow the same rules as the asset branch: soBanGhi counts
                        // clean rows and tongSoBanGhi counts every row read.
                        DataPriceConfiguration.tongSoBanGhi = row - 4;
                        package.Save();
                        return DataPriceConfiguration;
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }
                }
            }
            // Reached when neither marker matches, so callers receive null instead of an empty
            // result.
            return null;




        }
        #region Template
        /// <summary>
        /// Streams the asset template with the "TDG_TaiSan" marker, a note on each row-3 header
        /// cell and number validations on the F, G and H input cells. GetData later parses those
        /// columns as quantity, unit price and amount.
        /// </summary>
        [HttpGet, AllowAnonymous]
        public async Task<HttpResponseMessage> GetFileTemplateTaiSan()
        {
            // A relative FileTemplatePath is mapped through the web application, the same way as
            // the upload path.
            string folderPath = ConfigurationManager.AppSettings["FileTemplatePath"];
            var filePath = "thamdinhgiaTaiSan.xlsx";
            if (!Path.IsPathRooted(folderPath))
            {
                folderPath = HttpContext.Current.Server.MapPath(folderPath);

            }
            var pathFile = Path.Combine(folderPath, filePath);
            // The template is loaded into memory and never saved back, so the edits below reach
            // only the returned copy.
            using (ExcelPackage package = new ExcelPackage(new FileInfo(pathFile)))
            {
                // Maps column numbers to letters for placing the row-3 notes. Keys 1 to 7 are
                // used, so column H gets no note.
                var dicts = new Dictionary<int, string>() { { 1, "A" }, { 2, "B" }, { 3, "C" }, { 4, "D" }, { 5, "E" }, { 6, "F" }, { 7, "G" }, { 8, "H" } };
                ExcelWorksheet worksheet = package.Workbook.Worksheets[1];

                // The marker cell that GetData and GetDataPheDuyet look for. Changing its address
                // or text breaks the recognition of uploads.
                worksheet.Cells["AQ1"].Value = "TDG_TaiSan";
                // Row 3 takes the header notes, and rows 4 through 52 inclusive, 49 rows in all,
                // take input validation.
                for (var i = 3; i <= 52; i++)
                {
                    if (i == 3)
                    {
                        var cellCommentTEN_TAI_SAN = worksheet.Cells[dicts[1] + i.ToString()];
                        worksheet.Comments.Add(cellCommentTEN_TAI_SAN, "Chỉ được phép nhập số", "Admin");

                        var cellCommentDACDIEM_KTKT = worksheet.Cells[dicts[2] + i.ToString()];
                        worksheet.Comments.Add(cellCommentDACDIEM_KTKT, "Chỉ được phép nhập dữ liệu", "Admin");

                        var cellCommentXUAT_XU = worksheet.Cells[dicts[3] + i.ToString()];
                        worksheet.Comments.Add(cellCommentXUAT_XU, "Chỉ được phép nhập dữ liệu", "Admin");

                        var cellCommentDON_VI_TINH = worksheet.Cells[dicts[4] + i.ToString()];
                        worksheet.Comments.Add(cellCommentDON_VI_TINH, "Chỉ được phép nhập dữ liệu", "Admin");

                        var cellCommentSO_LUONG = worksheet.Cells[dicts[5] + i.ToString()];
                        worksheet.Comments.Add(cellCommentSO_LUONG, "Chỉ được phép nhập dữ liệu", "Admin");

                        var cellCommentDON_GIA = worksheet.Cells[dicts[6] + i.ToString()];
                        worksheet.Comments.Add(cellCommentDON_GIA, "Chỉ được phép nhập số", "Admin");

                        var cellCommentTHANH_TIEN = worksheet.Cells[dicts[7] + i.ToString()];
                        worksheet.Comments.Add(cellCommentTHANH_TIEN, "Chỉ được phép nhập số", "Admin");

                    }
                    else
                    {
                        using (var cellTEN_TAI_SAN = worksheet.Cells["F" + i.ToString()])
                        {

                            // Column F is the quantity column that GetData reads with
                            // Convert.ToInt32, so it gets the whole-number validation kind.
                            ValidateExcel.GetDataValidation(worksheet, cellTEN_TAI_SAN.Address, "numberInt");
                        }
                        using (var cellSO_LUONG = worksheet.Cells["G" + i.ToString()])
                        {

                            // Columns G and H are the unit price and amount columns that GetData
                            // reads as decimals.
                            ValidateExcel.GetDataValidation(worksheet, cellSO_LUONG.Address, "number");
                        }
                        using (var cellDON_GIA = worksheet.Cells["H" + i.ToString()])
                        {

                            ValidateExcel.GetDataValidation(worksheet, cellDON_GIA.Address, "number");
                        }
                    }
                }

                // The Guid suffix gives every download a distinct file name.
                string excelName = $"ThamDinhGia_Template_TaiSan{Guid.NewGuid().ToString()}.xlsx";

                // GetAsByteArray serializes the in-memory package with its edits. The stream wraps
                // those bytes, so it does not depend on the package after disposal.
                var stream = new MemoryStream(package.GetAsByteArray());

                var response = Request.CreateResponse(HttpStatusCode.OK);
                response.Content = new StreamContent(stream);
                // An "attachment" disposition with an octet-stream type makes the client save the
                // workbook as a file under excelName.
                response.Content.Headers.ContentDisposition = new ContentDispositionHeaderValue("attachment");
                response.Content.Headers.ContentDisposition.FileName = excelName;
                response.Content.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream");

                package.Dispose();
                return response;
            }

        }
        /// <summary>
        /// Builds the NDBDS template. It writes the district and commune names into a hidden
        /// "ListData" sheet, then adds drop-down validations on columns D and E that point at those
        /// ranges, so the cells hold "code-name" text that the import splits.
        /// </summary>
        [HttpGet, AllowAnonymous]
        public async Task<HttpResponseMessage> GetFileTemplateNhaDatBDS()
        {
            string folderPath = ConfigurationManager.AppSettings["FileTemplatePath"];
            var filePath = "thamdinhgiaNDBDS.xlsx";
            if (!Path.IsPathRooted(folderPath))
            {
                folderPath = HttpContext.Current.Server.MapPath(folderPath);

            }
            var pathFile = Path.Combine(folderPath, filePath);
            // Districts are areas whose MaDiaBanCha is "27", sorted by display text so the
            // drop-down appears in alphabetical order.
            var listHuyen = await _diaBanService.Filter<C_DIA_BAN, DiaBanSelect>(x => x.MaDiaBanCha == "27").OrderBy(x => x.text).ToListAsync();
            var listMas = listHuyen.Select(y => y.id).ToList();
            // Communes are every area whose parent is one of those districts. The Contains call
            // over the id list becomes an IN filter, so the commune drop-down is not narrowed by
            // the district chosen in a row.
            var listXa = await _diaBanService.Filter<C_DIA_BAN, DiaBanSelect>(x => listMas.Contains(x.MaDiaBanCha)).OrderBy(x => x.text).ToListAsync();

            using (ExcelPackage package = new ExcelPackage(new FileInfo(pathFile)))
            {
                var dicts = new Dictionary<int, string>() { { 1, "A" }, { 2, "B" }, { 3, "C" }, { 4, "D" }, { 5, "E" }, { 6, "F" } };
                ExcelWorksheet worksheet = package.Workbook.Worksheets[1];
                // Adding a sheet whose name already exists throws in EPPlus, so the template file
                // must not already contain a sheet named "ListData".
                ExcelWorksheet valueWorkSheet = package.Workbook.Worksheets.Add("ListData");

                worksheet.Cells["C1"].Value = "TDG_NDBDS";
                // The list sheet is hidden but still readable by the validation formulas that
                // reference it.
                valueWorkSheet.Hidden = eWorkSheetHidden.Hidden;
                // Columns B through G (2 to 7) on both sheets get width 40 and wrapped text so
                // that long place names stay readable.
                for (var col = 2; col < 8; col++)
                {
                    worksheet.Column(col).Style.WrapText = true;
                    worksheet.Column(col).Width = 40;
                    valueWorkSheet.Column(col).Width = 40;
                    valueWorkSheet.Column(col).Style.WrapText = true;
                }
                // Row 1 takes the heading and rows 2 through count+1 take the entries, hence
                // listHuyen[j - 2]. With 3 districts, B1 is the heading and B2 to B4 are the
                // entries.
                for (var j = 1; j <= listHuyen.Count() + 1; j++)
                {
                    if (j == 1)
                    {
                        valueWorkSheet.Cells["B" + j.ToString()].Value = "Danh sách quận/huyện";
                        ValidateExcel.GetColor(valueWorkSheet, valueWorkSheet.Cells["B" + j.ToString()].Address);
                    }
                    else
                    {
                        valueWorkSheet.Cells["B" + j.ToString()].Style.Locked = true;
                        // Each entry is written as id + "-" + text, which is the format the NDBDS
                        // import cuts at the first '-'.
                        valueWorkSheet.Cells["B" + j.ToString()].Value = listHuyen[j - 2].id + "-" + listHuyen[j - 2].text;
                    }
                }
                // The source reference spans B2 to B(count+1) on the list sheet. With 3 districts
                // it ends at row 4. With none, the end row is 1, above the start.
                var sourceHuyen = valueWorkSheet.Name + "!" + valueWorkSheet.Cells["$B$2"].Address + ":" + valueWorkSheet.Cells["$B$" + (listHuyen.Count() + 1).ToString()].Address;
                for (var j = 1; j <= listXa.Count() + 1; j++)
                {
                    if (j == 1)
                    {
                        valueWorkSheet.Cells["E" + j.ToString()].Value = "Danh sách xã/phường";
                        ValidateExcel.GetColor(valueWorkSheet, valueWorkSheet.Cells["E" + j.ToString()].Address);
                    }
                    else
                    {
                        valueWorkSheet.Cells["E" + j.ToString()].Style.Locked = true;
                        valueWorkSheet.Cells["E" + j.ToString()].Value = listXa[j - 2].id + "-" + listXa[j - 2].text;
                    }
                }
                // Same range construction for communes, in column E of the list sheet.
                var sourceXa = valueWorkSheet.Name + "!" + valueWorkSheet.Cells["$E$2"].Address + ":" + valueWorkSheet.Cells["$E$" + (listXa.Count() + 1).ToString()].Address;

                // This loop stops before 52, so the validated rows are 4 through 51, one fewer
                // than in the asset template.
                for (var i = 3; i < 52; i++)
                {
                    if (i == 3)
                    {
                        var cellCommentTEN_TAI_SAN = worksheet.Cells[dicts[1] + i.ToString()];
                        worksheet.Comments.Add(cellCommentTEN_TAI_SAN, "Chỉ được phép nhập số, không cho phép nhập", "Admin:");

                        var cellCommentDIA_CHI = worksheet.Cells[dicts[2] + i.ToString()];
                        worksheet.Comments.Add(cellCommentDIA_CHI, "Nhập text, chữ,số, kí tự đặc biệt", "Admin:");

                        var cellCommentDACDIEM_KTKT = worksheet.Cells[dicts[3] + i.ToString()];
                        worksheet.Comments.Add(cellCommentDACDIEM_KTKT, "Nhập text, chữ,số, kí tự đặc biệt", "Admin:");

                        var cellCommentQUAN_HUYEN = worksheet.Cells[dicts[4] + i.ToString()];
                        worksheet.Comments.Add(cellCommentQUAN_HUYEN, "Chọn từ danh mục huyện, không cho phép nhập", "Admin:");

                        var cellCommentXA_PHUONG = worksheet.Cells[dicts[5] + i.ToString()];
                        worksheet.Comments.Add(cellCommentXA_PHUONG, "Chọn từ danh mục xã, không cho phép nhập", "Admin:");

                        var cellCommentDON_GIA = worksheet.Cells[dicts[6] + i.ToString()];
                        worksheet.Comments.Add(cellCommentDON_GIA, "Chỉ được phép nhập số", "Admin:");
                    }
                    else
                    {
                        using (var cellTEN_TAI_SAN = worksheet.Cells["A" + i.ToString()])
                        {

                            ValidateExcel.GetDataValidation(worksheet, cellTEN_TAI_SAN.Address, "text");
                        }

                        using (var cellDIA_CHI = worksheet.Cells["B" + i.ToString()])
                        {

                            ValidateExcel.GetDataValidation(worksheet, cellDIA_CHI.Address, "text");
                        }

                        using (var cellDACDIEM_KTKT = worksheet.Cells["C" + i.ToString()])
                        {

                            ValidateExcel.GetDataValidation(worksheet, cellDACDIEM_KTKT.Address, "text");
                        }

                        using (var cellXUAT_XU = worksheet.Cells["D" + i.ToString()])
                        {
                            // A list validation ties column D to the district range. The stop
                            // style rejects any value that is not in the list.
                            var validation = worksheet.DataValidations.AddListValidation(cellXUAT_XU.Address);
                            validation.Formula.ExcelFormula = sourceHuyen;
                            validation.ShowErrorMessage = true;
                            validation.ErrorStyle = OfficeOpenXml.DataValidation.ExcelDataValidationWarningStyle.stop;
                            validation.Error = "Vui lòng chọn dữ liệu từ danh sách";

                            // ValidateExcel.GetDataValidation is also applied to the same address
                            // with the "category" kind, after the list validation has been added.
                            ValidateExcel.GetDataValidation(worksheet, cellXUAT_XU.Address, "category");
                        }

                        using (var cellDON_VI_TINH = worksheet.Cells["E" + i.ToString()])
                        {
                            // Column E gets the same kind of list, drawn from the full commune
                            // range.
                            var validation1 = worksheet.DataValidations.AddListValidation(cellDON_VI_TINH.Address);
                            validation1.Formula.ExcelFormula = sourceXa;
                            validation1.ShowErrorMessage = true;
                            validation1.ErrorStyle = OfficeOpenXml.DataValidation.ExcelDataValidationWarningStyle.stop;
                            validation1.Error = "Vui lòng chọn dữ liệu từ danh sách";

                            ValidateExcel.GetDataValidation(worksheet, cellDON_VI_TINH.Address, "category");
                        }
                        using (var cellSO_LUONG = worksheet.Cells["F" + i.ToString()])
                        {

                            // Column F is the unit-price column that the NDBDS import reads as a
                            // decimal.
                            ValidateExcel.GetDataValidation(worksheet, cellSO_LUONG.Address, "number");
                        }
                    }
                }

                // Protection is switched on for both sheets after all edits are made. Which cells
                // stay editable depends on each cell's Locked style, either from the template or
                // as set above.
                worksheet.Protection.IsProtected = true;
                valueWorkSheet.Protection.IsProtected = true;
                string excelName = $"ThamDinhGia_Template_NhaDatBDS{Guid.NewGuid().ToString()}.xlsx";

                var stream = new MemoryStream(package.GetAsByteArray());

                var response = Request.CreateResponse(HttpStatusCode.OK);
                response.Content = new StreamContent(stream);
                response.Content.Headers.ContentDisposition = new ContentDispositionHeaderValue("attachment");
                response.Content.Headers.ContentDisposition.FileName = excelName;
                response.Content.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream");

                package.Dispose();
                return response;
            }

        }


        #endregion
        /// <summary>
        /// Returns the active asset types (TRANG_THAI of 1) as select items. The query runs
        /// asynchronously through ToListAsync.
        /// </summary>
        [HttpGet, AllowAnonymous]
        public async Task<List<Select2ItemData>> GetAllTaiSan()
        {

            // OrderBy with a constant key imposes no real order, so the items arrive in whatever
            // order the database returns them.
            var result = _thamDinhGiaService.Filter<C_LOAI_TAI_SAN, Select2ItemData>(
                x => x.TRANG_THAI == 1)
                .OrderBy(x => true)
                .ToListAsync();


            return await result;
        }
        /// <summary>
        /// Same query as GetAllTaiSan, run against the asset group table C_NHOM_TAI_SAN.
        /// </summary>
        [HttpGet, AllowAnonymous]
        public async Task<List<Select2ItemData>> GetAllNhomTaiSan()
        {

            var result = _thamDinhGiaService.Filter<C_NHOM_TAI_SAN, Select2ItemData>(
                x => x.TRANG_THAI == 1)
                .OrderBy(x => true)
                .ToListAsync();


            return await result;
        }


        /// <summary>
        /// Builds the approval view. Unit, type and appraisal fields come from the header tables,
        /// and the rows are loaded by type. Each total pairs the original figure with the appraised
        /// figure: THANH_TIEN and THANH_TIEN_TD for assets, DON_GIA and DON_GIA_TD for land.
        /// </summary>
        [HttpGet]
        public BangGiaQuyetDinhTDGFormDTO<ThamDinhGiaDTO> GetThamDinhGiaPheDuyetById(int id)
        {
            var context = _repository.GetDbContext<CSDLGIA2Entities>();
            // The id must belong to an existing board, because result is written to below without
            // a null check.
            var result = _bangGiaQuyetDinhService.Find<BangGiaQuyetDinhTDGFormDTO<ThamDinhGiaDTO>>(x => x.BANGGIA_QUYETDINH_ID == id);
            var bangGia = _bangGiaQuyetDinhService.Find<D_BANGGIA_FILE, FileDTO>(x => x.BANGGIA_QUYETDINH_ID == id);
            // This row holds the appraisal details: time, purpose, document number, deadline and
            // status.
            var trangThai = Repository.Find<D_BANGGIA_QUYETDINH_TDG>(x => x.BANGGIA_QUYETDINH_ID == id);
            // Reads the base header directly for its unit, through the C_DON_VI navigation, and
            // for its LOAI_TAI_SAN_ID.
            var donVi = context.D_BANGGIA_QUYETDINH.Where(x => x.BANGGIA_QUYETDINH_ID == id).FirstOrDefault();

            // Each field copy falls back to null when its source row or navigation is missing, so
            // a board without these rows still returns.
            result.TEN_DON_VI = donVi != null ? donVi.C_DON_VI != null ? donVi.C_DON_VI.TEN_DON_VI : null : null;
            // LOAI_TAI_SAN_ID is overwritten from the header table, and the branch below depends
            // on it. A null value selects the NDBDS path.
            result.LOAI_TAI_SAN_ID = donVi != null ? donVi.LOAI_TAI_SAN_ID : null;
            result.THOIDIEM_THAMDINH = trangThai != null ? trangThai.THOIDIEM_THAMDINH : null;
            result.MUC_DICH_TD = trangThai != null ? trangThai.MUC_DICH_TDG : null;
            result.SO_VB_TD = trangThai != null ? trangThai.SO_VAN_BAN_TDG : null;
            result.THOI_HAN = trangThai != null ? trangThai.THOI_HAN_TDG : null;
            result.TRANG_THAI_TDG = trangThai != null ? trangThai.TRANG_THAI : null;
            result.DON_VI_DE_NGHI = donVi != null ? donVi.DON_VI_ID : null;
            if (bangGia != null)
            {
                result.DATA_FILE = bangGia.DATA_FILE;
                result.TEN_FILE = bangGia.TEN_FILE;
            }


            if (result.LOAI_TAI_SAN_ID == 1)
            {
                result.ListBangGia = AutoMapper.Mapper.Map<ThamDinhGiaDTO[]>(context.D_DULIEU_BANGGIA_TDG_TAISAN.Where(x => x.BANGGIA_QUYETDINH_ID == result.BANGGIA_QUYETDINH_ID).ToList()).ToList();



                // For assets, TongCong is the sum of the original amounts and TONGCONG the sum of
                // the appraised amounts. For example, 1,000 and 500 give TongCong 1,500, and 1,200
                // and 450 give TONGCONG 1,650.
                result.TongCong = result.ListBangGia.Sum(x => x.THANH_TIEN);
                result.TONGCONG = result.ListBangGia.Sum(x => x.THANH_TIEN_TD);
                foreach (var item in result.ListBangGia)
                {
                    // A signed difference per row: appraised amount minus original. Using the
                    // numbers above, the rows get 200 and -50.
                    item.SO_TIEN_CHENH_LECH = item.THANH_TIEN_TD - item.THANH_TIEN;

                }
            }
            else
            {
                result.ListBangGia = AutoMapper.Mapper.Map<ThamDinhGiaDTO[]>(context.D_DULIEU_BANGGIA_TDG_NDBDS.Where(x => x.BANGGIA_QUYETDINH_ID == result.BANGGIA_QUYETDINH_ID).ToList()).ToList();


                foreach (var item in result.ListBangGia)
                {
                    // A district name is looked up only when a code is present. Each lookup is a
                    // separate query, one per row.
                    if (!string.IsNullOrEmpty(item.QUAN_HUYEN))
                    {
                        // The code must match a CAP 1 area, because TEN_DIA_BAN is read from the
                        // result without a null check.
                        item.TEN_QUAN_HUYEN = Repository.Find<C_DIA_BAN>(x => x.MA_HUYEN == item.QUAN_HUYEN && x.CAP == 1).TEN_DIA_BAN;
                    }

                    if (!string.IsNullOrEmpty(item.XA_PHUONG))
                    {
                        // Communes are matched on MA_XA at CAP 2, under the same requirement that
                        // a match exists.
                        item.TEN_XA_PHUONG = Repository.Find<C_DIA_BAN>(x => x.MA_XA == item.XA_PHUONG && x.CAP == 2).TEN_DIA_BAN;
                    }
                }
                // For land rows the totals use unit prices: TongCong is the sum of DON_GIA and
                // TONGCONG the sum of DON_GIA_TD.
                result.TongCong = result.ListBangGia.Sum(x => x.DON_GIA);
                result.TONGCONG = result.ListBangGia.Sum(x => x.DON_GIA_TD);
            }

            return result;
        }

        #region GET_DATA_BANG_GIA_PHE_DUYET

        /// <summary>
        /// Public paged lookup of approved asset rows. After paging it sets SO_TIEN_CHENH_LECH on
        /// each row to the size of the gap between the appraised and the original amount.
        /// </summary>
        [HttpPost, AllowAnonymous]
        public async Task<PagingResult<ThamDinhGiaTraCuuDTO>> GetPageTraCuuBangGiaPheDuyetTAISAN(PagingParams<ThamDinhGiaAdvanceSearch, D_DULIEU_BANGGIA_TDG_TAISAN, ThamDinhGiaTraCuuDTO> pagingParams)
        {
            // Multiplying by b flips a negative difference into a positive one.
            decimal b = -1;

            PagingResult<ThamDinhGiaTraCuuDTO> result = new PagingResult<ThamDinhGiaTraCuuDTO>();
            if (CurrentUser.UserId == 0)
            {
                // For a UserId of 0, only rows with TRANG_THAI_TD equal to 1 are returned.
                result = await _thamDinhGiaService.GetPagedAsync<ThamDinhGiaTraCuuDTO>(pagingParams.ToDtoPagingParams(x => x.TRANG_THAI_TD == 1));
            }
            else
            {
                var donVi = CurrentUser.DonViId;
                // Signed-in users also see their own unit's rows that have TRANG_THAI_QD equal to
                // 1, even when those rows are not yet marked TRANG_THAI_TD.
                result = await _thamDinhGiaService.GetPagedAsync<ThamDinhGiaTraCuuDTO>(pagingParams.ToDtoPagingParams(x => x.TRANG_THAI_TD == 1 || (x.TRANG_THAI_QD == 1 && x.DON_VI_ID == donVi)));

            }
            foreach (var add in result.Items)
            {
                var check = add.THANH_TIEN_TD - add.THANH_TIEN;
                // The stored value is the absolute difference. For example, THANH_TIEN_TD 900 and
                // THANH_TIEN 1,000 give -100, stored as 100. Equal amounts give 0.
                add.SO_TIEN_CHENH_LECH = check > 0 ? check : check * b;
            }
            // Counts this lookup under the same "TDG" counter as the other lookups.
            var thongKe = _ThongKeTruyCapService.Find<TK_LUOT_TRUY_CAP, ThongKeTruyCapDTO>(x => x.LOAI_DICH_VU == "TDG");
            if (thongKe == null)
            {

                _ThongKeTruyCapService.CreateThongKeTruyCap("TDG", thongKe);
            }
            else
            {
                _ThongKeTruyCapService.UpdateThongKeTruyCap(thongKe.ID, thongKe);
            }
            return result;

        }
        /// <summary>
        /// Public paged lookup of approved NDBDS rows. It adds no difference field, then updates
        /// the shared counter.
        /// </summary>
        [HttpPost, AllowAnonymous]
        public async Task<PagingResult<ThamDinhGiaTraCuuDTO>> GetPageTraCuuBangGiaPheDuyetNDBDS(PagingParams<ThamDinhGiaAdvanceSearch, D_DULIEU_BANGGIA_TDG_NDBDS, ThamDinhGiaTraCuuDTO> pagingParams)
        {
            PagingResult<ThamDinhGiaTraCuuDTO> result = new PagingResult<ThamDinhGiaTraCuuDTO>();

            if (CurrentUser.UserId == 0)
            {
                // The HasValue check states explicitly that rows whose TRANG_THAI_TD is null are
                // excluded.
                result = await _thamDinhGiaService.GetPagedAsync<D_DULIEU_BANGGIA_TDG_NDBDS, ThamDinhGiaTraCuuDTO>(pagingParams.ToDtoPagingParams(x => x.TRANG_THAI_TD.HasValue && x.TRANG_THAI_TD == 1));
            }
            else
            {
                var donVi = CurrentUser.DonViId;
                result = await _thamDinhGiaService.GetPagedAsync<D_DULIEU_BANGGIA_TDG_NDBDS, ThamDinhGiaTraCuuDTO>(pagingParams.ToDtoPagingParams(x => (x.TRANG_THAI_TD.HasValue && x.TRANG_THAI_TD == 1) || (x.TRANG_THAI_TD == 1 && x.ID == donVi)));

            }
            // Increments the shared "TDG" counter after the page has been retrieved.
            var thongKe = _ThongKeTruyCapService.Find<TK_LUOT_TRUY_CAP, ThongKeTruyCapDTO>(x => x.LOAI_DICH_VU == "TDG");
            if (thongKe == null)
            {

                _ThongKeTruyCapService.CreateThongKeTruyCap("TDG", thongKe);
            }
            else
            {
                _ThongKeTruyCapService.UpdateThongKeTruyCap(thongKe.ID, thongKe);
            }
            return result;

        }
        /// <summary>
        /// Returns the active specialty fields (TRANG_THAI of 1) as string-keyed select items, with
        /// no ordering applied.
        /// </summary>
        [HttpGet, AllowAnonymous]
        public async Task<List<Select2ItemString>> GetLinhVucChuyenNganh()
        {

            var result = _thamDinhGiaService.Filter<C_LINHVUC_CHUYENNGANH, Select2ItemString>(
                x => x.TRANG_THAI == 1)
                .ToListAsync();


            return await result;
        }
        #endregion
        /// <summary>
        /// Creates an approval record inside a service transaction. The record is committed only
        /// when the service call returns normally.
        /// </summary>
        [HttpPost]
        public void CreateThamDinhGiaPheDuyet(BangGiaQuyetDinhTDGFormDTO<ThamDinhGiaDTO> model)
        {
            using (var transaction = _thamDinhGiaService.BeginTransaction())
            {
                var userId = CurrentUser.UserId;
                _thamDinhGiaService.CreateThamDinhGiaPheDuyet(userId, model);
                transaction.Commit();
            }
        }
        #region Get_Template_TDGPheDuyet

        /// <summary>
        /// Streams the approval asset template. It carries the same "TDG_TaiSan" marker as the
        /// plain template, so the endpoint called, not the file, decides whether GetData or
        /// GetDataPheDuyet parses an upload.
        /// </summary>
        [HttpGet, AllowAnonymous]
        public async Task<HttpResponseMessage> GetFileTemplateTaiSanPheDuyet()
        {
            string folderPath = ConfigurationManager.AppSettings["FileTemplatePath"];
            var filePath = "thamdinhgiaTaiSanPheDuyet.xlsx";
            if (!Path.IsPathRooted(folderPath))
            {
                folderPath = HttpContext.Current.Server.MapPath(folderPath);

            }
            var pathFile = Path.Combine(folderPath, filePath);
            using (ExcelPackage package = new ExcelPackage(new FileInfo(pathFile)))
            {
                // Column numbers 1 to 11 map to the letters A to K, and all of them are used for
                // the row-3 notes.
                var dicts = new Dictionary<int, string>() { { 1, "A" }, { 2, "B" }, { 3, "C" }, { 4, "D" }, { 5, "E" }, { 6, "F" }, { 7, "G" }, { 8, "H" }, { 9, "I" }, { 10, "J" }, { 11, "K" } };
                ExcelWorksheet worksheet = package.Workbook.Worksheets[1];

                worksheet.Cells["AQ1"].Value = "TDG_TaiSan";
                for (var i = 3; i <= 52; i++)
                {
                    if (i == 3)
                    {
                        var cellCommentTEN_TAI_SAN = worksheet.Cells[dicts[1] + i.ToString()];
                        worksheet.Comments.Add(cellCommentTEN_TAI_SAN, "Chỉ được phép nhập số", "Admin");

                        var cellCommentDACDIEM_KTKT = worksheet.Cells[dicts[2] + i.ToString()];
                        worksheet.Comments.Add(cellCommentDACDIEM_KTKT, "Chỉ được phép nhập dữ liệu", "Admin");

                        var cellCommentXUAT_XU = worksheet.Cells[dicts[3] + i.ToString()];
                        worksheet.Comments.Add(cellCommentXUAT_XU, "Chỉ được phép nhập dữ liệu", "Admin");

                        var cellCommentDON_VI_TINH = worksheet.Cells[dicts[4] + i.ToString()];
                        worksheet.Comments.Add(cellCommentDON_VI_TINH, "Chỉ được phép nhập dữ liệu", "Admin");

                        var cellCommentSO_LUONG = worksheet.Cells[dicts[5] + i.ToString()];
                        worksheet.Comments.Add(cellCommentSO_LUONG, "Chỉ được phép nhập dữ liệu", "Admin");

                        var cellCommentDON_GIA = worksheet.Cells[dicts[6] + i.ToString()];
                        worksheet.Comments.Add(cellCommentDON_GIA, "Chỉ được phép nhập số", "Admin");

                        var cellCommentTHANH_TIEN = worksheet.Cells[dicts[7] + i.ToString()];
                        worksheet.Comments.Add(cellCommentTHANH_TIEN, "Chỉ được phép nhập số", "Admin");

                        var cellCommentDON_GIA_TD = worksheet.Cells[dicts[8] + i.ToString()];
                        worksheet.Comments.Add(cellCommentDON_GIA_TD, "Chỉ được phép nhập số", "Admin");

                        var cellCommentTHANH_TIEN_TD = worksheet.Cells[dicts[9] + i.ToString()];
                        worksheet.Comments.Add(cellCommentTHANH_TIEN_TD, "Chỉ được phép nhập số", "Admin");

                        var cellCommentSO_TIEN_CHENH_LECH = worksheet.Cells[dicts[10] + i.ToString()];
                        worksheet.Comments.Add(cellCommentSO_TIEN_CHENH_LECH, "Chỉ được phép nhập số", "Admin");

                        var cellCommentCotK = worksheet.Cells[dicts[11] + i.ToString()];
                        worksheet.Comments.Add(cellCommentCotK, "Chỉ được phép nhập số", "Admin");
                    }
                    else
                    {
                        // Column F gets whole-number validation, matching GetDataPheDuyet's
                        // Convert.ToInt32 read of quantity.
                        using (var cellTEN_TAI_SAN = worksheet.Cells["F" + i.ToString()])
                        {

                            ValidateExcel.GetDataValidation(worksheet, cellTEN_TAI_SAN.Address, "numberInt");
                        }
                        using (var cellSO_LUONG = worksheet.Cells["G" + i.ToString()])
                        {

                            ValidateExcel.GetDataValidation(worksheet, cellSO_LUONG.Address, "number");
                        }
                        using (var cellDON_GIA = worksheet.Cells["H" + i.ToString()])
                        {

                            ValidateExcel.GetDataValidation(worksheet, cellDON_GIA.Address, "number");
                        }
                        // Columns I, J and K are validated as numbers and also marked Locked. This
                        // method does not switch on sheet protection itself.
                        using (var cellTHANH_TIEN = worksheet.Cells["I" + i.ToString()])
                        {

                            ValidateExcel.GetDataValidation(worksheet, cellTHANH_TIEN.Address, "number");
                            cellTHANH_TIEN.Style.Locked = true;
                        }
                        using (var cellDON_GIA_TD = worksheet.Cells["J" + i.ToString()])
                        {

                            ValidateExcel.GetDataValidation(worksheet, cellDON_GIA_TD.Address, "number");
                            cellDON_GIA_TD.Style.Locked = true;
                        }
                        using (var cellTHANH_TIEN_TD = worksheet.Cells["K" + i.ToString()])
                        {

                            ValidateExcel.GetDataValidation(worksheet, cellTHANH_TIEN_TD.Address, "number");
                            cellTHANH_TIEN_TD.Style.Locked = true;
                        }
                    }
                }
                // A distinct approval-template file name per download, built the same way as in
                // the plain template.
                string excelName = $"ThamDinhGiaPheDuyet_Template_TaiSan{Guid.NewGuid().ToString()}.xlsx";

                var stream = new MemoryStream(package.GetAsByteArray());

                var response = Request.CreateResponse(HttpStatusCode.OK);
                response.Content = new StreamContent(stream);
                response.Content.Headers.ContentDisposition = new ContentDispositionHeaderValue("attachment");
                response.Content.Headers.ContentDisposition.FileName = excelName;
                response.Content.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream");

                package.Dispose();
                return response;
            }

        }
        /// <summary>
        /// Builds the approval NDBDS template. It is the plain NDBDS layout plus column G, which
        /// the approval import reads as DON_GIA_TD, with the same hidden list sheet and drop-downs.
        /// </summary>
        [HttpGet, AllowAnonymous]
        public async Task<HttpResponseMessage> GetFileTemplatePheDuyetNhaDatBDS()
        {
            string folderPath = ConfigurationManager.AppSettings["FileTemplatePath"];
            var filePath = "thamdinhgiaTaiSanPheDuyetNDBDS.xlsx";
            if (!Path.IsPathRooted(folderPath))
            {
                folderPath = HttpContext.Current.Server.MapPath(folderPath);

            }
            var pathFile = Path.Combine(folderPath, filePath);
            // Loads the same district and commune sources as GetFileTemplateNhaDatBDS, so both
            // templates offer identical choices.
            var listHuyen = await _diaBanService.Filter<C_DIA_BAN, DiaBanSelect>(x => x.MaDiaBanCha == "27").OrderBy(x => x.text).ToListAsync();
            var listMas = listHuyen.Select(y => y.id).ToList();
            var listXa = await _diaBanService.Filter<C_DIA_BAN, DiaBanSelect>(x => listMas.Contains(x.MaDiaBanCha)).OrderBy(x => x.text).ToListAsync();

            using (ExcelPackage package = new ExcelPackage(new FileInfo(pathFile)))
            {
                // Letters A to G cover the seven noted header cells, one more than the plain NDBDS
                // template.
                var dicts = new Dictionary<int, string>() { { 1, "A" }, { 2, "B" }, { 3, "C" }, { 4, "D" }, { 5, "E" }, { 6, "F" }, { 7, "G" } };
                ExcelWorksheet worksheet = package.Workbook.Worksheets[1];
                ExcelWorksheet valueWorkSheet = package.Workbook.Worksheets.Add("ListData");

                // The marker is the same "TDG_NDBDS" text in C1 that both import parsers test.
                worksheet.Cells["C1"].Value = "TDG_NDBDS";
                valueWorkSheet.Hidden = eWorkSheetHidden.Hidden;
                for (var col = 2; col < 8; col++)
                {
                    worksheet.Column(col).Style.WrapText = true;
                    worksheet.Column(col).Width = 40;
                    valueWorkSheet.Column(col).Width = 40;
                    valueWorkSheet.Column(col).Style.WrapText = true;
                }
                for (var j = 1; j <= listHuyen.Count() + 1; j++)
                {
                    if (j == 1)
                    {
                        valueWorkSheet.Cells["B" + j.ToString()].Value = "Danh sách quận/huyện";
                        ValidateExcel.GetColor(valueWorkSheet, valueWorkSheet.Cells["B" + j.ToString()].Address);
                    }
                    else
                    {
                        valueWorkSheet.Cells["B" + j.ToString()].Style.Locked = true;
                        valueWorkSheet.Cells["B" + j.ToString()].Value = listHuyen[j - 2].id + "-" + listHuyen[j - 2].text;
                    }
                }
                // District range on the hidden sheet, B2 to B(count+1), which the column D
                // validation refers to.
                var sourceHuyen = valueWorkSheet.Name + "!" + valueWorkSheet.Cells["$B$2"].Address + ":" + valueWorkSheet.Cells["$B$" + (listHuyen.Count() + 1).ToString()].Address;
                for (var j = 1; j <= listXa.Count() + 1; j++)
                {
                    if (j == 1)
                    {
                        valueWorkSheet.Cells["E" + j.ToString()].Value = "Danh sách xã/phường";
                        ValidateExcel.GetColor(valueWorkSheet, valueWorkSheet.Cells["E" + j.ToString()].Address);
                    }
                    else
                    {
                        valueWorkSheet.Cells["E" + j.ToString()].Style.Locked = true;
                        valueWorkSheet.Cells["E" + j.ToString()].Value = listXa[j - 2].id + "-" + listXa[j - 2].text;
                    }
                }
                // Commune range, E2 to E(count+1), which the column E validation refers to.
                var sourceXa = valueWorkSheet.Name + "!" + valueWorkSheet.Cells["$E$2"].Address + ":" + valueWorkSheet.Cells["$E$" + (listXa.Count() + 1).ToString()].Address;

                // Rows 4 through 51 receive validation, the same as in the plain NDBDS template.
                for (var i = 3; i < 52; i++)
                {
                    if (i == 3)
                    {
                        var cellCommentTEN_TAI_SAN = worksheet.Cells[dicts[1] + i.ToString()];
                        worksheet.Comments.Add(cellCommentTEN_TAI_SAN, "Chỉ được phép nhập số, không cho phép nhập", "Admin:");

                        var cellCommentDIA_CHI = worksheet.Cells[dicts[2] + i.ToString()];
                        worksheet.Comments.Add(cellCommentDIA_CHI, "Nhập text, chữ,số, kí tự đặc biệt", "Admin:");

                        var cellCommentDACDIEM_KTKT = worksheet.Cells[dicts[3] + i.ToString()];
                        worksheet.Comments.Add(cellCommentDACDIEM_KTKT, "Nhập text, chữ,số, kí tự đặc biệt", "Admin:");

                        var cellCommentQUAN_HUYEN = worksheet.Cells[dicts[4] + i.ToString()];
                        worksheet.Comments.Add(cellCommentQUAN_HUYEN, "Chọn từ danh mục huyện, không cho phép nhập", "Admin:");

                        var cellCommentXA_PHUONG = worksheet.Cells[dicts[5] + i.ToString()];
                        worksheet.Comments.Add(cellCommentXA_PHUONG, "Chọn từ danh mục xã, không cho phép nhập", "Admin:");

                        var cellCommentDON_GIA = worksheet.Cells[dicts[6] + i.ToString()];
                        worksheet.Comments.Add(cellCommentDON_GIA, "Chỉ được phép nhập số", "Admin:");

                        var cellCommentDON_GIA_TD = worksheet.Cells[dicts[7] + i.ToString()];
                        worksheet.Comments.Add(cellCommentDON_GIA_TD, "Chỉ được phép nhập số", "Admin:");
                    }
                    else
                    {
                        using (var cellTEN_TAI_SAN = worksheet.Cells["A" + i.ToString()])
                        {

                            ValidateExcel.GetDataValidation(worksheet, cellTEN_TAI_SAN.Address, "text");
                        }

                        using (var cellDIA_CHI = worksheet.Cells["B" + i.ToString()])
                        {

                            ValidateExcel.GetDataValidation(worksheet, cellDIA_CHI.Address, "text");
                        }

                        using (var cellDACDIEM_KTKT = worksheet.Cells["C" + i.ToString()])
                        {

                            ValidateExcel.GetDataValidation(worksheet, cellDACDIEM_KTKT.Address, "text");
                        }

                        using (var cellXUAT_XU = worksheet.Cells["D" + i.ToString()])
                        {
                            // Drop-down validation restricting column D to the district range,
                            // with a stop-style error.
                            var validation = worksheet.DataValidations.AddListValidation(cellXUAT_XU.Address);
                            validation.Formula.ExcelFormula = sourceHuyen;
                            validation.ShowErrorMessage = true;
                            validation.ErrorStyle = OfficeOpenXml.DataValidation.ExcelDataValidationWarningStyle.stop;
                            validation.Error = "Vui lòng chọn dữ liệu từ danh sách";

                            ValidateExcel.GetDataValidation(worksheet, cellXUAT_XU.Address, "category");
                        }
                        using (var cellDON_VI_TINH = worksheet.Cells["E" + i.ToString()])
                        {
                            // Drop-down validation restricting column E to the full commune range.
                            var validation1 = worksheet.DataValidations.AddListValidation(cellDON_VI_TINH.Address);
                            validation1.Formula.ExcelFormula = sourceXa;
                            validation1.ShowErrorMessage = true;
                            validation1.ErrorStyle = OfficeOpenXml.DataValidation.ExcelDataValidationWarningStyle.stop;
                            validation1.Error = "Vui lòng chọn dữ liệu từ danh sách";

                            ValidateExcel.GetDataValidation(worksheet, cellDON_VI_TINH.Address, "category");
                        }
                        using (var cellSO_LUONG = worksheet.Cells["F" + i.ToString()])
                        {

                            ValidateExcel.GetDataValidation(worksheet, cellSO_LUONG.Address, "number");
                        }
                        // The extra column G is validated as a number, matching GetDataPheDuyet's
                        // decimal read of DON_GIA_TD.
                        using (var cellDON_GIA = worksheet.Cells["G" + i.ToString()])
                        {

                            ValidateExcel.GetDataValidation(worksheet, cellDON_GIA.Address, "number");
                        }
                    }
                }

                // Both sheets are protected before the workbook is serialized to bytes.
                worksheet.Protection.IsProtected = true;
                valueWorkSheet.Protection.IsProtected = true;

                string excelName = $"ThamDinhGiaPheDuyet_Template_NhaDatBDS{Guid.NewGuid().ToString()}.xlsx";

                var stream = new MemoryStream(package.GetAsByteArray());

                var response = Request.CreateResponse(HttpStatusCode.OK);
                response.Content = new StreamContent(stream);
                response.Content.Headers.ContentDisposition = new ContentDispositionHeaderValue("attachment");
                response.Content.Headers.ContentDisposition.FileName = excelName;
                response.Content.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream");

                package.Dispose();
                return response;
            }

        }
        /// <summary>
        /// Handles an approval upload the same way as GetDataFromFileImport, but parses it with
        /// GetDataPheDuyet, which also reads the appraised and difference columns.
        /// </summary>
        [HttpPost]
        public async Task<DataPriceConfigurationDTO<ThamDinhGiaDTO>> GetDataPheDuyetFromFileImport(BangGiaQuyetDinhTDGFormDTO<ThamDinhGiaDTO> model)
        {
            DataPriceConfigurationDTO<ThamDinhGiaDTO> DataPriceConfiguration = new DataPriceConfigurationDTO<ThamDinhGiaDTO>();
            var tenTemplate = string.Empty;
            // Stores the upload and keeps only the returned file name, which is joined to the
            // configured upload folder below.
            var fileNameToSave = FileHelper.SaveFile(model.DATA_FILE_IMPORT, model.TEN_FILE_IMPORT);
            string folderPath = ConfigurationManager.AppSettings["FileUploadPath"];
            if (!Path.IsPathRooted(folderPath))
            {
                folderPath = HttpContext.Current.Server.MapPath(folderPath);

            }
            var filePath = Path.Combine(folderPath, fileNameToSave);
            var lisData = await GetDataPheDuyet(filePath);
            return lisData;

        }

        /// <summary>
        /// Approval parser that follows GetData step for step. The asset layout adds H DON_GIA_TD,
        /// I THANH_TIEN, J THANH_TIEN_TD and K SO_TIEN_CHENH_LECH after G DON_GIA, and the NDBDS
        /// layout adds G DON_GIA_TD.
        /// </summary>
        public async Task<DataPriceConfigurationDTO<ThamDinhGiaDTO>> GetDataPheDuyet(string filePath)
        {
            DataPriceConfigurationDTO<ThamDinhGiaDTO> DataPriceConfiguration = new DataPriceConfigurationDTO<ThamDinhGiaDTO>();
            DataPriceConfiguration.ListDataPriceConfiguration = new List<ThamDinhGiaDTO>();
            using (ExcelPackage package = new ExcelPackage(new FileInfo(filePath)))
            {
                ExcelWorksheet worksheet = package.Workbook.Worksheets[1];


                // The same marker test as GetData. AQ1 takes precedence over C1.
                if (worksheet.Cells["AQ1"].Value != null && worksheet.Cells["AQ1"].Value.ToString().Trim() != "" && worksheet.Cells["AQ1"].Value.ToString().Trim().Equals("TDG_TaiSan"))
                {
                    var context = _repository.GetDbContext<CSDLGIA2Entities>();
                    int c = 0;
                    // The provisional id base is the largest existing asset row id, or 0 for an
                    // empty table.
                    c = context.D_DULIEU_BANGGIA_TDG_TAISAN.Select(x => (int?)x.DULIEU_BANGGIA_ID).Max() ?? 0;
                    try
                    {
                        var row = 4;
                        while (worksheet.Cells[row, 2].Value != null)
                        {
                            ThamDinhGiaDTO item = new ThamDinhGiaDTO();
                            try
                            {

                                if (worksheet.Cells[row, 2].Value != null && worksheet.Cells[row, 2].Value.ToString().Trim() != "")
                                {
                                    try { item.TEN_TAI_SAN = worksheet.Cells[row, 2].Value.ToString().Trim(); } catch { item.isError = true; }
                                }
                                if (worksheet.Cells[row, 3].Value != null && worksheet.Cells[row, 3].Value.ToString().Trim() != "")
                                {
                                    try { item.DACDIEM_KTKT = worksheet.Cells[row, 3].Value.ToString().Trim(); } catch { item.isError = true; }
                                }
                                if (worksheet.Cells[row, 4].Value != null && worksheet.Cells[row, 4].Value.ToString().Trim() != "")
                                {
                                    try { item.XUAT_XU = worksheet.Cells[row, 4].Value.ToString().Trim(); } catch { item.isError = true; }
                                }
                                if (worksheet.Cells[row, 5].Value != null && worksheet.Cells[row, 5].Value.ToString().Trim() != "")
                                {
                                    try { item.DON_VI_TINH = worksheet.Cells[row, 5].Value.ToString().Trim(); } catch { item.isError = true; }
                                }
                                if (worksheet.Cells[row, 6].Value != null && worksheet.Cells[row, 6].Value.ToString().Trim() != "")
                                {
                                    try { item.SO_LUONG = Convert.ToInt32(worksheet.Cells[row, 6].Value.ToString().Trim()); } catch { item.isError = true; }
                                }
                                if (worksheet.Cells[row, 7].Value != null && worksheet.Cells[row, 7].Value.ToString().Trim() != "")
                                {
                                    try { item.DON_GIA = Convert.ToDecimal(worksheet.Cells[row, 7].Value.ToString().Trim()); } catch { item.isError = true; }
                                }
                                if (worksheet.Cells[row, 8].Value != null && worksheet.Cells[row, 8].Value.ToString().Trim() != "")
                                {
                                    // In this layout column H is the appraised unit price. GetData
                                    // reads the same column as the amount.
                                    try { item.DON_GIA_TD = Convert.ToDecimal(worksheet.Cells[row, 8].Value.ToString().Trim()); } catch { item.isError = true; }
                                }
                                if (worksheet.Cells[row, 9].Value != null && worksheet.Cells[row, 9].Value.ToString().Trim() != "")
                                {
                                    try { item.THANH_TIEN = Convert.ToDecimal(worksheet.Cells[row, 9].Value.ToString().Trim()); } catch { item.isError = true; }
                                }
                                if (worksheet.Cells[row, 10].Value != null && worksheet.Cells[row, 10].Value.ToString().Trim() != "")
                                {
                                    try { item.THANH_TIEN_TD = Convert.ToDecimal(worksheet.Cells[row, 10].Value.ToString().Trim()); } catch { item.isError = true; }
                                }
                                if (worksheet.Cells[row, 11].Value != null && worksheet.Cells[row, 11].Value.ToString().Trim() != "")
                                {
                                    try { item.SO_TIEN_CHENH_LECH = Convert.ToDecimal(worksheet.Cells[row, 11].Value.ToString().Trim()); } catch { item.isError = true; }
                                }

                                // Provisional id c + row - 3, numbered the same way as GetData.
                                item.DULIEU_BANGGIA_ID = c + row - 3;
                                if (!item.isError)
                                {
                                    DataPriceConfiguration.soBanGhi += 1;
                                }
                                DataPriceConfiguration.ListDataPriceConfiguration.Add(item);
                                row += 1;

                            }
                            catch (Exception)
                            {
                                item.isError = true;
                                DataPriceConfiguration.ListDataPriceConfiguration.Add(item);
                                row += 1;

                            }

                        }
                        // tongSoBanGhi counts every row read from row 4 onward, whether or not it
                        // has errors.
                        DataPriceConfiguration.tongSoBanGhi = row - 4;
                        package.Save();
                        return DataPriceConfiguration;
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }

                }
                else if (worksheet.Cells["C1"].Value != null && worksheet.Cells["C1"].Value.ToString().Trim() != "" && worksheet.Cells["C1"].Value.ToString().Trim().Equals("TDG_NDBDS"))
                {
                    var context = _repository.GetDbContext<CSDLGIA2Entities>();
                    int c = 0;
                    // The id base for NDBDS rows is taken from the NDBDS table.
                    c = context.D_DULIEU_BANGGIA_TDG_NDBDS.Select(x => (int?)x.DULIEU_BANGGIA_ID).Max() ?? 0;
                    try
                    {
                        var row = 4;
                        while (worksheet.Cells[row, 2].Value != null)
                        {
                            ThamDinhGiaDTO item = new ThamDinhGiaDTO();
                            try
                            {

                                if (worksheet.Cells[row, 2].Value != null && worksheet.Cells[row, 2].Value.ToString().Trim() != "")
                                {
                                    try { item.TEN_TAI_SAN = worksheet.Cells[row, 2].Value.ToString().Trim(); } catch { item.isError = true; }
                                }
                                if (worksheet.Cells[row, 3].Value != null && worksheet.Cells[row, 3].Value.ToString().Trim() != "")
                                {
                                    try { item.DIA_CHI = worksheet.Cells[row, 3].Value.ToString().Trim(); } catch { item.isError = true; }
                                }
                                if (worksheet.Cells[row, 4].Value != null && worksheet.Cells[row, 4].Value.ToString().Trim() != "")
                                {
                                    try
                                    {
                                        // Keeps only the district code before the first '-', as in
                                        // GetData.
                                        string[] huyen = worksheet.Cells[row, 4].Value.ToString().Trim().Split('-');
                                        item.QUAN_HUYEN = huyen[0].ToString();
                                    }
                                    catch
                                    {
                                        item.isError = true;
                                    }
                                }
                                if (worksheet.Cells[row, 5].Value != null && worksheet.Cells[row, 5].Value.ToString().Trim() != "")
                                {
                                    try
                                    {
                                        string[] xa = worksheet.Cells[row, 5].Value.ToString().Trim().Split('-');
                                        item.XA_PHUONG = xa[0].ToString();
                                    }
                                    catch
                                    {
                                        item.isError = true;
                                    }
                                }
                                if (worksheet.Cells[row, 6].Value != null && worksheet.Cells[row, 6].Value.ToString().Trim() != "")
                                {
                                    try { item.DON_GIA = Convert.ToDecimal(worksheet.Cells[row, 6].Value.ToString().Trim()); } catch { item.isError = true; }
                                }
                                if (worksheet.Cells[row, 7].Value != null && worksheet.Cells[row, 7].Value.ToString().Trim() != "")
                                {
                                    // Column G holds the appraised unit price in the approval
                                    // NDBDS layout.
                                    try { item.DON_GIA_TD = Convert.ToDecimal(worksheet.Cells[row, 7].Value.ToString().Trim()); } catch { item.isError = true; }
                                }
                                item.Huyens = new List<DiaBanSelect>();
                                item.Xas = new List<DiaBanSelect>();
                                item.DULIEU_BANGGIA_ID = c + row - 3;
                                if (!item.isError)
                                {
                                    DataPriceConfiguration.soBanGhi += 1;
                                }

                                DataPriceConfiguration.ListDataPriceConfiguration.Add(item);
                                row += 1;

                            }
                            catch (Exception)
                            {
                                item.isError = true;
                                DataPriceConfiguration.ListDataPriceConfiguration.Add(item);
                                row += 1;

                            }

                        }
                        // Counts all rows read, with clean rows already tallied in soBanGhi.
                        DataPriceConfiguration.tongSoBanGhi = row - 4;
                        package.Save();
                        return DataPriceConfiguration;
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }
                }
            }

            // Null when neither marker is present, as in GetData.
            return null;




        }
        #endregion
    }
}
