/*
 * Serves a web API over price-table rows tied to a price decision (service type "HHDVBOG"). It
 * reads one decision with its file and rows, merges the rows of several decisions into averaged
 * rows, offers a paged public lookup that also bumps an access counter, and wraps create, update
 * and delete in transactions. It also makes an Excel round trip: GetFileTemplate stamps the marker
 * "HHDVDKG" into cell E1 of a template and adds drop-down lists, and GetDataFromFileImport stores
 * an uploaded workbook and hands it to GetData, which only reads rows when that marker is present.
 * The merge in TongHopByListId relies on SumFunction and AverageFuntion changing the DTOs in
 * place.
 */
using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.CSDLGIA.Data.Dto.Common;
using ZALVATIA.CSDLGIA.Services.BangGiaQuyetDinh;
using ZALVATIA.CSDLGIA.Services.GiaHangHoaDichVu;
using ZALVATIA.CSDLGIA.Services.GiaTaiSan;
using ZALVATIA.CSDLGIA.Services.Helper;
using ZALVATIA.CSDLGIA.Services.WebAPI.Authorization;
using ZALVATIA.CSDLGIA.Services.WebAPI.Base;
using ZALVATIA.CSDLGIA.Services.WebAPI.Models;
using ZALVATIA.TSNNTT.Data.Context;
using ZALVATIA.Utils.Repository;
using OfficeOpenXml;
using OfficeOpenXml.DataValidation;
using OfficeOpenXml.DataValidation.Contracts;
using OfficeOpenXml.Style;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Formatting;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using System.Web;
using System.Web.Http;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Controllers.GiaTaiSan
{
    [CustomAuthorize()]
    public class HHDVBinhOnGiaController : BaseController
    {
        /// <summary>
        /// Holds the access-counter service; the paged lookup uses it to record each visit under
        /// the "HHDVBOG" key.
        /// </summary>
        private readonly IThongKeTruyCapService _ThongKeTruyCapService;
        /// <summary>
        /// Holds the row service, which reads, filters and pages the price rows and performs
        /// create, update and delete inside its own transactions.
        /// </summary>
        private readonly IHHDVBinhOnGiaService _HHDVBinhOnGiaService;
        /// <summary>
        /// Holds the decision-header service, which looks up decision forms and their attached
        /// files by BANGGIA_QUYETDINH_ID.
        /// </summary>
        private readonly IBangGiaQuyetDinhService _BangGiaQuyetDinhService;

        /// <summary>
        /// GetData reads the highest existing row id through this repository's DbContext.
        /// </summary>
        private readonly IRepository _repository;

        /// <summary>
        /// The constructor receives an IRepository&lt;int&gt; and stores it in the wider
        /// IRepository field.
        /// </summary>
        public HHDVBinhOnGiaController(IHHDVBinhOnGiaService HHDVBinhOnGiaService, IBangGiaQuyetDinhService BangGiaQuyetDinhService, IRepository<int> repository, IThongKeTruyCapService thongKeTruyCapService)
        {
            _ThongKeTruyCapService = thongKeTruyCapService;
            _HHDVBinhOnGiaService = HHDVBinhOnGiaService;
            _BangGiaQuyetDinhService = BangGiaQuyetDinhService;
            _repository = repository;
        }
        [HttpGet]
        public BangGiaQuyetDinhFormDTO<HHDVBinhOnGiaDTO> GetHHDVBinhOnGiabyId(int id)
        {
            var result = new BangGiaQuyetDinhFormDTO<HHDVBinhOnGiaDTO>();
            result = _BangGiaQuyetDinhService.Find<BangGiaQuyetDinhFormDTO<HHDVBinhOnGiaDTO>>(x => x.BANGGIA_QUYETDINH_ID == id);
            if (result.DOANH_NGHIEP_ID != null)
            {
                result.TEN_DOANH_NGHIEP = this.Repository.Find<C_DOANH_NGHIEP>(x => x.ID == result.DOANH_NGHIEP_ID).TEN_DOANH_NGHIEP;
            }
            FileDTO file = _BangGiaQuyetDinhService.Find<D_BANGGIA_FILE, FileDTO>(x => x.BANGGIA_QUYETDINH_ID == id);
            if (file != null)
            {
                result.DATA_FILE = file.DATA_FILE;
                result.TEN_FILE = file.TEN_FILE;
            }
            result.ListBangGia = _HHDVBinhOnGiaService.Filter<HHDVBinhOnGiaDTO>(x => x.BANGGIA_QUYETDINH_ID == result.BANGGIA_QUYETDINH_ID).ToList();
            return result;
        }
        [HttpPost]
        public BangGiaQuyetDinhFormDTO<HHDVBinhOnGiaDTO> TongHopByListId(List<int> listId)
        {
            var result = new BangGiaQuyetDinhFormDTO<HHDVBinhOnGiaDTO>();
            int bangGiaQuyetDinhId = listId[0];
            // With exactly one id, the whole stored header and its file are copied. With more ids,
            // only DOANH_NGHIEP_ID, LOAI_DICH_VU, MA_DIA_BAN and DON_VI_ID are taken from the
            // first id, and IS_CAPNHAT_HESO is set to 0.
            if (listId.Count == 1)
            {
                result = _BangGiaQuyetDinhService.Find<BangGiaQuyetDinhFormDTO<HHDVBinhOnGiaDTO>>(x => x.BANGGIA_QUYETDINH_ID == bangGiaQuyetDinhId);
                FileDTO file = _BangGiaQuyetDinhService.Find<D_BANGGIA_FILE, FileDTO>(x => x.BANGGIA_QUYETDINH_ID == bangGiaQuyetDinhId);
                if (file != null)
                {
                    result.DATA_FILE = file.DATA_FILE;
                    result.TEN_FILE = file.TEN_FILE;
                }
            }
            else
            {
                var data = _BangGiaQuyetDinhService.Find<BangGiaQuyetDinhFormDTO<HHDVBinhOnGiaDTO>>(x => x.BANGGIA_QUYETDINH_ID == bangGiaQuyetDinhId);
                if (data != null)
                {
                    result.DOANH_NGHIEP_ID = data.DOANH_NGHIEP_ID;
                    result.LOAI_DICH_VU = data.LOAI_DICH_VU;
                    result.MA_DIA_BAN = data.MA_DIA_BAN;
                    result.DON_VI_ID = data.DON_VI_ID;
                    result.IS_CAPNHAT_HESO = 0;
                }
            }
            // Whichever branch ran, the result carries no decision id of its own and starts with
            // an empty row list.
            result.BANGGIA_QUYETDINH_ID = 0;
            result.ListBangGia = new List<HHDVBinhOnGiaDTO>();
            List<HHDVBinhOnGiaDTO> listReturn = new List<HHDVBinhOnGiaDTO>();
            if (listId != null && listId.Count > 0)
            {
                foreach (var item in listId)
                {

                    // itemStill collects the DULIEU_BANGGIA_ID of rows already absorbed into an
                    // earlier row or already emitted, so each row is used once per decision. It is
                    // rebuilt for every decision id.
                    List<int> itemStill = new List<int>();
                    var bangGiaList = _HHDVBinhOnGiaService.Filter<HHDVBinhOnGiaDTO>(x => x.BANGGIA_QUYETDINH_ID == item).ToList();
                    for (int i = 0; i < bangGiaList.Count; i++)
                    {
                        if (!itemStill.Contains(bangGiaList[i].DULIEU_BANGGIA_ID))
                        {
                            // The last row of the list has no later rows to compare against. If it
                            // was not absorbed earlier, it is emitted as-is, and its
                            // countTrungBinh is not reset.
                            if (i == bangGiaList.Count - 1)
                            {
                                listReturn.Add(bangGiaList[i]);
                            }
                            else
                            {
                                // Each candidate row starts its count at 1. SumFunction then
                                // raises the count once for every later row with the same
                                // HANG_HOA_ID, adding that row's four price fields into this one.
                                // Rows whose HANG_HOA_ID is null compare equal to each other here,
                                // so they are merged together as well.
                                bangGiaList[i].countTrungBinh = 1;
                                for (int j = i + 1; j < bangGiaList.Count; j++)
                                {
                                    if (bangGiaList[i].HANG_HOA_ID == bangGiaList[j].HANG_HOA_ID)
                                    {
                                        SumFunction(bangGiaList[i], bangGiaList[j]);
                                        itemStill.Add(bangGiaList[j].DULIEU_BANGGIA_ID);
                                    }
                                    // The emit step runs on the last inner iteration, after all
                                    // later rows have been summed. Averaging happens only when
                                    // something was merged, and the merged row's QUYCACH_CHATLUONG
                                    // is blanked because it no longer describes a single entry.
                                    if (j == bangGiaList.Count - 1)
                                    {
                                        if (bangGiaList[i].countTrungBinh > 1)
                                        {
                                            bangGiaList[i].QUYCACH_CHATLUONG = string.Empty;
                                            AverageFuntion(bangGiaList[i]);
                                        }
                                        listReturn.Add(bangGiaList[i]);
                                        itemStill.Add(bangGiaList[i].DULIEU_BANGGIA_ID);
                                    }
                                }
                            }
                        }
                    }
                }
                // The cross-decision pass repeats the same algorithm over listReturn. It also
                // skips every row whose HANG_HOA_ID is null, so those rows never reach the result
                // when several ids are merged.
                if (listId.Count > 1)
                {
                    List<int> itemStill2 = new List<int>();
                    for (int i = 0; i < listReturn.Count; i++)
                    {
                        if ((listReturn[i].HANG_HOA_ID).HasValue && !itemStill2.Contains(listReturn[i].DULIEU_BANGGIA_ID))
                        {
                            if (i == listReturn.Count - 1)
                            {
                                result.ListBangGia.Add(listReturn[i]);
                            }
                            else
                            {
                                // The count is reset to 1 before summing. This makes each row from
                                // pass one, already an average, weigh the same as any other row
                                // regardless of how many rows it was built from.
                                listReturn[i].countTrungBinh = 1;
                                for (int j = i + 1; j < listReturn.Count; j++)
                                {
                                    if (listReturn[i].HANG_HOA_ID == listReturn[j].HANG_HOA_ID)
                                    {
                                        SumFunction(listReturn[i], listReturn[j]);
                                        itemStill2.Add(listReturn[j].DULIEU_BANGGIA_ID);
                                    }
                                    if (j == listReturn.Count - 1)
                                    {
                                        if (listReturn[i].countTrungBinh > 1)
                                        {
                                            listReturn[i].QUYCACH_CHATLUONG = string.Empty;
                                            AverageFuntion(listReturn[i]);
                                        }
                                        result.ListBangGia.Add(listReturn[i]);
                                        itemStill2.Add(listReturn[i].DULIEU_BANGGIA_ID);
                                    }

                                }

                            }
                        }
                    }
                }
                else
                {
                    // With a single decision, the first pass's output is already final.
                    result.ListBangGia.AddRange(listReturn);
                }
            }
            return result;

        }
        /// <summary>
        /// Divides GIA_HIEN_HANH, GIA_MOI, GIA_TANG_GIAM and TY_LE_TANG_GIAM by countTrungBinh,
        /// turning the sums from SumFunction into means. Example: a sum of 300 with a count of 2
        /// gives 150. Callers here invoke it only when the count is above 1.
        /// </summary>
        private HHDVBinhOnGiaDTO AverageFuntion(HHDVBinhOnGiaDTO model)
        {
            if (model != null)
            {
                model.GIA_HIEN_HANH = (model.GIA_HIEN_HANH) / model.countTrungBinh;
                model.GIA_MOI = (model.GIA_MOI) / model.countTrungBinh;
                model.GIA_TANG_GIAM = (model.GIA_TANG_GIAM) / model.countTrungBinh;
                model.TY_LE_TANG_GIAM = (model.TY_LE_TANG_GIAM) / model.countTrungBinh;
            }

            return model;
        }
        /// <summary>
        /// Adds data2's four price fields into model and raises model.countTrungBinh by one. data2
        /// itself is left unchanged. Both arguments must be non-null; otherwise nothing changes.
        /// </summary>
        private HHDVBinhOnGiaDTO SumFunction(HHDVBinhOnGiaDTO model, HHDVBinhOnGiaDTO data2)
        {
            if (model != null && data2 != null)
            {
                model.GIA_HIEN_HANH = (model.GIA_HIEN_HANH) + (data2.GIA_HIEN_HANH);
                model.GIA_MOI = (model.GIA_MOI) + (data2.GIA_MOI);
                model.GIA_TANG_GIAM = (model.GIA_TANG_GIAM) + (data2.GIA_TANG_GIAM);
                model.TY_LE_TANG_GIAM = (model.TY_LE_TANG_GIAM) + (data2.TY_LE_TANG_GIAM);
                model.countTrungBinh++;
            }

            return model;
        }


        [HttpPost]
        [AllowAnonymous]
        public async Task<PagingResult<HHDVBinhOnGiaDTO>> GetPageTraCuuBangGia(PagingParams<HHDVBinhOnGiaAdvanceSearch, D_DULIEU_BANGGIA_HHDV, HHDVBinhOnGiaDTO> pagingParams)
        {
            ThongKeTruyCapDTO result = _ThongKeTruyCapService.Find<TK_LUOT_TRUY_CAP, ThongKeTruyCapDTO>(x => x.LOAI_DICH_VU == "HHDVBOG");
            if (result == null)
            {
                _ThongKeTruyCapService.CreateThongKeTruyCap("HHDVBOG", result);
            }
            else
            {
                _ThongKeTruyCapService.UpdateThongKeTruyCap(result.ID, result);
            }
            if (CurrentUser.UserId > 0)
            {
                int donViId = CurrentUser.DonViId;
                return await _HHDVBinhOnGiaService.GetPagedAsync(pagingParams.ToDtoPagingParams<HHDVBinhOnGiaDTO>(x => (x.TRANG_THAI == 2) || (x.TRANG_THAI != 2 && x.DON_VI_ID == donViId)));
            }
            else
            {
                return await _HHDVBinhOnGiaService.GetPagedAsync(pagingParams.ToDtoPagingParams<HHDVBinhOnGiaDTO>(x => (x.TRANG_THAI == 2) ));
            }
          
        }

        [HttpPost]
        public void CreateHHDVBinhOnGia(BangGiaQuyetDinhFormDTO<HHDVBinhOnGiaDTO> model)
        {
            using (var transaction = _HHDVBinhOnGiaService.BeginTransaction())
            {
                int userId = CurrentUser.UserId;
                _HHDVBinhOnGiaService.CreateHHDVBinhOnGia(model, userId);
                transaction.Commit();
            }
        }

        [HttpPut]
        public void UpdateHHDVBinhOnGia(int id, BangGiaQuyetDinhFormDTO<HHDVBinhOnGiaDTO> model)
        {
            using (var transaction = _HHDVBinhOnGiaService.BeginTransaction())
            {
                int userId = CurrentUser.UserId;
                _HHDVBinhOnGiaService.UpdateHHDVBinhOnGia(id, model, userId);
                transaction.Commit();
            }
        }
        [HttpDelete]
        public void DeleteByQuyetDinhId(int id)
        {
            using (var transaction = _HHDVBinhOnGiaService.BeginTransaction())
            {
                int userId = CurrentUser.UserId;
                _HHDVBinhOnGiaService.DeleteByQuyetDinhId(id, userId);
                transaction.Commit();
            }
        }

        
        [HttpPost]
        public async Task<DataPriceConfigurationDTO<HHDVBinhOnGiaDTO>> GetDataFromFileImport(BangGiaQuyetDinhFormDTO<HHDVBinhOnGiaDTO> model)
        {
            string sFileName = FileHelper.SaveFile(model.DATA_FILE_IMPORT, Path.GetFileName(model.TEN_FILE_IMPORT), null);
            var FilePath = ConfigurationManager.AppSettings["FileUploadPath"];
            if (!Path.IsPathRooted(FilePath))
            {
                FilePath = HttpContext.Current.Server.MapPath(FilePath);
            }
            var ListTemp = Path.Combine(FilePath, sFileName);
            if (!IsInsideFolder(FilePath, ListTemp))
            {
                throw new HttpResponseException(HttpStatusCode.BadRequest);
            }
            return await GetData(ListTemp);

        }
        private static bool IsInsideFolder(string folder, string path)
        {
            string basePath = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(path);
            return fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }
        [NonAction]
        public async Task<DataPriceConfigurationDTO<HHDVBinhOnGiaDTO>> GetData(string filePath)
        {
            // Scales the change ratio to a percentage.
            int temp1 = 100;
            DataPriceConfigurationDTO<HHDVBinhOnGiaDTO> result = new DataPriceConfigurationDTO<HHDVBinhOnGiaDTO>();
            result.ListDataPriceConfiguration = new List<HHDVBinhOnGiaDTO>();
            using (var excelPackage = new ExcelPackage(new FileInfo(filePath)))
            {
                var currentSheet = excelPackage.Workbook.Worksheets[1];
                var db = _repository.GetDbContext<CSDLGIA2Entities>();
                int soID = 0;
                // The highest existing row id is the base for temporary ids given to imported
                // rows. An empty table starts from 0.
                soID = db.D_DULIEU_BANGGIA_HHDV.Select(x => (int?)x.DULIEU_BANGGIA_ID).Max() ?? 0;
                bool flag = false;
                if (currentSheet.Cells["E1"].Value == null)
                {
                    flag = true;
                }
                else if (currentSheet.Cells["E1"].Value.ToString() != "HHDVDKG")
                {
                    flag = true;
                }
                if (flag == false)
                {
                    try
                    {
                        int start = 4;
                        while (currentSheet.Cells[start, 2].Value != null || currentSheet.Cells[start, 3].Value != null)
                        {
                            HHDVBinhOnGiaDTO model = new HHDVBinhOnGiaDTO();
                            try
                            {
                                // Catalog cells hold "id-text", as written to the hidden list
                                // sheet by GetFileTemplate. Only the part before the first '-' is
                                // converted. Example: "12-abc" gives HANG_HOA_ID 12, and a
                                // non-numeric prefix marks the row as an error.
                                if (currentSheet.Cells[start, 2].Value != null && currentSheet.Cells[start, 2].Value.ToString().Trim() != "")
                                {
                                    try
                                    {
                                        string[] Col4 = currentSheet.Cells[start, 2].Value.ToString().Trim().Split('-');
                                        model.HANG_HOA_ID = Convert.ToInt32(Col4[0]);
                                    }
                                    catch
                                    {
                                        model.isError = true;
                                    }
                                }
                                if (currentSheet.Cells[start, 3].Value != null && currentSheet.Cells[start, 3].Value.ToString().Trim() != "")
                                {
                                    try
                                    {
                                        model.QUYCACH_CHATLUONG = currentSheet.Cells[start, 3].Value.ToString().Trim();
                                    }
                                    catch
                                    {
                                        model.isError = true;
                                    }
                                }
                                if (currentSheet.Cells[start, 4].Value != null && currentSheet.Cells[start, 4].Value.ToString().Trim() != "")
                                {
                                    try
                                    {
                                        string[] Col5 = currentSheet.Cells[start, 4].Value.ToString().Trim().Split('-');
                                        model.DON_VI_TINH_ID = Convert.ToInt32(Col5[0]);
                                    }
                                    catch
                                    {
                                        model.isError = true;
                                    }
                                }
                                if (currentSheet.Cells[start, 5].Value != null && currentSheet.Cells[start, 5].Value.ToString().Trim() != "")
                                {
                                    try
                                    {
                                        model.GIA_HIEN_HANH = Convert.ToDecimal(currentSheet.Cells[start, 5].Value.ToString().Trim());
                                    }
                                    catch
                                    {
                                        model.isError = true;
                                    }
                                }
                                if (currentSheet.Cells[start, 6].Value != null && currentSheet.Cells[start, 6].Value.ToString().Trim() != "")
                                {
                                    try
                                    {
                                        model.GIA_MOI = Convert.ToDecimal(currentSheet.Cells[start, 6].Value.ToString().Trim());
                                    }
                                    catch
                                    {
                                        model.isError = true;
                                    }
                                }
                                if (currentSheet.Cells[start, 7].Value != null && currentSheet.Cells[start, 7].Value.ToString().Trim() != "")
                                {
                                    try
                                    {
                                        // GIA_TANG_GIAM is computed from the prices instead of
                                        // being read, and only when column G is non-empty. With no
                                        // new price it equals the current price. Otherwise it is
                                        // the absolute difference: current 100 and new 120 give
                                        // 20. A missing current price makes .Value throw, which
                                        // marks the row as an error.
                                        model.GIA_TANG_GIAM = model.GIA_MOI == null ? model.GIA_HIEN_HANH.Value : Math.Abs(model.GIA_MOI.Value - model.GIA_HIEN_HANH.Value);
                                    }
                                    catch
                                    {
                                        model.isError = true;
                                    }
                                }
                                if (currentSheet.Cells[start, 6].Value != null && currentSheet.Cells[start, 6].Value.ToString().Trim() != "")
                                {
                                    try
                                    {
                                        // This runs whenever column F is non-empty. Example: a
                                        // change of 20 on a current price of 100 gives
                                        // (20/100)*100 = 20. A current price of 0 makes the
                                        // decimal division throw, which flags the row.
                                        model.TY_LE_TANG_GIAM = model.GIA_HIEN_HANH == null ? 0 : (model.GIA_TANG_GIAM / model.GIA_HIEN_HANH) * temp1;
                                    }
                                    catch
                                    {
                                        model.isError = true;
                                    }
                                }


                                model.LOAI_DICH_VU = "HHDVBOG";
                                model.MA_DIA_BAN = CurrentUser.MaDiaBan;
                                // Gives each row a temporary id above the table's current maximum.
                                // Row 4 of the sheet becomes soID+1; for example, with soID 250,
                                // row 4 gets 251 and row 5 gets 252.
                                model.DULIEU_BANGGIA_ID = soID + start - 3;
                                if (!model.isError)
                                {
                                    // soBanGhi counts only rows without errors, while tongSoBanGhi
                                    // below counts every row read, because start began at 4.
                                    result.soBanGhi++;
                                }
                                result.ListDataPriceConfiguration.Add(model);
                                start++;
                            }
                            catch (Exception)
                            {
                                model.isError = true;
                                result.ListDataPriceConfiguration.Add(model);
                                start++;
                            }
                        }
                        result.tongSoBanGhi = start - 4;
                        excelPackage.Save();
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }
                }
                else
                {
                    result.iserror = true;
                    result.errormess = "Mẫu import dữ liệu không đúng. Vui lòng chọn đúng file mẫu.";
                    return result;
                }
            }
            return result;
        }

        [HttpGet]
        [AllowAnonymous]
        public async Task<HttpResponseMessage> GetFileTemplate()
        {
            //Tải file template về
            var FilePath = ConfigurationManager.AppSettings["FileTemplatePath"];
            string templateName = "dangkygiahhdv.xlsx";
            if (!Path.IsPathRooted(FilePath))
            {
                FilePath = HttpContext.Current.Server.MapPath(FilePath);
            }
            var templatePath = Path.Combine(FilePath, templateName);
            var arrDVCol = _HHDVBinhOnGiaService.Filter<C_HANG_HOA_DK_KK, HangHoaDichVuDTOSelect>(x => x.TRANG_THAI == 1).OrderBy(x => true).ToList();
            var arrDVTCol = _HHDVBinhOnGiaService.Filter<C_DON_VI_TINH, DonViTinhDTOSelect>(x => x.TRANG_THAI == 1).OrderBy(x => true).ToList();
            using (var excelPackage = new ExcelPackage(new FileInfo(templatePath)))
            {
                Dictionary<int, string> colList = new Dictionary<int, string>()
                    {
                        { 1, "A" },
                        { 2, "B" },
                        { 3, "C" },
                        { 4, "D" },
                        { 5, "E" },
                        { 6, "F" },
                        { 7, "G" },
                        { 8, "H" }
                    };
                //Tạo danh sách trực tiếp
                var currentSheet = excelPackage.Workbook.Worksheets[1];
                //Tạo sheet ẩn để sử dụng tạo danh sách cho cột ... theo kiểu load từ db
                var listSheet = excelPackage.Workbook.Worksheets.Add("ListData");

                // This marker is what GetData checks in E1 before it accepts an uploaded file.
                currentSheet.Cells["E1"].Value = "HHDVDKG";
                listSheet.Hidden = eWorkSheetHidden.Hidden;

                for (int i = 2; i < 10; i++)
                {
                    currentSheet.Column(i).Style.WrapText = true;
                    currentSheet.Column(i).Width = 40;
                    listSheet.Column(i).Width = 40;
                    listSheet.Column(i).Style.WrapText = true;
                }

                // The loop runs Count+1 times because row 1 is the header. Catalog entry k lands
                // in row k+2. Example: 3 units fill B2:B4, and the range below becomes
                // ListData!$B$2:$B$4.
                for (int i = 1; i <= arrDVTCol.Count() + 1; i++)
                {
                    if (i == 1)
                    {
                        listSheet.Cells["B" + i.ToString()].Value = "Danh sách đơn vị tính";
                        ValidateExcel.GetColor(listSheet, listSheet.Cells["B" + i.ToString()].Address);
                    }
                    else
                    {
                        listSheet.Cells["B" + i.ToString()].Style.Locked = true;
                        listSheet.Cells["B" + i.ToString()].Value = arrDVTCol[i - 2].id.ToString() + "-" + arrDVTCol[i - 2].text;
                    }
                }
                // This formula becomes the drop-down source for column D of the data sheet, the
                // unit column that GetData reads as DON_VI_TINH_ID.
                var listValueCol4 = listSheet.Name + "!" + listSheet.Cells["$B$2"].Address + ":" + listSheet.Cells["$B$" + (arrDVTCol.Count() + 1).ToString()].Address;
                for (int i = 1; i <= arrDVCol.Count() + 1; i++)
                {
                    if (i == 1)
                    {
                        listSheet.Cells["D" + i.ToString()].Value = "Danh sách hàng hóa";
                        ValidateExcel.GetColor(listSheet, listSheet.Cells["D" + i.ToString()].Address);
                    }
                    else
                    {
                        listSheet.Cells["B" + i.ToString()].Style.Locked = true;
                        listSheet.Cells["D" + i.ToString()].Value = arrDVCol[i - 2].id.ToString() + "-" + arrDVCol[i - 2].text;
                    }
                }

                // This formula becomes the drop-down source for column B of the data sheet, the
                // goods column that GetData reads as HANG_HOA_ID.
                var listValueCol2 = listSheet.Name + "!" + listSheet.Cells["$D$2"].Address + ":" + listSheet.Cells["$D$" + (arrDVCol.Count() + 1).ToString()].Address;

                // Row 3 receives only cell comments. Validation covers rows 4 to 51, matching the
                // row where GetData starts reading.
                for (int i = 3; i < 52; i++)
                {
                    if (i == 3)
                    {
                        //Thêm tooltips cho ô Col[1]
                        var comment1 = currentSheet.Cells[colList[1] + i.ToString()];
                        currentSheet.Comments.Add(comment1, "Chỉ được phép nhập số", "Admin:");
                        //Thêm tooltips cho ô Col[2]
                        var comment2 = currentSheet.Cells[colList[2] + i.ToString()];
                        currentSheet.Comments.Add(comment2, "Chọn từ danh mục Hàng hóa, dịch vụ, không cho phép nhập", "Admin:");
                        //Thêm tooltips cho ô Col[3]
                        var comment3 = currentSheet.Cells[colList[3] + i.ToString()];
                        currentSheet.Comments.Add(comment3, "Nhập text, chữ, số, kí tự đặc biệt", "Admin:");
                        //Thêm tooltips cho ô Col[4]
                        var comment4 = currentSheet.Cells[colList[4] + i.ToString()];
                        currentSheet.Comments.Add(comment4, "Chọn từ danh mục đơn vị tính, không cho phép nhập", "Admin:");
                        //Thêm tooltips cho ô Col[5]
                        var comment5 = currentSheet.Cells[colList[5] + i.ToString()];
                        currentSheet.Comments.Add(comment5, "Nhập định dạng số, tiền tệ", "Admin:");
                        //Thêm tooltips cho ô Col[6]
                        var comment6 = currentSheet.Cells[colList[6] + i.ToString()];
                        currentSheet.Comments.Add(comment6, "Nhập định dạng số, tiền tệ", "Admin:");
                        //Thêm tooltips cho ô Col[7]
                        var comment7 = currentSheet.Cells[colList[7] + i.ToString()];
                        currentSheet.Comments.Add(comment7, "Tự động tính theo công thức: mức giá kê khai mới - mức giá kê khai hiện hành (chỉ hiển thị số dương)", "Admin:");
                        //Thêm tooltips cho ô Col[8]
                        var comment8 = currentSheet.Cells[colList[8] + i.ToString()];
                        currentSheet.Comments.Add(comment8, "Mức tăng/giảm : mức giá đăng ký hiện hành * 100; Lấy 2 số sau dấu thập phân và làm đúng quy tắc làm tròn", "Admin:");

                    }
                    else
                    {
                        using (var cellCol1 = currentSheet.Cells["A" + i.ToString()])
                        {
                            ValidateExcel.GetDataValidation(currentSheet, cellCol1.Address, "text");
                        }
                        using (var cellCol2 = currentSheet.Cells["B" + i.ToString()])
                        {
                            //Tạo ràng buộc dữ liệu là chỉ tạo danh sách với cột 2
                            var valInt = currentSheet.DataValidations.AddListValidation(cellCol2.Address);
                            // The stop error style rejects any value not in the list, so column B
                            // can only hold "id-text" entries that GetData can split.
                            valInt.Formula.ExcelFormula = listValueCol2;
                            valInt.ShowErrorMessage = true;
                            valInt.ErrorStyle = ExcelDataValidationWarningStyle.stop;
                            valInt.Error = "Vui lòng chọn dữ liệu từ danh sách";
                            ValidateExcel.GetDataValidation(currentSheet, cellCol2.Address, "category");
                        }
                        using (var cellCol3 = currentSheet.Cells["C" + i.ToString()])
                        {
                            ValidateExcel.GetDataValidation(currentSheet, cellCol3.Address, "text");
                        }
                        using (var cellCol4 = currentSheet.Cells["D" + i.ToString()])
                        {
                            //Tạo ràng buộc dữ liệu là chỉ tạo danh sách với cột 4
                            var valInt = currentSheet.DataValidations.AddListValidation(cellCol4.Address);
                            valInt.Formula.ExcelFormula = listValueCol4;
                            valInt.ShowErrorMessage = true;
                            valInt.ErrorStyle = ExcelDataValidationWarningStyle.stop;
                            valInt.Error = "Vui lòng chọn dữ liệu từ danh sách";
                            ValidateExcel.GetDataValidation(currentSheet, cellCol4.Address, "category");
                        }
                        using (var cellCol5 = currentSheet.Cells["E" + i.ToString()])
                        {
                            ValidateExcel.GetDataValidation(currentSheet, cellCol5.Address, "number");
                        }
                        using (var cellCol6 = currentSheet.Cells["F" + i.ToString()])
                        {
                            ValidateExcel.GetDataValidation(currentSheet, cellCol6.Address, "number");
                        }
                        using (var cellCol7 = currentSheet.Cells["G" + i.ToString()])
                        {
                            // Columns G and H are filled through ValidateExcel.SumDataExel with
                            // the row index. On import, GetData recomputes both values from
                            // columns E and F.
                            ValidateExcel.SumDataExel(currentSheet, cellCol7.Address, "autoSumNumber", i);
                        }
                        using (var cellCol8 = currentSheet.Cells["H" + i.ToString()])
                        {
                            ValidateExcel.SumDataExel(currentSheet, cellCol8.Address, "autoSumValue", i);
                        }
                    }
                }
                //Cho workSheet là readonly
                currentSheet.Protection.IsProtected = true;
                listSheet.Protection.IsProtected = true;
                //Gửi file về client
                string templateNameFixed = "hhdvDangKyGia_Template_" + Guid.NewGuid().ToString() + ".xlsx";
                // The file name is made unique with a new Guid, so repeated downloads do not
                // collide on the client.
                var stream = new MemoryStream(excelPackage.GetAsByteArray());
                HttpResponseMessage result = Request.CreateResponse(HttpStatusCode.OK);
                result.Content = new StreamContent(stream);
                result.Content.Headers.ContentDisposition = new ContentDispositionHeaderValue("attachment");
                result.Content.Headers.ContentDisposition.FileName = templateNameFixed;
                result.Content.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream");
                excelPackage.Dispose();
                return result;
            }
        }
    }
}
