/*
 * Serves the web API for declared goods-and-services price lists (service code "KKGHHDV"). It
 * reads one declaration with its file and rows, and it can merge the rows of several declarations
 * into one averaged row per goods item. It also offers a public paged lookup, an Excel template
 * download and import, and create, update and delete. Reads go through the decision and price-list
 * services, and each write wraps a single service call in a transaction. GetFileTemplate fills
 * dropdown cells with "id-text" values, which GetData later splits on '-' to recover the ids. Both
 * methods share one sheet layout: hint comments on row 3 and data from row 4. TongHopByListId
 * depends on SumFunction and AverageFuntion, which change the DTO they are given in place through
 * its countTrungBinh counter.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.CSDLGIA.Services.BangGiaQuyetDinh;
using ZALVATIA.CSDLGIA.Services.GiaHangHoaDichVu;
using ZALVATIA.CSDLGIA.Services.GiaTaiSan.KeKhaiGiaHHDV;
using ZALVATIA.CSDLGIA.Services.HeThong;
using ZALVATIA.CSDLGIA.Services.Helper;
using ZALVATIA.CSDLGIA.Services.WebAPI.Authorization;
using ZALVATIA.CSDLGIA.Services.WebAPI.Base;
using ZALVATIA.CSDLGIA.Services.WebAPI.Models;
using ZALVATIA.TSNNTT.Data.Context;
using ZALVATIA.Utils.Common;
using ZALVATIA.Utils.Repository;
using OfficeOpenXml;
using OfficeOpenXml.DataValidation;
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
using System.Web.Http.Controllers;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Controllers.GiaTaiSan.KeKhaiGiaHHDV
{
    /// <summary>
    /// Applies the custom authorization to every action. GetPageTraCuuBangGia and GetFileTemplate
    /// opt out with AllowAnonymous.
    /// </summary>
    [CustomAuthorize]
    public class KeKhaiGiaHHDVController : BaseController
    {
        /// <summary>
        /// Used only by GetFileTemplate, to read how many data rows the template should offer.
        /// </summary>
        private ISystemParameterService _systemParamterService;
        /// <summary>
        /// Keeps the access counter for the "KKGHHDV" lookup in GetPageTraCuuBangGia.
        /// </summary>
        private readonly IThongKeTruyCapService _ThongKeTruyCapService;
        private readonly IKeKhaiGiaHHDVService _KeKhaiGiaHHDVService;
        private readonly IBangGiaQuyetDinhService _BangGiaQuyetDinhService;
        /// <summary>
        /// Declared as IRepository but filled from an IRepository&lt;int&gt;. GetData uses it only
        /// to reach CSDLGIA2Entities and read the current highest row id.
        /// </summary>
        private readonly IRepository _repository;
        public KeKhaiGiaHHDVController(IKeKhaiGiaHHDVService KeKhaiGiaHHDVService,
            IBangGiaQuyetDinhService BangGiaQuyetDinhService,
            ISystemParameterService systemParamterService, IRepository<int> repository, IThongKeTruyCapService thongKeTruyCapService
            )
        {
            _ThongKeTruyCapService = thongKeTruyCapService;
            _KeKhaiGiaHHDVService = KeKhaiGiaHHDVService;
            _BangGiaQuyetDinhService = BangGiaQuyetDinhService;
            _systemParamterService = systemParamterService;
            _repository = repository;
        }

        [HttpGet]
        public BangGiaQuyetDinhFormDTO<KeKhaiGiaHHDVDTO> GetKeKhaiGiaHHDVbyId(int id)
        {
            // This empty form is discarded as soon as the next statement assigns the Find result.
            var result = new BangGiaQuyetDinhFormDTO<KeKhaiGiaHHDVDTO>();

            #region
            // Maps the decision header into the form DTO. The next line reads result's
            // DOANH_NGHIEP_ID, so it expects Find to return a non-null result.
            result = _BangGiaQuyetDinhService.Find<D_BANGGIA_QUYETDINH, BangGiaQuyetDinhFormDTO<KeKhaiGiaHHDVDTO>>(x => x.BANGGIA_QUYETDINH_ID == id);
            // The company name is looked up only when the declaration has a company id. Otherwise
            // TEN_DOANH_NGHIEP stays as mapped.
            if (result.DOANH_NGHIEP_ID != null)
            {
                // Goes through the base controller's Repository, not the injected _repository
                // field. It reads TEN_DOANH_NGHIEP straight off the result of Find.
                result.TEN_DOANH_NGHIEP = Repository.Find<C_DOANH_NGHIEP>(x => x.ID == result.DOANH_NGHIEP_ID).TEN_DOANH_NGHIEP;

            }
            // Only the first attached file of the decision is taken. Without one, DATA_FILE and
            // TEN_FILE keep their mapped values.
            var file = _BangGiaQuyetDinhService.Find<D_BANGGIA_FILE, FileDTO>(x => x.BANGGIA_QUYETDINH_ID == id);
            if (file != null)
            {
                result.DATA_FILE = file.DATA_FILE;
                result.TEN_FILE = file.TEN_FILE;
            }
            // Filters by the id stored on the mapped result rather than the id parameter. The two
            // are equal, because Find matched on that id.
            result.ListBangGia = _KeKhaiGiaHHDVService.Filter<KeKhaiGiaHHDVDTO>(x => x.BANGGIA_QUYETDINH_ID == result.BANGGIA_QUYETDINH_ID).ToList();

            #endregion

            return result;
        }

        [HttpPost]
        public BangGiaQuyetDinhFormDTO<KeKhaiGiaHHDVDTO> TongHopByListId(List<int> listId)
        {
            // The first id decides which header the merged form inherits. The list must have at
            // least one element before this line runs; the null and count check further down comes
            // after this index.
            int bangGiaQuyetDinhId = listId[0];
            var result = new BangGiaQuyetDinhFormDTO<KeKhaiGiaHHDVDTO>();
            // With a single id, the whole header and its file are copied, so the form can be
            // edited as a fresh declaration.
            if (listId.Count == 1)
            {
                result = _BangGiaQuyetDinhService.Find<D_BANGGIA_QUYETDINH, BangGiaQuyetDinhFormDTO<KeKhaiGiaHHDVDTO>>(x => x.BANGGIA_QUYETDINH_ID == bangGiaQuyetDinhId);
                // Clearing the decision id means the returned form no longer points at the source
                // record.
                result.BANGGIA_QUYETDINH_ID = 0;
                var file = _BangGiaQuyetDinhService.Find<D_BANGGIA_FILE, FileDTO>(x => x.BANGGIA_QUYETDINH_ID == bangGiaQuyetDinhId);
                if (file != null)
                {
                    result.DATA_FILE = file.DATA_FILE;
                    result.TEN_FILE = file.TEN_FILE;
                }
            }
            else
            {
                // With several ids, only the company, service type, area and unit are copied from
                // the first declaration. IS_CAPNHAT_HESO is set to 0 and every other header field
                // stays at its default.
                var quyetDinh = _BangGiaQuyetDinhService.Find<D_BANGGIA_QUYETDINH, BangGiaQuyetDinhFormDTO<KeKhaiGiaHHDVDTO>>(x => x.BANGGIA_QUYETDINH_ID == bangGiaQuyetDinhId);
                if (quyetDinh != null)
                {
                    result.DOANH_NGHIEP_ID = quyetDinh.DOANH_NGHIEP_ID;
                    result.LOAI_DICH_VU = quyetDinh.LOAI_DICH_VU;
                    result.MA_DIA_BAN = quyetDinh.MA_DIA_BAN;
                    result.DON_VI_ID = quyetDinh.DON_VI_ID;
                    result.IS_CAPNHAT_HESO = 0;
                }
            }
            result.ListBangGia = new List<KeKhaiGiaHHDVDTO>();
            // Holds the rows after the first pass has merged each declaration on its own. The
            // second pass merges these across declarations.
            List<KeKhaiGiaHHDVDTO> listSourceData = new List<KeKhaiGiaHHDVDTO>();
            if (listId != null && listId.Count > 0)
            {
                var listIdRemove = new List<int>();
                foreach (var item in listId)
                {
                    listIdRemove = new List<int>();

                    var listBangGiaSource = _KeKhaiGiaHHDVService.Filter<KeKhaiGiaHHDVDTO>(x => x.BANGGIA_QUYETDINH_ID == item).ToList();
                    for (int i = 0; i < listBangGiaSource.Count; i++)
                    {
                        // Skips a row that an earlier row already summed in.
                        if (!listIdRemove.Contains(listBangGiaSource[i].DULIEU_BANGGIA_ID))
                        {
                            // The last row is added unchanged and its countTrungBinh is not reset.
                            // Any earlier row with the same HANG_HOA_ID has already been merged
                            // into another row, marked, and skipped here.
                            if (i == listBangGiaSource.Count - 1)//An item on last index
                            {
                                var model = listBangGiaSource[i];
                                listSourceData.Add(model);
                            }
                            else
                            {
                                // The DTO from the service list is changed in place, so the entry
                                // in listSourceData is the same object that holds the sums.
                                var model = listBangGiaSource[i];
                                model.countTrungBinh = 1;
                                // Example: rows A (goods 5, price 100), B (goods 7, price 50), C
                                // (goods 5, price 200). For i=0, C matches, so A's price becomes
                                // 300 with count 2 and C is marked. When j reaches the end, A is
                                // averaged to 150 and added. B is added with count 1, and C is
                                // skipped.
                                for (int j = i + 1; j < listBangGiaSource.Count; j++)
                                {
                                    if (model.HANG_HOA_ID == listBangGiaSource[j].HANG_HOA_ID)//Cộng dồn 2 dữ liệu có cùng loại hàng hóa
                                    {
                                        SumFunction(model, listBangGiaSource[j]);
                                        listIdRemove.Add(listBangGiaSource[j].DULIEU_BANGGIA_ID);

                                    }
                                    // The row is finished only when the scan reaches the last
                                    // index, so a row gets added only once the inner loop has run
                                    // to the end.
                                    if (j == listBangGiaSource.Count - 1)
                                    {
                                        if (model.countTrungBinh > 1)
                                        {
                                            // Once several rows are merged, no single quality
                                            // description applies, so it is cleared before
                                            // dividing the four price fields by the count.
                                            model.QUYCACH_CHATLUONG = string.Empty;
                                            AverageFuntion(model);
                                        }
                                        listSourceData.Add(model);
                                        // Marking the row's own id has no effect on later rows,
                                        // because they all have different ids.
                                        listIdRemove.Add(model.DULIEU_BANGGIA_ID);
                                    }
                                }
                            }
                        }
                    }
                }


                //X? lý sau khi cộng dồn dữ liệu bảng giá
                if (listId.Count > 1)
                {
                    var listIdAdd = new List<int>();
                    // Repeats the merge over the first-pass results, this time across
                    // declarations. Rows with a null HANG_HOA_ID are dropped here, which the first
                    // pass does not do.
                    for (int itemA = 0; itemA < listSourceData.Count; itemA++)
                    {
                        if (listSourceData[itemA].HANG_HOA_ID != null && !listIdAdd.Contains(listSourceData[itemA].DULIEU_BANGGIA_ID))
                        {
                            if (itemA == listSourceData.Count - 1)//An item on last index
                            {
                                var model = listSourceData[itemA];
                                result.ListBangGia.Add(model);
                            }
                            else
                            {
                                var model = listSourceData[itemA];
                                // Resetting the count to 1 means each first-pass row weighs the
                                // same, however many rows were averaged into it. Example: a goods
                                // item averaged to 150 in one declaration and priced 90 in another
                                // ends at (150+90)/2 = 120.
                                model.countTrungBinh = 1;
                                for (int itemB = itemA + 1; itemB < listSourceData.Count; itemB++)
                                {
                                    if (listSourceData[itemA].HANG_HOA_ID == listSourceData[itemB].HANG_HOA_ID)//Cộng dồn 2 dữ liệu có cùng loại hàng hóa
                                    {
                                        SumFunction(listSourceData[itemA], listSourceData[itemB]);
                                        listIdAdd.Add(listSourceData[itemB].DULIEU_BANGGIA_ID);

                                    }
                                    if (itemB == listSourceData.Count - 1)
                                    {
                                        if (model.countTrungBinh > 1)
                                        {
                                            // dt and model are the same object as
                                            // listSourceData[itemA], so clearing and averaging dt
                                            // changes the row that is added next.
                                            var dt = listSourceData[itemA];
                                            dt.QUYCACH_CHATLUONG = string.Empty;
                                            AverageFuntion(dt);
                                        }
                                        result.ListBangGia.Add(model);
                                        listIdAdd.Add(model.DULIEU_BANGGIA_ID);
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // With one declaration, the first-pass rows are already final and are returned
                    // as they are.
                    result.ListBangGia.AddRange(listSourceData);
                }
            }
            return result;
        }

        /// <summary>
        /// Divides the four summed price fields by countTrungBinh in place and returns the same
        /// DTO. Callers call it only when the count is above 1.
        /// </summary>
        private KeKhaiGiaHHDVDTO AverageFuntion(KeKhaiGiaHHDVDTO model)
        {
            if (model != null)
            {
                model.GIA_HIEN_HANH = model.GIA_HIEN_HANH / model.countTrungBinh;
                model.GIA_MOI = model.GIA_MOI / model.countTrungBinh;
                model.GIA_TANG_GIAM = model.GIA_TANG_GIAM / model.countTrungBinh;
                model.TY_LE_TANG_GIAM = model.TY_LE_TANG_GIAM / model.countTrungBinh;
            }
            return model;
        }

        /// <summary>
        /// Adds data2's four price fields into model and raises model's counter by one. The fields
        /// are nullable, and a null on either side leaves a null sum. data2 itself is not changed.
        /// </summary>
        private KeKhaiGiaHHDVDTO SumFunction(KeKhaiGiaHHDVDTO model, KeKhaiGiaHHDVDTO data2)
        {
            if (model != null && data2 != null)
            {
                model.GIA_HIEN_HANH += data2.GIA_HIEN_HANH;
                model.GIA_MOI += data2.GIA_MOI;
                model.GIA_TANG_GIAM += data2.GIA_TANG_GIAM;
                model.TY_LE_TANG_GIAM += data2.TY_LE_TANG_GIAM;
                model.countTrungBinh = model.countTrungBinh + 1;
            }
            return model;
        }

        #region Tra cứu bảng giá HHDVKKG cho đơn vị

        [HttpPost]
        [AllowAnonymous]
        public async Task<PagingResult<KeKhaiGiaHHDVDTO>> GetPageTraCuuBangGia(PagingParams<KeKhaiGiaHHDVAdvanceSearch, D_DULIEU_BANGGIA_HHDV, KeKhaiGiaHHDVDTO> pagingParams)
        {
            // Each lookup call bumps the shared access counter for "KKGHHDV", even when the caller
            // is anonymous.
            var thongkeTruyCapAll = _ThongKeTruyCapService.Find<TK_LUOT_TRUY_CAP, ThongKeTruyCapDTO>(x => x.LOAI_DICH_VU == "KKGHHDV");

            if (thongkeTruyCapAll == null)
            {
                // Reached only when no counter row exists, so the null lookup result is what gets
                // passed in.
                _ThongKeTruyCapService.CreateThongKeTruyCap("KKGHHDV", thongkeTruyCapAll);
            }
            else
            {
                _ThongKeTruyCapService.UpdateThongKeTruyCap(thongkeTruyCapAll.ID, thongkeTruyCapAll);
            }

            // A logged-in user also sees their own unit's rows in any status. An anonymous caller
            // gets only rows whose TRANG_THAI is 2.
            if (CurrentUser.UserId > 0)
            {
                var donVi = CurrentUser.DonViId;
                return await _KeKhaiGiaHHDVService.GetPagedAsync(pagingParams.ToDtoPagingParams(x => x.TRANG_THAI == 2 || (x.TRANG_THAI != 2 && x.DON_VI_ID == donVi)));
            }
            else
            {
                return await _KeKhaiGiaHHDVService.GetPagedAsync(pagingParams.ToDtoPagingParams(x => x.TRANG_THAI == 2));
            }
        }

        #endregion


        [HttpPost]
        public async Task<DataPriceConfigurationDTO<KeKhaiGiaHHDVDTO>> GetDataFromFileImport(BangGiaQuyetDinhFormDTO<KeKhaiGiaHHDVDTO> model)
        {

            //Import file kê khai hàng hóa dịch vụ
            string fileName = FileHelper.SaveFile(model.DATA_FILE_IMPORT, Path.GetFileName(model.TEN_FILE_IMPORT));
            // The configured upload folder may be relative to the site. In that case it is mapped
            // to a physical path through the current HTTP context.
            string fileUpload = System.Configuration.ConfigurationManager.AppSettings["FileUploadPath"];
            if (!System.IO.Path.IsPathRooted(fileUpload))
            {

                fileUpload = HttpContext.Current.Server.MapPath(fileUpload);

            }
            string uploadRoot = Path.GetFullPath(fileUpload);
            // The trailing separator makes the prefix check below match only real children of the
            // root. For example, a sibling folder "uploads2" would otherwise pass a check against
            // "uploads".
            if (!uploadRoot.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                uploadRoot += Path.DirectorySeparatorChar;
            }
            var filePath = Path.GetFullPath(Path.Combine(uploadRoot, fileName));
            // Normalised paths that end up outside the upload root, such as ones with "..", are
            // rejected with 400 before the file is opened.
            if (!filePath.StartsWith(uploadRoot, StringComparison.OrdinalIgnoreCase))
            {
                throw new HttpResponseException(HttpStatusCode.BadRequest);
            }
            return await GetData(filePath);

        }


        /// <summary>
        /// Excluded from routing, so it runs only through GetDataFromFileImport. It parses the rows
        /// into DTOs without writing them to the database.
        /// </summary>
        [NonAction]
        public async Task<DataPriceConfigurationDTO<KeKhaiGiaHHDVDTO>> GetData(string filePath)
        {
            // Turns the change ratio into a percentage in TY_LE_TANG_GIAM.
            int heso = 100;
            DataPriceConfigurationDTO<KeKhaiGiaHHDVDTO> result = new DataPriceConfigurationDTO<KeKhaiGiaHHDVDTO>();
            result.ListDataPriceConfiguration = new List<KeKhaiGiaHHDVDTO>();
            using (ExcelPackage excelPackage = new ExcelPackage(new FileInfo(filePath)))
            {
                //Check template file
                ExcelWorksheet templateWorkSheet = excelPackage.Workbook.Worksheets[1];
                CSDLGIA2Entities dbEntity = _repository.GetDbContext<CSDLGIA2Entities>();
                int maxId = 0;

                // Casting to int? makes Max return null on an empty table, which is then treated
                // as 0. New rows get ids counted up from this value.
                maxId = dbEntity.D_DULIEU_BANGGIA_HHDV.Select(x => (int?)x.DULIEU_BANGGIA_ID).Max() ?? 0;


                // Cell E1 must hold the exact marker "HHDVKKG". If it does not, the method returns
                // at once with an error message and no rows.
                bool isErrorTemplate = false;
                //Title Template
                if (templateWorkSheet.Cells["E1"].Value == null)
                {
                    isErrorTemplate = true;
                }
                else
                {
                    if (templateWorkSheet.Cells["E1"].Value.ToString() != ("HHDVKKG"))
                    {
                        isErrorTemplate = true;
                    }
                }

                if (isErrorTemplate)
                {
                    result.iserror = true;
                    result.errormess = "Mẫu import dữ liệu không đúng. Vui lòng chọn đúng file mẫu.";
                    return result;
                }
                try
                {
                    // Bắt đầu đọc dữ liệu từ dòng 4
                    int rowNo = 4;
                    // Reading stops at the first row where both the goods cell (column 2) and the
                    // quality cell (column 3) are empty. A blank row therefore ends the import,
                    // even if filled rows follow it.
                    while (templateWorkSheet.Cells[rowNo, 2].Value != null || templateWorkSheet.Cells[rowNo, 3].Value != null)
                    {
                        var data_config = new KeKhaiGiaHHDVDTO();
                        try
                        {
                            //Đóng gói dữ liệu, gán vào đối tượng và thêm vào list đối tượng
                            if (templateWorkSheet.Cells[rowNo, 2].Value != null && templateWorkSheet.Cells[rowNo, 2].Value.ToString().Trim() != "")
                            {
                                if (templateWorkSheet.Cells[rowNo, 2].Value != null && templateWorkSheet.Cells[rowNo, 2].Value.ToString().Trim() != "")
                                {
                                    try
                                    {
                                        // Dropdown values have the form "id-text", so the part
                                        // before the first '-' is the id. Any text that does not
                                        // start with a number marks the row as an error.
                                        var split = templateWorkSheet.Cells[rowNo, 2].Value.ToString().Trim().Split('-');
                                        data_config.HANG_HOA_ID = Convert.ToInt32(split[0]);
                                    }
                                    catch (Exception ex)
                                    {
                                        data_config.isError = true;
                                    }
                                }

                                if (templateWorkSheet.Cells[rowNo, 3].Value != null && templateWorkSheet.Cells[rowNo, 3].Value.ToString().Trim() != "")
                                {
                                    try
                                    {
                                        data_config.QUYCACH_CHATLUONG = templateWorkSheet.Cells[rowNo, 3].Value.ToString().Trim();
                                    }
                                    catch (Exception ex)
                                    {
                                        data_config.isError = true;
                                    }
                                }

                                if (templateWorkSheet.Cells[rowNo, 4].Value != null && templateWorkSheet.Cells[rowNo, 4].Value.ToString().Trim() != "")
                                {
                                    try
                                    {
                                        // The unit of measure is parsed the same "id-text" way as
                                        // the goods cell.
                                        var split = templateWorkSheet.Cells[rowNo, 4].Value.ToString().Trim().Split('-');
                                        data_config.DON_VI_TINH_ID = Convert.ToInt32(split[0]);
                                    }
                                    catch (Exception ex)
                                    {
                                        data_config.isError = true;
                                    }
                                }

                                if (templateWorkSheet.Cells[rowNo, 5].Value != null && templateWorkSheet.Cells[rowNo, 5].Value.ToString().Trim() != "")
                                {
                                    try
                                    {
                                        data_config.GIA_HIEN_HANH = Convert.ToDecimal(templateWorkSheet.Cells[rowNo, 5].Value.ToString().Trim());
                                    }
                                    catch (Exception ex)
                                    {
                                        data_config.isError = true;
                                    }
                                }

                                if (templateWorkSheet.Cells[rowNo, 6].Value != null && templateWorkSheet.Cells[rowNo, 6].Value.ToString().Trim() != "")
                                {
                                    try
                                    {
                                        data_config.GIA_MOI = Convert.ToDecimal(templateWorkSheet.Cells[rowNo, 6].Value.ToString().Trim());
                                    }
                                    catch (Exception ex)
                                    {
                                        data_config.isError = true;
                                    }
                                }

                                // The column G cell is only a trigger; its value is never read.
                                // The difference is recalculated as |new − current|. Example:
                                // current 200, new 250 gives 50. Without a new price it falls back
                                // to the current price, and a null current price throws and marks
                                // the row.
                                if (templateWorkSheet.Cells[rowNo, 7].Value != null && templateWorkSheet.Cells[rowNo, 7].Value.ToString().Trim() != "")
                                {
                                    try
                                    {
                                        data_config.GIA_TANG_GIAM = data_config.GIA_MOI != null ? Math.Abs((decimal)data_config.GIA_MOI - (decimal)data_config.GIA_HIEN_HANH) : (decimal)data_config.GIA_HIEN_HANH;
                                    }
                                    catch (Exception ex)
                                    {
                                        data_config.isError = true;
                                    }
                                }

                                // This depends on column 6 (new price) being filled, not on a
                                // percentage column. Example: 50 / 200 × 100 = 25. A current price
                                // of 0 throws on division and marks the row as an error.
                                if (templateWorkSheet.Cells[rowNo, 6].Value != null && templateWorkSheet.Cells[rowNo, 6].Value.ToString().Trim() != "")
                                {
                                    try
                                    {
                                        data_config.TY_LE_TANG_GIAM = data_config.GIA_HIEN_HANH != null ? ((data_config.GIA_TANG_GIAM / data_config.GIA_HIEN_HANH)) * heso : 0;
                                    }
                                    catch (Exception ex)
                                    {
                                        data_config.isError = true;
                                    }
                                }

                            }
                            data_config.LOAI_DICH_VU = "KKGHHDV";
                            data_config.MA_DIA_BAN = CurrentUser.MaDiaBan;
                            // Row 4 gets maxId+1, row 5 gets maxId+2, and so on. This gives each
                            // imported row a distinct id above all stored ones, so the merge and
                            // the client can tell rows apart.
                            data_config.DULIEU_BANGGIA_ID = maxId + rowNo - 3;

                            // soBanGhi counts only rows without an error, but every row is still
                            // added to the list so the client can show the failures.
                            if (!data_config.isError)
                            {
                                result.soBanGhi++;
                            }
                            result.ListDataPriceConfiguration.Add(data_config);

                            rowNo = rowNo + 1;
                        }
                        catch (Exception ex)
                        {
                            data_config.isError = true;
                            result.ListDataPriceConfiguration.Add(data_config);

                            rowNo = rowNo + 1;
                        }
                    }

                    // Data starts at row 4, so rowNo minus 4 is the number of rows read, including
                    // the ones with errors.
                    result.tongSoBanGhi = rowNo - 4;

                    // Writes the package back to the uploaded file. The parsing itself made no
                    // changes to the sheet.
                    excelPackage.Save();
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
            return result;
        }


        [HttpGet]
        [AllowAnonymous]
        public async Task<HttpResponseMessage> GetFileTemplate()
        {
            try
            {
                string path = System.Configuration.ConfigurationManager.AppSettings["FileTemplatePath"];
                if (!Path.IsPathRooted(path))
                {
                    path = HttpContext.Current.Server.MapPath(path);
                }
                // The fixed template workbook is loaded from the configured template folder. Only
                // the in-memory copy gets the lists and rules added below.
                var pathFile = Path.Combine(path, "kekhaigiahhdv.xlsx");

                //Lấy danh sách hàng hóa
                var hanghoa = _KeKhaiGiaHHDVService.Filter<C_HANG_HOA_DK_KK, HangHoaDichVuDTOSelect>(x => x.TRANG_THAI == 1).OrderBy(x => true).ToList();

                //Lấy danh sách đơn vị tính
                var listDonVi = _KeKhaiGiaHHDVService.Filter<C_DON_VI_TINH, DonViTinhDTOSelect>(x => x.TRANG_THAI == 1).OrderBy(x => true).ToList();


                using (ExcelPackage excelPackage = new ExcelPackage(new FileInfo(pathFile)))
                {
                    // Maps column numbers 1 to 12 to their letters, so cell addresses can be built
                    // as letter plus row. Only columns 1 to 8 are used.
                    Dictionary<int, string> dictionary = new Dictionary<int, string>
                    {
                        { 1, "A"},
                        { 2, "B"},
                        { 3, "C"},
                        { 4, "D"},
                        { 5, "E"},
                        { 6, "F"},
                        { 7, "G"},
                        { 8, "H"},
                        { 9, "I"},
                        { 10, "J"},
                        { 11, "K"},
                        { 12, "L"},
                    };


                    ExcelWorksheet workSheet = excelPackage.Workbook.Worksheets[1];
                    // The hidden "ListData" sheet holds the source ranges for the dropdown lists.
                    // Users see the lists only through the validations on the main sheet.
                    ExcelWorksheet workSheetData = excelPackage.Workbook.Worksheets.Add("ListData");
                    workSheetData.Hidden = OfficeOpenXml.eWorkSheetHidden.Hidden;

                    for (int col = 2; col < 10; col++)
                    {
                        workSheet.Column(col).Style.WrapText = true;
                        workSheet.Column(col).Width = 40;
                        workSheetData.Column(col).Width = 40;
                        workSheetData.Column(col).Style.WrapText = true;
                    }


                    //Lấy số dòng import
                    int sodong = int.Parse(_systemParamterService.GetValue("SO_DONG_EXCEL_MAU") ?? "0");

                    //Đưa danh sách đơn vị tính vào sheet ẩn
                    for (int i = 1; i <= listDonVi.Count() + 1; i++)
                    {
                        if (i == 1)
                        {
                            workSheetData.Cells["B" + i.ToString()].Value = "Danh sách đơn vị tính";
                            ValidateExcel.GetColor(workSheetData, workSheetData.Cells["B" + i.ToString()].Address);
                        }
                        else
                        {
                            workSheetData.Cells["B" + i.ToString()].Value = listDonVi[i - 2].id.ToString() + "-" + listDonVi[i - 2].text;
                        }
                    }
                    // Builds a reference such as "ListData!$B$2:$B$6" for five units, for use as
                    // the unit dropdown's list formula. With no units it becomes B2:B1.
                    var createCaculationCell = workSheetData.Name + "!" + workSheetData.Cells["$B$2"].Address + ":" + workSheetData.Cells["$B$" + (listDonVi.Count() + 1)].Address;

                    //Đưa danh sách hàng hóa vào sheet ẩn
                    for (int i = 1; i <= hanghoa.Count() + 1; i++)
                    {
                        if (i == 1)
                        {
                            workSheetData.Cells["D" + i.ToString()].Value = "Danh sách hàng hóa";
                            ValidateExcel.GetColor(workSheetData, workSheetData.Cells["D" + i.ToString()].Address);
                        }
                        else
                        {
                            workSheetData.Cells["D" + i.ToString()].Value = hanghoa[i - 2].id.ToString() + "-" + hanghoa[i - 2].text;
                        }
                    }
                    // The goods range is built the same way from column D. The variable name does
                    // not match what it holds, but only the goods dropdown uses it.
                    var createCaculationCellmucgiam = workSheetData.Name + "!" + workSheetData.Cells["$D$2"].Address + ":" + workSheetData.Cells["$D$" + (hanghoa.Count() + 1)].Address;


                    //Đổ dữ liệu cho danh sách Excel mẫu
                    for (int i = 3; i < sodong + 3; i++)
                    {
                        //Thêm cột ghi chú (comment)
                        if (i == 3)
                        {
                            var commentStt = workSheet.Cells[dictionary[1] + i.ToString()];
                            workSheet.Comments.Add(commentStt, "Chỉ được phép nhập số", "Admin:");

                            var commentHangHoaDichVu = workSheet.Cells[dictionary[2] + i.ToString()];
                            workSheet.Comments.Add(commentHangHoaDichVu, "Chọn từ danh mục Hàng hóa, dịch vụ, không cho phép nhập", "Admin:");

                            var commentChatLuong = workSheet.Cells[dictionary[3] + i.ToString()];
                            workSheet.Comments.Add(commentChatLuong, "Nhập text, chữ, số, kí tự đặc biệt", "Admin:");

                            var commentDonVi = workSheet.Cells[dictionary[4] + i.ToString()];
                            workSheet.Comments.Add(commentDonVi, "Chọn từ danh mục đơn vị tính, không cho phép nhập", "Admin:");

                            var commentMucGiaHH = workSheet.Cells[dictionary[5] + i.ToString()];
                            workSheet.Comments.Add(commentMucGiaHH, "Nhập định dạng số, tiền tệ", "Admin:");

                            var commentGiaSauMarup = workSheet.Cells[dictionary[6] + i.ToString()];
                            workSheet.Comments.Add(commentGiaSauMarup, "Nhập định dạng số, tiền tệ", "Admin:");

                            var mucGiamGia = workSheet.Cells[dictionary[7] + i.ToString()];
                            workSheet.Comments.Add(mucGiamGia, "Tự động tính theo công thức: mức giá kê khai mới - mức giá kê khai hiện hành (chỉ hiển thị số dương)", "Admin:");

                            var mucGiamTheoty = workSheet.Cells[dictionary[8] + i.ToString()];
                            workSheet.Comments.Add(mucGiamTheoty, "Mức tăng/giảm : mức giá kê khai hiện hành * 100; Lấy 2 số sau dấu thập phân và làm đúng quy tắc làm tròn", "Admin:");
                        }
                        else
                        {
                            // Column A takes text; column B takes a goods item from the list.
                            ValidateExcel.GetDataValidation(workSheet, workSheet.Cells[dictionary[1] + i.ToString()].Address, "text");

                            //combo box đơn vị
                            var validationDonVi = workSheet.DataValidations.AddListValidation(workSheet.Cells[dictionary[4] + i.ToString()].Address);
                            validationDonVi.Formula.ExcelFormula = createCaculationCell;
                            validationDonVi.ShowErrorMessage = true;
                            // The stop style rejects any value not in the list, so the "id-text"
                            // form that the import relies on is kept.
                            validationDonVi.ErrorStyle = ExcelDataValidationWarningStyle.stop;
                            validationDonVi.Error = "Vui lòng chọn dữ liệu từ danh sách";
                            ValidateExcel.GetDataValidation(workSheet, workSheet.Cells[dictionary[4] + i.ToString()].Address, "category");


                            ValidateExcel.GetDataValidation(workSheet, workSheet.Cells[dictionary[3] + i.ToString()].Address, "text");

                            //combo box hàng hóa
                            var validation = workSheet.DataValidations.AddListValidation(workSheet.Cells[dictionary[2] + i.ToString()].Address);
                            validation.Formula.ExcelFormula = createCaculationCellmucgiam;
                            validation.ShowErrorMessage = true;
                            validation.ErrorStyle = ExcelDataValidationWarningStyle.stop;
                            validation.Error = "Vui lòng chọn dữ liệu từ danh sách";
                            ValidateExcel.GetDataValidation(workSheet, workSheet.Cells[dictionary[2] + i.ToString()].Address, "category");



                            // Columns E and F accept numbers. Columns G and H receive row-specific
                            // formulas for the change amount and the percentage, which the import
                            // recalculates anyway.
                            ValidateExcel.GetDataValidation(workSheet, workSheet.Cells[dictionary[5] + i.ToString()].Address, "number");
                            ValidateExcel.GetDataValidation(workSheet, workSheet.Cells[dictionary[6] + i.ToString()].Address, "number");
                            ValidateExcel.SumDataExel(workSheet, workSheet.Cells[dictionary[7] + i.ToString()].Address, "autoSumNumber", i);
                            ValidateExcel.SumDataExel(workSheet, workSheet.Cells[dictionary[8] + i.ToString()].Address, "autoSumValue", i);
                        }
                    }

                    //Lock Workbook
                    workSheet.Protection.IsProtected = true;
                    workSheetData.Protection.IsProtected = true;


                    // A GUID in the name keeps each downloaded copy's name unique.
                    string filename = "KeKhaiGiahhdv_Template_" + Guid.NewGuid().ToString() + ".xlsx";
                    // The workbook is read into memory before the package is disposed, so the
                    // response stream does not depend on the package.
                    var stream1 = new MemoryStream(excelPackage.GetAsByteArray());

                    var result = Request.CreateResponse(HttpStatusCode.OK);
                    result.Content = new StreamContent(stream1);
                    result.Content.Headers.ContentDisposition = new System.Net.Http.Headers.ContentDispositionHeaderValue("attachment");
                    result.Content.Headers.ContentDisposition.FileName = filename;
                    result.Content.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream");

                    excelPackage.Dispose();

                    return result;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Thêm mới kê khai hàng hóa dịch vụ
        /// </summary>
        /// <param name="model"></param>
        [HttpPost]
        public void CreateKeKhaiGiaHHDV(BangGiaQuyetDinhFormDTO<KeKhaiGiaHHDVDTO> model)
        {
            // The service call runs inside a transaction that is committed only after it returns.
            // If the call throws, Commit is skipped and the transaction is only disposed.
            using (var transion = _KeKhaiGiaHHDVService.BeginTransaction())
            {
                var UserId = CurrentUser.UserId;
                // The current user's id is passed in so the service can record who made the
                // change.
                _KeKhaiGiaHHDVService.CreateKeKhaiGiaHHDV(model, UserId);
                transion.Commit();
            }
        }

        /// <summary>
        /// Cập nhật kê khai hàng hóa dịch vụ
        /// </summary>
        /// <param name="model"></param>
        [HttpPut]
        public void UpdateKeKhaiGiaHHDV(int id, BangGiaQuyetDinhFormDTO<KeKhaiGiaHHDVDTO> model)
        {
            using (var transion = _KeKhaiGiaHHDVService.BeginTransaction())
            {
                var UserId = CurrentUser.UserId;
                // The route id names the declaration to update, and the model carries its new
                // contents and rows.
                _KeKhaiGiaHHDVService.UpdateKeKhaiGiaHHDV(id, model, UserId);
                transion.Commit();
            }
        }

        /// <summary>
        /// Delete kê khai hàng hóa dịch vụ
        /// </summary>
        /// <param name="id"></param>
        [HttpDelete]
        public void DeleteByQuyetDinhId(int id)
        {

            using (var transion = _KeKhaiGiaHHDVService.BeginTransaction())
            {
                var UserId = CurrentUser.UserId;
                // Removes the declaration by its decision id inside the same commit-after-success
                // pattern as create and update.
                _KeKhaiGiaHHDVService.DeleteByQuyetDinhId(id, UserId);
                transion.Commit();
            }
        }

    }
}
