/*
 * Serves one kind of price table over Web API. It reads a decision record together with its
 * attached file and its two row sets: the Lua rows come through the SPDVTL service, and the Khac
 * rows come straight from the database context. Two anonymous paged lookups count the visit, limit
 * rows by the public flag or the caller's unit, and then fill in display text from the
 * DMGiaService lists. Create, update and delete each run inside a service transaction. An Excel
 * round trip ties GetFileTemplate to GetData: the template writes C1 markers and "id-text" list
 * entries, and the import checks those markers and splits the entries on '-' to get the ids back.
 */
using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.CSDLGIA.Data.Dto.Common;
using ZALVATIA.CSDLGIA.Services;
using ZALVATIA.CSDLGIA.Services.BangGiaQuyetDinh;
using ZALVATIA.CSDLGIA.Services.Common;
using ZALVATIA.CSDLGIA.Services.GiaHangHoaDichVu;
using ZALVATIA.CSDLGIA.Services.Helper;
using ZALVATIA.CSDLGIA.Services.WebAPI.Authorization;
using ZALVATIA.CSDLGIA.Services.WebAPI.Base;
using ZALVATIA.CSDLGIA.Services.WebAPI.Models;
using ZALVATIA.TSNNTT.Data.Context;
using ZALVATIA.Utils.Common;
using ZALVATIA.Utils.Repository;
using OfficeOpenXml;
using OfficeOpenXml.Style;
using OfficeOpenXml.DataValidation;
using OfficeOpenXml.DataValidation.Contracts;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.OleDb;
using System.Data;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using System.Web;
using System.Web.Http;


namespace ZALVATIA.CSDLGIA.Services.WebAPI.Controllers.GiaTaiSan
{
    /// <summary>
    /// Only the lookup, list and template actions below carry AllowAnonymous; the others rely on
    /// this class-level attribute alone.
    /// </summary>
    [CustomAuthorize]
    public class SPDVTLController : BaseController
    {
        private readonly IThongKeTruyCapService _ThongKeTruyCapService;
        private readonly ISPDVTL _SPDVTLService;
        private readonly IBangGiaQuyetDinhService _BangGiaQuyetDinhService;
        /// <summary>
        /// Declared as the non-generic IRepository but assigned the IRepository&lt;int&gt; the
        /// constructor receives. It is used to look up company names and to open the
        /// CSDLGIA2Entities context for the Khac rows and the import id base.
        /// </summary>
        private readonly IRepository _repository;
        private readonly IServicePhanVungKinhTe _svcPhanVungKinhTe;

        /// <summary>
        /// Every dependency is injected and only stored here; no action runs any setup beyond these
        /// assignments.
        /// </summary>
        public SPDVTLController(ISPDVTL SPDVTLService, IBangGiaQuyetDinhService BangGiaQuyetDinhService,
            IRepository<int> repository, IThongKeTruyCapService thongKeTruyCapService, IServicePhanVungKinhTe svcPhanVungKinhTe)
        {
            _ThongKeTruyCapService = thongKeTruyCapService;
            this._SPDVTLService = SPDVTLService;
            this._BangGiaQuyetDinhService = BangGiaQuyetDinhService;
            this._svcPhanVungKinhTe = svcPhanVungKinhTe;
            _repository = repository;
        }


       
        /// <summary>
        /// Builds the edit form for one decision with only the Lua row set. The decision, its
        /// company name and its attached file each come from a separate lookup keyed by the
        /// decision id.
        /// </summary>
        [HttpGet]
        public BangGiaQuyetDinhFormDTO<SPDVTLLuaDTO> GetSPDVTLLuabyId(int id)
        {
            var result = new BangGiaQuyetDinhFormDTO<SPDVTLLuaDTO>();
            result = _BangGiaQuyetDinhService.Find<BangGiaQuyetDinhFormDTO<SPDVTLLuaDTO>>(x => x.BANGGIA_QUYETDINH_ID == id);
            // The company name is looked up only when the decision points at a company; otherwise
            // TEN_DOANH_NGHIEP keeps whatever the mapped DTO carried.
            if (result.DOANH_NGHIEP_ID != null)
            {
                result.TEN_DOANH_NGHIEP = _repository.Find<C_DOANH_NGHIEP>(x => x.ID == result.DOANH_NGHIEP_ID).TEN_DOANH_NGHIEP;
            }

            // The attachment is optional. When no file row exists, DATA_FILE and TEN_FILE are left
            // as they came from the decision lookup.
            var FileATC = _BangGiaQuyetDinhService.Find<D_BANGGIA_FILE, FileDTO>(x => x.BANGGIA_QUYETDINH_ID == id);
            if (FileATC != null)
            {
                result.DATA_FILE = FileATC.DATA_FILE;
                result.TEN_FILE = FileATC.TEN_FILE;
            }

            // Filters on the loaded decision's id, which equals the requested id because the Find
            // above matched on it.
            result.ListBangGia = _SPDVTLService.Filter<SPDVTLLuaDTO>(x => x.BANGGIA_QUYETDINH_ID == result.BANGGIA_QUYETDINH_ID).ToList();
            return result;
        }

        /// <summary>
        /// Public paged search over Lua rows. It records a visit first, then picks the row filter
        /// by whether a user is signed in, and finally turns unit ids into display text.
        /// </summary>
        [AllowAnonymous]
        [HttpPost]
        public async Task<PagingResult<SPDVTLLuaDTO>> GetPageTraCuuBangGiaLua(PagingParams<SPDVTLLuaAdvanceSearch, D_DULIEU_BANGGIA_SPDVTL_LUA, SPDVTLLuaDTO> pagingParams)
        {
            var result = new PagingResult<SPDVTLLuaDTO>();
            // Tạo thống kê truy cập
            var thongKeTruyCap = _ThongKeTruyCapService.Find<TK_LUOT_TRUY_CAP, ThongKeTruyCapDTO>(x => x.LOAI_DICH_VU == "SPDVTL");
            // The first visit finds no counter row for the key, so the create path runs with the
            // null lookup result. Later visits update the existing row by its ID. The Khac search
            // uses the same "SPDVTL" key, so both searches share one counter.
            if (thongKeTruyCap == null)
            {
                //Tạo mới
                _ThongKeTruyCapService.CreateThongKeTruyCap("SPDVTL", thongKeTruyCap);
            }
            else
            {
                //Cập nhật số lượng truy cập của loại dịch vụ
                _ThongKeTruyCapService.UpdateThongKeTruyCap(thongKeTruyCap.ID, thongKeTruyCap);
            }
            // Signed-in callers see public rows plus the non-public rows that belong to their own
            // unit. For example, a caller with DonViId 7 sees every row whose TrangThaiCongKhai is
            // true, and also any row of unit 7 whose flag is not true. Anonymous callers, with
            // UserId 0 or less, see public rows only.
            if (CurrentUser.UserId > 0)
            {
                // Copied into a local so the filter expression captures a plain value instead of
                // reading CurrentUser for each row.
                var donViId = CurrentUser.DonViId;
                result = await _SPDVTLService.GetPagedAsync(pagingParams.ToDtoPagingParams(x=>x.TrangThaiCongKhai==true || (x.TrangThaiCongKhai != true && x.DON_VI_ID ==donViId)));
            }
            else
            {
                result = await _SPDVTLService.GetPagedAsync(pagingParams.ToDtoPagingParams(x => x.TrangThaiCongKhai == true));
            }
            // The unit list is loaded once per page and searched in memory for each row. An id
            // missing from the list leaves DON_VI_TINH_TEXT null because of the ?. access.
            List<Select2Item<int>> dataDVT = DMGiaService.DM_DonViTinh();
            if (result.Items.Count > 0)
            {
                foreach (var item in result.Items)
                {
                    if (item.DON_VI_TINH_ID != null)
                    {
                        item.DON_VI_TINH_TEXT = dataDVT.Find(x => x.id == item.DON_VI_TINH_ID)?.text;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Same flow as the Lua search, applied to the Khac entity through the generic
        /// GetPagedAsync overload. It also resolves PP_CAP_NUOC against its own list.
        /// </summary>
        [AllowAnonymous]
        [HttpPost]
        public async Task<PagingResult<SPDVTLKhacDTO>> GetPageTraCuuBangGiaKhac(PagingParams<SPDVTLKhacAdvanceSearch, D_DULIEU_BANGGIA_SPDVTL_KHAC, SPDVTLKhacDTO> pagingParams)
        {
            var result = new PagingResult<SPDVTLKhacDTO>();
            // Tạo thống kê truy cập
            var thongKeTruyCap = _ThongKeTruyCapService.Find<TK_LUOT_TRUY_CAP, ThongKeTruyCapDTO>(x => x.LOAI_DICH_VU == "SPDVTL");
            if (thongKeTruyCap == null)
            {
                //Tạo mới
                _ThongKeTruyCapService.CreateThongKeTruyCap("SPDVTL", thongKeTruyCap);
            }
            else
            {
                //Cập nhật số lượng truy cập của loại dịch vụ
                _ThongKeTruyCapService.UpdateThongKeTruyCap(thongKeTruyCap.ID, thongKeTruyCap);
            }

            // Visibility rule as in the Lua search: public rows for everyone, plus the caller's
            // own unit's non-public rows when signed in.
            if (CurrentUser.UserId > 0)
            {
                var donViId = CurrentUser.DonViId;
                result = await _SPDVTLService.GetPagedAsync<D_DULIEU_BANGGIA_SPDVTL_KHAC, SPDVTLKhacDTO>(pagingParams.ToDtoPagingParams(x => x.TrangThaiCongKhai == true || (x.TrangThaiCongKhai != true && x.DON_VI_ID == donViId)));
            }
            else
            {
                result = await _SPDVTLService.GetPagedAsync<D_DULIEU_BANGGIA_SPDVTL_KHAC, SPDVTLKhacDTO>(pagingParams.ToDtoPagingParams(x => x.TrangThaiCongKhai == true));
            }

            // Both lists are fetched once before the loop. Each row then does one in-memory Find
            // per id it carries, and an unknown id gives null text.
            List<Select2Item<int>> dataDVT = DMGiaService.DM_DonViTinh();
            List<Select2Item<int>> dataPPCapNuoc = DMGiaService.DM_PP_CapNuoc();
            if (result.Items.Count > 0)
            {
                foreach (var item in result.Items)
                {
                    if (item.DON_VI_TINH_ID != null)
                    {
                        item.DON_VI_TINH_TEXT = dataDVT.Find(x => x.id == item.DON_VI_TINH_ID)?.text;
                    }
                    if (item.PP_CAP_NUOC != null)
                    {
                        item.PP_CAPNUOC_TEXT = dataPPCapNuoc.Find(x => x.id == item.PP_CAP_NUOC)?.text;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the DM_DonViTinh list, the same one the searches and the template use to pair
        /// ids with text.
        /// </summary>
        [HttpGet]
        [AllowAnonymous]
        public async Task<List<Select2Item<int>>> GetComDVT()
        {
            return DMGiaService.DM_DonViTinh();
        }
        /// <summary>
        /// Returns the DM_PP_CapNuoc list, the source of the Khac method choices in the template
        /// and of PP_CAPNUOC_TEXT.
        /// </summary>
        [HttpGet]
        [AllowAnonymous]
        public async Task<List<Select2Item<int>>> GetComPPCN()
        {
            return DMGiaService.DM_PP_CapNuoc();
        }

        /// <summary>
        /// Single-item lookup by id, handed straight to DMGiaService.getDVT.
        /// </summary>
        [HttpGet]
        [AllowAnonymous]
        public async Task<Select2Item<int>> GetDVT(int id)
        {
            return DMGiaService.getDVT(id);
        }
        /// <summary>
        /// Single-item lookup by id, handed straight to DMGiaService.getPPCN.
        /// </summary>
        [HttpGet]
        [AllowAnonymous]
        public async Task<Select2Item<int>> GetPPCN(int id)
        {
            return DMGiaService.getPPCN(id);
        }


        /// <summary>
        /// Builds the full edit form: the decision, company name, attachment and Lua rows as in
        /// GetSPDVTLLuabyId, plus the Khac rows in ListBangGia1.
        /// </summary>
        [HttpGet]
        public BangGiaQuyetDinhFormDTO<SPDVTLLuaDTO, SPDVTLKhacDTO> GetSPDVTLbyId(int id)
        {
            var result = new BangGiaQuyetDinhFormDTO<SPDVTLLuaDTO, SPDVTLKhacDTO>();
            result = _BangGiaQuyetDinhService.Find<BangGiaQuyetDinhFormDTO<SPDVTLLuaDTO, SPDVTLKhacDTO>>(x => x.BANGGIA_QUYETDINH_ID == id);
            if (result.DOANH_NGHIEP_ID != null)
            {
                result.TEN_DOANH_NGHIEP = _repository.Find<C_DOANH_NGHIEP>(x => x.ID == result.DOANH_NGHIEP_ID).TEN_DOANH_NGHIEP;
            }

            var FileATC = _BangGiaQuyetDinhService.Find<D_BANGGIA_FILE, FileDTO>(x => x.BANGGIA_QUYETDINH_ID == id);
            if (FileATC != null)
            {
                result.DATA_FILE = FileATC.DATA_FILE;
                result.TEN_FILE = FileATC.TEN_FILE;
            }

            result.ListBangGia = _SPDVTLService.Filter<SPDVTLLuaDTO>(x => x.BANGGIA_QUYETDINH_ID == result.BANGGIA_QUYETDINH_ID).ToList();
            // The context is disposed when this block ends, so the query must be materialised with
            // ToList inside it.
            using (var DbContext = _repository.GetDbContext<CSDLGIA2Entities>())
            {
                // The projection copies only the listed columns. Display fields such as
                // DON_VI_TINH_TEXT and PP_CAPNUOC_TEXT stay unset on these DTOs.
                result.ListBangGia1 = DbContext.D_DULIEU_BANGGIA_SPDVTL_KHAC.Where(x => x.BANGGIA_QUYETDINH_ID == result.BANGGIA_QUYETDINH_ID).Select(x => new SPDVTLKhacDTO
                {
                    DULIEU_BANGGIA_ID = x.DULIEU_BANGGIA_ID,
                    BANGGIA_QUYETDINH_ID = x.BANGGIA_QUYETDINH_ID,
                    DON_VI_TINH_ID = x.DON_VI_TINH_ID,
                    DT_DUNG_NUOC = x.DT_DUNG_NUOC,
                    GIA = x.GIA,
                    NGAY_TAO = x.NGAY_TAO,
                    NGUOI_TAO = x.NGUOI_TAO,
                    PP_CAP_NUOC = x.PP_CAP_NUOC,
                }).ToList();
            }

            return result;
        }


        /// <summary>
        /// The service writes the decision and its rows inside one transaction, passing the
        /// caller's user id. Commit is reached only if Create returns normally; an exception skips
        /// it and leaves the using block to dispose the transaction.
        /// </summary>
        [HttpPost]
        public void Create(BangGiaQuyetDinhFormDTO<SPDVTLLuaDTO, SPDVTLKhacDTO> model)

        {
            using (var trans = _SPDVTLService.BeginTransaction())
            {
                var currentUserId = CurrentUser.UserId;
                _SPDVTLService.Create(model, currentUserId);
                trans.Commit();
            }
        }

        /// <summary>
        /// Same transaction pattern as Create. The route id and the caller's user id go to the
        /// service, which applies the form to that decision.
        /// </summary>
        [HttpPut]
        public void Update(int id, BangGiaQuyetDinhFormDTO<SPDVTLLuaDTO, SPDVTLKhacDTO> model)

        {
            using (var trans = _SPDVTLService.BeginTransaction())
            {
                var currentUserId = CurrentUser.UserId;
                _SPDVTLService.Update(id, model, currentUserId);
                trans.Commit();
            }
        }

        /// <summary>
        /// Removes by decision id inside a transaction, so the service's deletions are committed
        /// together or the commit is never reached.
        /// </summary>
        [HttpDelete]
        public void DeleteByQuyetDinhId(int id)
        {
            using (var trans = _SPDVTLService.BeginTransaction())
            {
                var currentUserId = CurrentUser.UserId;
                _SPDVTLService.DeleteByQuyetDinhId(id, currentUserId);
                trans.Commit();
            }
        }

        /// <summary>
        /// Saves the uploaded bytes with FileHelper.SaveFile, rebuilds the full path of the saved
        /// file, and parses it. The path comes from joining the returned name with the
        /// FileUploadPath setting, so SaveFile must write into that same folder.
        /// </summary>
        [HttpPost]
        public async Task<DataPriceConfigurationDTO<SPDVTLLuaDTO, SPDVTLKhacDTO>> GetDataFromFileImport(BangGiaQuyetDinhFormDTO<SPDVTLLuaDTO, SPDVTLKhacDTO> model)
        {
            string fileName = FileHelper.SaveFile(model.DATA_FILE_IMPORT, model.TEN_FILE_IMPORT, null);
            string path = ConfigurationManager.AppSettings["FileUploadPath"];
            // A relative setting is resolved under the web application's root with MapPath; an
            // absolute one is used as is.
            if (!System.IO.Path.IsPathRooted(path))
            {
                path = HttpContext.Current.Server.MapPath(path);
            }

            string file = Path.Combine(path, fileName);

            return await GetData(file);
        }

        /// <summary>
        /// Public but marked NonAction, so it is reachable only through the upload endpoint. It
        /// parses the two data sheets into rows, flagging bad rows instead of rejecting the file.
        /// </summary>
        [NonAction]
        public async Task<DataPriceConfigurationDTO<SPDVTLLuaDTO, SPDVTLKhacDTO>> GetData(string filePath)
        {
            var getData = new DataPriceConfigurationDTO<SPDVTLLuaDTO, SPDVTLKhacDTO>();
            getData.ListDataPriceConfiguration = new List<SPDVTLLuaDTO>();
            getData.ListDataPriceConfiguration1 = new List<SPDVTLKhacDTO>();
            using (var package = new ExcelPackage(new FileInfo(filePath)))
            {
                // Reads the sheets at indexes 1 and 2, the same indexes GetFileTemplate writes its
                // markers and validations into.
                var sheetl = package.Workbook.Worksheets[1];
                var sheetk = package.Workbook.Worksheets[2];
                var DbContext = _repository.GetDbContext<CSDLGIA2Entities>();
                int maxID = 0;

                // The cast to int? makes Max return null on an empty table instead of throwing, so
                // the base becomes 0. Both sheets number their rows from this Lua-table maximum.
                maxID = DbContext.D_DULIEU_BANGGIA_SPDVTL_LUA.Select(x => (int?)x.DULIEU_BANGGIA_ID).Max() ?? 0;

                bool checkError = false;
                // Accepts the file only when the first sheet's C1 holds "SPDVTLLua" and the second
                // sheet's C1 holds "SPDVTLKhac", the markers written by GetFileTemplate. If the
                // first C1 is empty, the second is not examined, but the file is rejected either
                // way.
                if (sheetl.Cells["C1"].Value == null)
                {
                    checkError = true;
                }
                else
                {
                    if (sheetl.Cells["C1"].Value.ToString() != "SPDVTLLua")// Kiểm tra sheet ko đúng địng dạng
                    {
                        checkError = true;
                    }
                    if (sheetk.Cells["C1"].Value == null || sheetk.Cells["C1"].Value.ToString() != "SPDVTLKhac")// Kiểm tra sheet ko đúng địng dạng
                    {
                        checkError = true;
                    }
                }

                if (!checkError)
                {
                    try
                    {
                        // Data starts at row 4 because the template uses row 3 for hover notes.
                        // Scanning stops at the first row where both B and C are empty, so a blank
                        // row ends the import and anything below it is ignored.
                        int row = 4;
                        while (sheetl.Cells[row, 2].Value != null || sheetl.Cells[row, 3].Value != null)
                        {
                            var newItem = new SPDVTLLuaDTO();

                            // Validate dữ liệu
                            try
                            {
                                if (sheetl.Cells[row, 2].Value != null && sheetl.Cells[row, 2].Value.ToString().Trim() != "")
                                {
                                    try
                                    {
                                        // List cells hold "id-text" entries, and only the part
                                        // before the first '-' is converted. For example, "5-xyz"
                                        // gives 5 and a bare "5" also gives 5. A cell like "-xyz"
                                        // or "abc-1" fails the conversion and flags the row.
                                        var vungMien = sheetl.Cells[row, 2].Value.ToString().Trim().Split('-');
                                        newItem.VUNG_MIEN = Convert.ToInt32(vungMien[0]);
                                    }
                                    catch
                                    {
                                        newItem.isError = true;
                                    }
                                }
                                if (sheetl.Cells[row, 3].Value != null && sheetl.Cells[row, 3].Value.ToString().Trim() != "")
                                {
                                    try
                                    {
                                        // Free text is kept as trimmed; this assignment cannot
                                        // fail on a non-empty value.
                                        newItem.BIENPHAP_CONGTRINH = sheetl.Cells[row, 3].Value.ToString().Trim();
                                    }
                                    catch
                                    {
                                        newItem.isError = true;
                                    }
                                }
                                if (sheetl.Cells[row, 4].Value != null && sheetl.Cells[row, 4].Value.ToString().Trim() != "")
                                {
                                    try
                                    {
                                        // The cell value is turned into a string and parsed with
                                        // the current culture's number format. A non-numeric entry
                                        // flags the row rather than stopping the import.
                                        newItem.GIA = Convert.ToDecimal(sheetl.Cells[row, 4].Value.ToString().Trim());
                                    }
                                    catch
                                    {
                                        newItem.isError = true;
                                    }
                                }
                                if (sheetl.Cells[row, 5].Value != null && sheetl.Cells[row, 5].Value.ToString().Trim() != "")
                                {
                                    try
                                    {
                                        // Same "id-text" split as the region column, this time
                                        // against the DM_DonViTinh entries written to column E of
                                        // the list sheet.
                                        var donViTinh = sheetl.Cells[row, 5].Value.ToString().Trim().Split('-');
                                        newItem.DON_VI_TINH_ID = Convert.ToInt32(donViTinh[0]);
                                    }
                                    catch
                                    {
                                        newItem.isError = true;
                                    }
                                }
                                // Gives each parsed row a provisional id. With an empty table, row
                                // 4 becomes 1 and row 5 becomes 2; with a current maximum of 120,
                                // row 4 becomes 121.
                                newItem.DULIEU_BANGGIA_ID = maxID + row - 3;
                                if (!newItem.isError)
                                {
                                    // soBanGhi counts only rows without a flag, while every
                                    // scanned row, flagged or not, is added to the list.
                                    getData.soBanGhi++;
                                }
                                getData.ListDataPriceConfiguration.Add(newItem);
                                row++;
                            }
                            catch (Exception ex)
                            {
                                newItem.isError = true;
                                getData.ListDataPriceConfiguration.Add(newItem);
                                row++;
                            }
                        }
                        // Total rows scanned. For example, with data in rows 4 to 9 the loop stops
                        // at row 10 and the total is 6.
                        getData.tongSoBanGhi = row - 4;
                        row = 4;
                        // Second sheet, same layout: B holds the PP_CAP_NUOC "id-text" choice, C
                        // holds DT_DUNG_NUOC text, D holds GIA, and E holds the unit.
                        while (sheetk.Cells[row, 2].Value != null || sheetk.Cells[row, 3].Value != null)
                        {
                            var newItem = new SPDVTLKhacDTO();
                            try
                            {
                                if (sheetk.Cells[row, 2].Value != null && sheetk.Cells[row, 2].Value.ToString().Trim() != "")
                                {
                                    try
                                    {
                                        var ppCapNuoc = sheetk.Cells[row, 2].Value.ToString().Trim().Split('-');
                                        newItem.PP_CAP_NUOC = Convert.ToInt32(ppCapNuoc[0]);
                                    }
                                    catch
                                    {
                                        newItem.isError = true;
                                    }
                                }
                                if (sheetk.Cells[row, 3].Value != null && sheetk.Cells[row, 3].Value.ToString().Trim() != "")
                                {
                                    try
                                    {
                                        newItem.DT_DUNG_NUOC = sheetk.Cells[row, 3].Value.ToString().Trim();
                                    }
                                    catch
                                    {
                                        newItem.isError = true;
                                    }
                                }
                                if (sheetk.Cells[row, 4].Value != null && sheetk.Cells[row, 4].Value.ToString().Trim() != "")
                                {
                                    try
                                    {
                                        newItem.GIA = Convert.ToDecimal(sheetk.Cells[row, 4].Value.ToString().Trim());
                                    }
                                    catch
                                    {
                                        newItem.isError = true;
                                    }
                                }
                                if (sheetk.Cells[row, 5].Value != null && sheetk.Cells[row, 5].Value.ToString().Trim() != "")
                                {
                                    try
                                    {
                                        var donViTinh = sheetk.Cells[row, 5].Value.ToString().Trim().Split('-');
                                        newItem.DON_VI_TINH_ID = Convert.ToInt32(donViTinh[0]);
                                    }
                                    catch
                                    {
                                        newItem.isError = true;
                                    }
                                }
                                // Uses the same base and offset as the first sheet, so row 4 here
                                // receives the same provisional id as row 4 on the Lua sheet.
                                newItem.DULIEU_BANGGIA_ID = maxID + row - 3;
                                if (!newItem.isError)
                                {
                                    // Valid and total counts for this sheet are kept in soBanGhi1
                                    // and tongSoBanGhi1, separate from the first sheet's counts.
                                    getData.soBanGhi1++;
                                }
                                getData.ListDataPriceConfiguration1.Add(newItem);
                                row++;
                            }
                            catch (Exception ex)
                            {
                                newItem.isError = true;
                                getData.ListDataPriceConfiguration1.Add(newItem);
                                row++;
                            }
                        }
                        getData.tongSoBanGhi1 = row - 4;
                        package.Save();
                    }
                    catch (Exception dex)
                    {
                        throw dex;
                    }
                }
                else
                {
                    // A rejected template returns empty lists and zero counts together with the
                    // error flag and the user-facing message.
                    getData.iserror = true;
                    getData.errormess = "Mẫu import dữ liệu không đúng. Vui lòng chọn đúng file mẫu.";
                    getData.iserror = true;
                    getData.errormess = "Mẫu import dữ liệu không đúng. Vui lòng chọn đúng file mẫu.";
                }

            }
            return getData;
        }

        /// <summary>
        /// Opens the spdvtl.xlsx template from the FileTemplatePath folder and adds hidden
        /// choice-list sheets, C1 markers, hover notes, list validations and sheet protection. The
        /// result is returned as a download; the template file on disk is not written.
        /// </summary>
        [AllowAnonymous]
        [HttpGet]
        public async Task<HttpResponseMessage> GetFileTemplate()
        {
            string path = ConfigurationManager.AppSettings["FileTemplatePath"];
            string fileName = "spdvtl.xlsx";
            if (!Path.IsPathRooted(path))
            {
                path = HttpContext.Current.Server.MapPath(path);
            }
            string filePath = Path.Combine(path, fileName);

            //Danh mục đơn vị tính
            List<Select2Item<int>> dataDVT = DMGiaService.DM_DonViTinh();
            //Danh mục PP cấp nước
            List<Select2Item<int>> dataPPCapNuoc = DMGiaService.DM_PP_CapNuoc();
            // Only regions with TRANG_THAI 1 are listed. Enumerable.OrderBy is stable, so sorting
            // by ID first and then by GIA_TRI_SAP_XEP leaves ID as the tiebreak among equal sort
            // values.
            var dataDMVungMien = _svcPhanVungKinhTe.Filter(x => x.TRANG_THAI == 1).OrderBy(x => x.ID)
                .ToList().OrderBy(x => x.GIA_TRI_SAP_XEP).ToList();
            using (var package = new ExcelPackage(new FileInfo(filePath)))
            {
                // Maps column numbers 1 to 5 to the letters A to E, used to place the row-3 hover
                // notes.
                var listColumn = new Dictionary<int, string>
                    {
                        {1, "A"},
                        {2, "B"},
                        {3, "C"},
                        {4, "D"},
                        {5, "E"}
                    };
                var sheetl = package.Workbook.Worksheets[1];
                // The hidden "ListData" sheet holds the choice lists that the input cells validate
                // against. Adding it succeeds on every request because the modified package is
                // never saved back to the template file.
                var sheetListll = package.Workbook.Worksheets.Add("ListData");
                // GetData rejects any upload whose first sheet lacks this exact C1 value.
                sheetl.Cells["C1"].Value = "SPDVTLLua";
                sheetListll.Hidden = eWorkSheetHidden.Hidden;

                // Columns B to F, on both the input sheet and the list sheet, get width 40 and
                // wrapped text.
                for (int j = 2; j < 7; j++)
                {
                    sheetl.Column(j).Style.WrapText = true;
                    sheetl.Column(j).Width = 40;
                    sheetListll.Column(j).Width = 40;
                    sheetListll.Column(j).Style.WrapText = true;
                }

                // Row 1 is a header and row i holds region i-2, so n regions fill B2 to B(n+1).
                // Each entry is written as "ID-GIA_TRI", which is the form GetData splits on '-'.
                for (int i = 1; i <= dataDMVungMien.Count() + 1; i++)
                {
                    if (i == 1)
                    {
                        sheetListll.Cells["B" + i].Value = "Danh sách vùng miền";
                        ValidateExcel.GetColor(sheetListll, sheetListll.Cells["B" + i].Address);
                    }
                    else
                    {
                        sheetListll.Cells["B" + i].Style.Locked = true;
                        sheetListll.Cells["B" + i].Value = dataDMVungMien[i - 2].ID.ToString() + "-" + dataDMVungMien[i - 2].GIA_TRI;
                    }
                }

                // Sheet-qualified range over the filled region cells, used as the list source for
                // column B. For example, with 3 regions it covers B2 to B4 of ListData.
                string ppcn = sheetListll.Name + "!"
                                        + sheetListll.Cells["$B$2"].Address + ":"
                                        + sheetListll.Cells["$B$" + (dataDMVungMien.Count() + 1).ToString()].Address;

                // Same layout for the unit list in column E: a header in E1, then "id-text"
                // entries from E2 downward.
                for (int i = 1; i <= dataDVT.Count() + 1; i++)
                {
                    if (i == 1)
                    {
                        sheetListll.Cells["E" + i].Value = "Danh sách đơn vị tính";
                        ValidateExcel.GetColor(sheetListll, sheetListll.Cells["E" + i].Address);
                    }
                    else
                    {
                        sheetListll.Cells["E" + i].Style.Locked = true;
                        sheetListll.Cells["E" + i].Value = dataDVT[i - 2].id.ToString() + "-" + dataDVT[i - 2].text;
                    }
                }

                // List source for column E of the input sheet, covering E2 to E(count+1) of
                // ListData.
                string dvt = sheetListll.Name + "!"
                                            + sheetListll.Cells["$E$2"].Address + ":"
                                            + sheetListll.Cells["$E$" + (dataDVT.Count() + 1).ToString()].Address;
                //Add data
                for (int i = 3; i < 52; i++)
                {

                    if (i == 3)
                    {
                        var comment = sheetl.Cells[listColumn[1] + i.ToString()];
                        sheetl.Comments.Add(comment, "Chỉ được phép nhập số, không cho phép nhập", "Admin:");
                        comment = sheetl.Cells[listColumn[2] + i.ToString()];
                        sheetl.Comments.Add(comment, "Chọn từ danh mục vùng miền không cho phép nhập", "Admin:");
                        comment = sheetl.Cells[listColumn[3] + i.ToString()];
                        sheetl.Comments.Add(comment, "Nhập text, chữ,số, kí tự đặc biệt", "Admin:");
                        comment = sheetl.Cells[listColumn[4] + i.ToString()];
                        sheetl.Comments.Add(comment, "Chỉ được phép nhập số", "Admin:");
                        comment = sheetl.Cells[listColumn[5] + i.ToString()];
                        sheetl.Comments.Add(comment, "Chọn từ danh mục đơn vị, không cho phép nhập", "Admin:");
                    }
                    else
                    {
                        using (var rangeA = sheetl.Cells["A" + i.ToString()])
                        {
                            ValidateExcel.GetDataValidation(sheetl, rangeA.Address, "text");
                        }

                        using (var rangeB = sheetl.Cells["B" + i.ToString()])
                        {
                            // Column B accepts only values from the region range. The stop style
                            // blocks any other entry and shows the error text.
                            var ValCell1 = sheetl.DataValidations.AddListValidation(rangeB.Address);
                            ValCell1.Formula.ExcelFormula = ppcn;
                            ValCell1.ShowErrorMessage = true;
                            ValCell1.ErrorStyle = ExcelDataValidationWarningStyle.stop;
                            ValCell1.Error = "Vui lòng chọn dữ liệu từ danh sách";
                            ValidateExcel.GetDataValidation(sheetl, rangeB.Address, "category");
                        }

                        using (var rangeC = sheetl.Cells["C" + i.ToString()])
                        {
                            ValidateExcel.GetDataValidation(sheetl, rangeC.Address, "text");
                        }

                        using (var rangeD = sheetl.Cells["D" + i.ToString()])
                        {
                            ValidateExcel.GetDataValidation(sheetl, rangeD.Address, "number");
                        }

                        using (var rangeE = sheetl.Cells["E" + i.ToString()])
                        {
                            // Column E accepts only entries from the unit range, with the same
                            // stop behaviour as column B.
                            var ValCell3 = sheetl.DataValidations.AddListValidation(rangeE.Address);
                            ValCell3.Formula.ExcelFormula = dvt;
                            ValCell3.ShowErrorMessage = true;
                            ValCell3.ErrorStyle = ExcelDataValidationWarningStyle.stop;
                            ValCell3.Error = "Vui lòng chọn dữ liệu từ danh sách";
                            ValidateExcel.GetDataValidation(sheetl, rangeE.Address, "category");
                        }
                    }
                }

                //Add data sheet list Khac
                var sheetk = package.Workbook.Worksheets[2];
                // The second sheet gets its own hidden list sheet, "ListDataKhac", holding the
                // DM_PP_CapNuoc entries in B and the units in E.
                var sheetListk = package.Workbook.Worksheets.Add("ListDataKhac");
                // GetData checks this marker on the second sheet.
                sheetk.Cells["C1"].Value = "SPDVTLKhac";
                sheetListk.Hidden = eWorkSheetHidden.Hidden;

                for (int j = 2; j < 7; j++)
                {
                    sheetk.Column(j).Style.WrapText = true;
                    sheetk.Column(j).Width = 40;
                    sheetListk.Column(j).Width = 40;
                    sheetListk.Column(j).Style.WrapText = true;
                }

                // Row 1 is a header and row i holds item i-2 as "id-text", matching the
                // PP_CAP_NUOC parsing in GetData.
                for (int i = 1; i <= dataPPCapNuoc.Count() + 1; i++)
                {
                    if (i == 1)
                    {
                        sheetListk.Cells["B" + i].Value = "Danh sách phương pháp cấp nước";
                        ValidateExcel.GetColor(sheetListk, sheetListk.Cells["B" + i].Address);
                    }
                    else
                    {
                        sheetListk.Cells["B" + i].Style.Locked = true;
                        sheetListk.Cells["B" + i].Value = dataPPCapNuoc[i - 2].id.ToString() + "-" + dataPPCapNuoc[i - 2].text;
                    }
                }

                // List source for column B of the second sheet, covering B2 to B(count+1) of
                // ListDataKhac.
                string ppcnk = sheetListk.Name + "!"
                                        + sheetListk.Cells["$B$2"].Address + ":"
                                        + sheetListk.Cells["$B$" + (dataPPCapNuoc.Count() + 1).ToString()].Address;

                for (int i = 1; i <= dataDVT.Count() + 1; i++)
                {
                    if (i == 1)
                    {
                        sheetListk.Cells["E" + i].Value = "Danh sách đơn vị tính";
                        ValidateExcel.GetColor(sheetListk, sheetListk.Cells["E" + i].Address);
                    }
                    else
                    {
                        sheetListk.Cells["E" + i].Style.Locked = true;
                        sheetListk.Cells["E" + i].Value = dataDVT[i - 2].id.ToString() + "-" + dataDVT[i - 2].text;
                    }
                }

                // Unit list source for column E of the second sheet, built the same way as on the
                // first sheet but pointing at ListDataKhac.
                string dvtk = sheetListk.Name + "!"
                                            + sheetListk.Cells["$E$2"].Address + ":"
                                            + sheetListk.Cells["$E$" + (dataDVT.Count() + 1).ToString()].Address;
                //Add data
                for (int i = 3; i < 52; i++)
                {
                    // Same row plan as the first sheet: notes on row 3, then validated input rows
                    // 4 to 51.
                    if (i == 3)
                    {
                        var comment = sheetk.Cells[listColumn[1] + i.ToString()];
                        sheetk.Comments.Add(comment, "Chỉ được phép nhập số, không cho phép nhập", "Admin:");
                        comment = sheetk.Cells[listColumn[2] + i.ToString()];
                        sheetk.Comments.Add(comment, "Chọn từ danh mục phương pháp cấp nước, không cho phép nhập", "Admin:");
                        comment = sheetk.Cells[listColumn[3] + i.ToString()];
                        sheetk.Comments.Add(comment, "Nhập text, chữ,số, kí tự đặc biệt", "Admin:");
                        comment = sheetk.Cells[listColumn[4] + i.ToString()];
                        sheetk.Comments.Add(comment, "Chỉ được phép nhập số", "Admin:");
                        comment = sheetk.Cells[listColumn[5] + i.ToString()];
                        sheetk.Comments.Add(comment, "Chọn từ danh mục đơn vị, không cho phép nhập", "Admin:");
                    }
                    else
                    {
                        using (var rangeA = sheetk.Cells["A" + i.ToString()])
                        {
                            ValidateExcel.GetDataValidation(sheetk, rangeA.Address, "text");
                        }

                        using (var rangeB = sheetk.Cells["B" + i.ToString()])
                        {
                            var ValCell1 = sheetk.DataValidations.AddListValidation(rangeB.Address);
                            // Column B of the second sheet accepts only values from the
                            // ListDataKhac B range, and the stop style rejects anything else.
                            ValCell1.Formula.ExcelFormula = ppcnk;
                            ValCell1.ShowErrorMessage = true;
                            ValCell1.ErrorStyle = ExcelDataValidationWarningStyle.stop;
                            ValCell1.Error = "Vui lòng chọn dữ liệu từ danh sách";
                            ValidateExcel.GetDataValidation(sheetk, rangeB.Address, "category");
                        }

                        using (var rangeC = sheetk.Cells["C" + i.ToString()])
                        {
                            ValidateExcel.GetDataValidation(sheetk, rangeC.Address, "text");
                        }

                        using (var rangeD = sheetk.Cells["D" + i.ToString()])
                        {
                            ValidateExcel.GetDataValidation(sheetk, rangeD.Address, "number");
                        }

                        using (var rangeE = sheetk.Cells["E" + i.ToString()])
                        {
                            var ValCell3 = sheetk.DataValidations.AddListValidation(rangeE.Address);
                            // Column E of the second sheet accepts only unit entries from
                            // ListDataKhac.
                            ValCell3.Formula.ExcelFormula = dvtk;
                            ValCell3.ShowErrorMessage = true;
                            ValCell3.ErrorStyle = ExcelDataValidationWarningStyle.stop;
                            ValCell3.Error = "Vui lòng chọn dữ liệu từ danh sách";
                            ValidateExcel.GetDataValidation(sheetk, rangeE.Address, "category");
                        }
                    }
                }

                //khóa sheet lại
                sheetl.Protection.IsProtected = true;
                // Protection is enabled on all four sheets after they are filled, so each cell's
                // Locked style decides whether it can still be edited. The list cells were set
                // Locked above.
                sheetListll.Protection.IsProtected = true;
                sheetk.Protection.IsProtected = true;
                sheetListk.Protection.IsProtected = true;

                //Download file
                string fileNameSave = "spdvtl_Template_" + Guid.NewGuid() + ".xlsx";
                // The workbook is serialized into memory, so the response stream stays valid after
                // the package is disposed.
                var stream = new System.IO.MemoryStream(package.GetAsByteArray());
                var result = Request.CreateResponse(HttpStatusCode.OK);
                result.Content = new StreamContent(stream);
                // The attachment disposition together with the octet-stream type makes the client
                // save the response as a file.
                result.Content.Headers.ContentDisposition = new ContentDispositionHeaderValue("attachment");
                result.Content.Headers.ContentDisposition.FileName = fileNameSave;
                result.Content.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream");
                package.Dispose();
                return result;
            }
        }
    }
}
