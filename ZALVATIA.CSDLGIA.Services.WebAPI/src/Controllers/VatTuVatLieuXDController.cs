/*
 * Serves HTTP endpoints over a hierarchical material catalogue and the price tables attached to
 * price decisions. It offers picker lookups, transactional create, update and read of a table, a
 * paged search, and Excel template export and import. Catalogue entries are nested by the prefix
 * code MA_PHAN_CAP, and several methods rely on that ordering or on prefix matching to reach
 * descendants. Imports run in two steps: the upload is saved under the FileUploadPath folder, then
 * a non-action helper parses the saved workbook with EPPlus and returns rows plus counts or error
 * flags. The STC import writes per-row failure marks back into the saved file and returns its
 * name, which GetDownloadFile later serves back.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.CSDLGIA.Data.Dto.Common;
using ZALVATIA.CSDLGIA.Data.Dto.HeThong;
using ZALVATIA.CSDLGIA.Data.Dto.HHDVNhaNuocDinhGia;
using ZALVATIA.CSDLGIA.Services;
using ZALVATIA.CSDLGIA.Services.BangGiaQuyetDinh;
using ZALVATIA.CSDLGIA.Services.GiaHangHoaDichVu;
using ZALVATIA.CSDLGIA.Services.HeThong;
using ZALVATIA.CSDLGIA.Services.Helper;
using ZALVATIA.CSDLGIA.Services.HHDVNhaNuocDinhGia;
using ZALVATIA.CSDLGIA.Services.WebAPI.Base;
using ZALVATIA.CSDLGIA.Services.WebAPI.Models;
using ZALVATIA.Utils.Repository;
using OfficeOpenXml.DataValidation;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.Entity;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using System.Web;
using System.Web.Http;
using OfficeOpenXml;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Controllers
{
    /// <summary>
    /// Write endpoints take the acting user's id from CurrentUser and pass it to the service
    /// alongside the posted model.
    /// </summary>
    public class VatTuVatLieuXDController : BaseController
    {
        #region Field

        private readonly IThongKeTruyCapService _ThongKeTruyCapService;
        private readonly IBangGiaQuyetDinhService _BangGiaQuyetDinhService;
        private readonly IRepository _repository;
        private readonly IDMVatTuVatLieuXDService _DMVatTuVatLieuXDService;
        private readonly IVatTuVatLieuXDService _VatTuVatLieuXDService;
        private readonly IDMDiaBanService _diaBanService;
        private readonly IDonViService _donViService;
        #endregion

        #region Ctor
        /// <summary>
        /// All dependencies arrive through the constructor; the IRepository&lt;int&gt; argument is
        /// kept as the IRepository used for direct DbContext access in getLoaiGias and the Excel
        /// readers.
        /// </summary>
        public VatTuVatLieuXDController(IBangGiaQuyetDinhService BangGiaQuyetDinhService, IRepository<int> repository, IThongKeTruyCapService thongKeTruyCapService, IDMVatTuVatLieuXDService DMVatTuVatLieuXDService, IVatTuVatLieuXDService VatTuVatLieuXDService, IDMDiaBanService diaBanService, IDonViService donViService)
        {
            this._ThongKeTruyCapService = thongKeTruyCapService;
            this._BangGiaQuyetDinhService = BangGiaQuyetDinhService;
            this._repository = repository;
            this._DMVatTuVatLieuXDService = DMVatTuVatLieuXDService;
            this._VatTuVatLieuXDService = VatTuVatLieuXDService;
            this._diaBanService = diaBanService;
            this._donViService = donViService;
        }
        #endregion Ctor
        #region Api

        [HttpGet]
        public async Task<List<DMVatTuVatLieuDTO>> GetListBangGiaVLXD()
        {
            // Returns the whole catalogue sorted by MA_PHAN_CAP; GetData uses it as the lookup
            // table for imported codes and GetFileTemplate uses it as the row order of the
            // template.
            return await _DMVatTuVatLieuXDService.Filter<DMVatTuVatLieuDTO>().OrderBy(x => x.MA_PHAN_CAP).ToListAsync();
        }

        [HttpPost]
        public async Task CreateVatTuVatLieuXD(BangGiaQuyetDinhFormDTO<DMVatTuVatLieuDTO> model)
        {
            // The service call runs inside a transaction opened from the same service; if it
            // throws, Commit is never reached and the transaction is disposed without being
            // committed.
            using (var trans = _VatTuVatLieuXDService.BeginTransaction())
            {
                int userId = CurrentUser.UserId;
                await _VatTuVatLieuXDService.CreateVatTuVatLieuXD(model, userId);
                trans.Commit();
            }
        }

        [HttpPut]
        public async Task UpdateVatTuVatLieuXD(int id, BangGiaQuyetDinhFormDTO<DMVatTuVatLieuDTO> model)
        {
            // Same pattern as create: the id selects the table to update, and nothing is committed
            // unless the service call returns normally.
            using (var trans = _VatTuVatLieuXDService.BeginTransaction())
            {
                int userId = CurrentUser.UserId;
                await _VatTuVatLieuXDService.UpdateVatTuVatLieuXD(id, model, userId);
                trans.Commit();
            }
        }

        [HttpGet]
        public async Task<BangGiaQuyetDinhFormDTO<DMVatTuVatLieuDTO>> GetVatTuVatLieuXDbyId(int id)
        {
            BangGiaQuyetDinhFormDTO<DMVatTuVatLieuDTO> result = new BangGiaQuyetDinhFormDTO<DMVatTuVatLieuDTO>();
            // Loads the decision header by id; the attached file is optional and its data and name
            // are only copied when a D_BANGGIA_FILE row exists for the same id.
            result = await _BangGiaQuyetDinhService.FindAsync<BangGiaQuyetDinhFormDTO<DMVatTuVatLieuDTO>>(x => x.BANGGIA_QUYETDINH_ID == id);

            var filePath = await _BangGiaQuyetDinhService.FindAsync<D_BANGGIA_FILE, FileDTO>(x => x.BANGGIA_QUYETDINH_ID == id);

            if (filePath != null)
            {
                result.DATA_FILE = filePath.DATA_FILE;
                result.TEN_FILE = filePath.TEN_FILE;
            }
            // Detail rows are filtered by the header's own id and returned in STT order.
            result.ListBangGia = await _VatTuVatLieuXDService.Filter<DMVatTuVatLieuDTO>(x => x.BANGGIA_QUYETDINH_ID == result.BANGGIA_QUYETDINH_ID).OrderBy(x => x.STT).ToListAsync();
            return result;
        }

        [HttpGet]
        [AllowAnonymous]
        public async Task<List<Select2Item<string>>> getLoaiGias(int quy, int nam, string madiaban, string banggia)
        {
            using (var e = _repository.GetDbContext<CSDLGIA2Entities>())
            {
                // Non-detail rows (LA_GIA_CHI_TIET false) of the table matching quarter, year,
                // area and table type; the query is only executed by the Count and ToList calls
                // below.
                var lToReturn = e.D_DULIEU_BANGGIA_VLXD.Where(x => x.LA_GIA_CHI_TIET == false && x.D_BANGGIA_QUYETDINH.NAM == nam && x.D_BANGGIA_QUYETDINH.QUY == quy && x.D_BANGGIA_QUYETDINH.MA_DIA_BAN == madiaban && x.D_BANGGIA_QUYETDINH.LOAI_DICH_VU == banggia);
                if (lToReturn.Count() == 0)
                {
                    int dulieuqdID = 0;
                    // With no table for that period, the fallback is the table with the highest
                    // BANGGIA_QUYETDINH_ID for the same area and type regardless of quarter or
                    // year; the Count guard keeps Max from running on an empty set.
                    var iquery = e.D_BANGGIA_QUYETDINH.Where(x => x.MA_DIA_BAN == madiaban && x.LOAI_DICH_VU == banggia)?.Select(x => x.BANGGIA_QUYETDINH_ID);
                    if (iquery.Count() > 0) { 
                        dulieuqdID = iquery.Max();
                    }
                    // If no table exists for the area and type at all, dulieuqdID stays 0 and the
                    // original empty query is returned as an empty list.
                    if (dulieuqdID > 0)
                    {
                        lToReturn = e.D_DULIEU_BANGGIA_VLXD.Where(x => x.LA_GIA_CHI_TIET == false && x.D_BANGGIA_QUYETDINH.BANGGIA_QUYETDINH_ID == dulieuqdID);
                    }

                }
                var lisdata = lToReturn.OrderBy(x => x.SAP_XEP).ToList();
                foreach (D_DULIEU_BANGGIA_VLXD item in lisdata)
                {
                    // Indents names by level for a flat dropdown: CAP 2 gets one dash, 3 two, 4
                    // three, so a level-3 "Sand" becomes "--Sand"; level 1 and any other level are
                    // left as is.
                    switch (item.CAP)
                    {
                        case 2:
                            item.TEN_VAT_LIEU = "-" + item.TEN_VAT_LIEU;
                            break;
                        case 3:
                            item.TEN_VAT_LIEU = "--" + item.TEN_VAT_LIEU;
                            break;
                        case 4:
                            item.TEN_VAT_LIEU = "---" + item.TEN_VAT_LIEU;
                            break;
                        default: break;
                    }
                }
                // Both id and text are the indented name, so the value posted back by the picker
                // includes the dashes.
                return lisdata.Select(x => new Select2Item<string> { id = x.TEN_VAT_LIEU, text = x.TEN_VAT_LIEU }).ToList();
            }
        }

        [HttpGet]
        [AllowAnonymous]
        public async Task<List<DiaBanSelect>> getAllDiaBanByMaDBCha(string ma)
        {
            // Only areas at Cap 1 whose parent code equals the given code are returned.
            return await _diaBanService.Filter<DiaBanSelect>(x => x.MaDiaBanCha == ma && x.Cap == 1).ToListAsync();
        }

        [HttpGet]
        [AllowAnonymous]
        public async Task<List<DMVatLieuSelect>> GetAllLoaiVatLieuXD()
        {
            // Top-level categories are the entries with no parent (LOAI_CHA_ID null).
            return await _DMVatTuVatLieuXDService.Filter<DMVatLieuSelect>(x => x.LOAI_CHA_ID == null).ToListAsync();
        }

        [HttpGet]
        [AllowAnonymous]
        public async Task<List<DMVatLieuSelect>> GetAllVatLieuXDByMa(int ma)
        {

            var listData = new List<DMVatLieuSelect>();
            // Looks up the category by id; an unknown id yields an empty list rather than an
            // error.
            var loaiCha = await _DMVatTuVatLieuXDService.FindAsync<DMVatLieuSelect>(x => x.id == ma);
            if (loaiCha != null)
            {
                // Prefix match on MA_PHAN_CAP reaches leaves at any depth below the category, e.g.
                // code "02" matches "0201" and "020305", but only entries flagged LA_CAP_NHO_NHAT
                // are kept.
                listData = await _DMVatTuVatLieuXDService.Filter<DMVatLieuSelect>(x => x.MA_PHAN_CAP.StartsWith(loaiCha.MA_PHAN_CAP) && x.LA_CAP_NHO_NHAT == true).ToListAsync();
            }
            return listData;
        }

        [HttpPost]
        [AllowAnonymous]
        public async Task<PagingResult<VatTuVatLieuDTO>> GetPageTraCuuBangGiaVLXD(PagingParams<VatTuVatLieuAdvanceSearch, D_DULIEU_BANGGIA_VLXD, VatTuVatLieuDTO> pagingParams)
        {
            var result = new PagingResult<VatTuVatLieuDTO>();


            #region Thong ke

            // Every search is counted in the access-statistics record keyed "VLXD", which is
            // created on first use and updated afterwards.
            var thongke = _ThongKeTruyCapService.Find<ThongKeTruyCapDTO>(x => x.LOAI_DICH_VU == "VLXD");
            if (thongke == null)
            {
                _ThongKeTruyCapService.CreateThongKeTruyCap("VLXD", thongke);
            }
            else
            {
                _ThongKeTruyCapService.UpdateThongKeTruyCap(thongke.ID, thongke);
            }
            #endregion


            // The endpoint is anonymous, so a positive UserId marks a signed-in caller, who
            // additionally sees rows in other statuses from units in their own subtree.
            if (CurrentUser.UserId > 0)
            {
                var donViId = CurrentUser.DonViId;
                var donViInfo = _donViService.Find<DonViDTO>(x => x.Id == donViId);
                var maPhanCap = donViInfo.MaPhanCap;
                // The subtree is every unit whose MaPhanCap starts with the caller unit's code,
                // the caller's unit included.
                var listDonVi = _donViService.Filter<DonViDTO>(x => x.MaPhanCap.StartsWith(maPhanCap))
                    .Select(x => x.Id).ToList();

                // Since && binds tighter than ||, this keeps detail rows with TRANG_THAI 2 from
                // any unit, plus detail rows in any other status whose DON_VI_ID is in the
                // caller's subtree.
                result = await _VatTuVatLieuXDService.GetPagedAsync(pagingParams.ToDtoPagingParams(
                x => (x.TRANG_THAI == 2 && x.LA_GIA_CHI_TIET == true) || (x.TRANG_THAI != 2) && listDonVi.Contains((int)x.DON_VI_ID) && x.LA_GIA_CHI_TIET == true
                ));
            }
            else
            {
                // Anonymous callers only see detail rows with TRANG_THAI 2.
                result = await _VatTuVatLieuXDService.GetPagedAsync(pagingParams.ToDtoPagingParams(
                x => (x.TRANG_THAI == 2 && x.LA_GIA_CHI_TIET == true)
                ));
            }
            // Each row on the page costs two more awaited service calls: one fills the parent
            // category name, the other returns text appended to TEN_VAT_LIEU.
            foreach (var item in result.Items)
            {
                item.TEN_LOAI_VAT_LIEU = await _DMVatTuVatLieuXDService.GetTenLoaiVatLieuCha(item.LOAI_CHA_ID);
                item.TEN_VAT_LIEU = item.TEN_VAT_LIEU + await _DMVatTuVatLieuXDService.GetTenVatLieuCha(item.LOAI_CHA_ID);
            }
            return result;
        }

        [HttpPost]
        public async Task CreateCongBoVatTuVatLieuXD(BangGiaQuyetDinhFormDTO<int> model)
        {
            // Publication goes through the same transaction pattern; the model here carries ints
            // rather than catalogue rows.
            using (var trans = _VatTuVatLieuXDService.BeginTransaction())
            {
                int userId = CurrentUser.UserId;
                await _VatTuVatLieuXDService.CreateCongBoVatTuVatLieuXD(model, userId);
                trans.Commit();
            }
        }

        [HttpPost]
        public async Task<DataPriceConfigurationDTO<DMVatTuVatLieuDTO>> GetDataFromFileImport(BangGiaQuyetDinhFormDTO<DMVatTuVatLieuDTO> model)
        {
            DataPriceConfigurationDTO<DMVatTuVatLieuDTO> listBangGiaVLXD = new DataPriceConfigurationDTO<DMVatTuVatLieuDTO>();
            var link = string.Empty;

            // The base64 upload is written to disk first; the name returned by SaveFile is then
            // joined with the upload folder.
            var fileName = FileHelper.SaveFile(model.DATA_FILE_IMPORT, model.TEN_FILE_IMPORT, null);
            string folderUpload = ConfigurationManager.AppSettings["FileUploadPath"];

            // Kiểm tra xem thư mục là đường dẫn tuyệt đối hay tương đối
            if (!Path.IsPathRooted(folderUpload))
            {
                // Nếu là đường dẫn tương đối, chuyển thành đường dẫn tuyệt đối
                folderUpload = HttpContext.Current.Server.MapPath(folderUpload);
            }

            string filePath = Path.Combine(folderUpload, fileName);
            // Parsing works on the saved copy rather than the request body, and GetData saves the
            // workbook back into that same file.
            return await GetData(filePath);
        }


        [NonAction]
        public async Task<DataPriceConfigurationDTO<DMVatTuVatLieuDTO>> GetData(string filePath)
        {
            // The full catalogue is loaded first and becomes the result list: sheet rows only fill
            // in prices on matching entries and never add new ones.
            DataPriceConfigurationDTO<DMVatTuVatLieuDTO> listBangGiaVLXD = new DataPriceConfigurationDTO<DMVatTuVatLieuDTO>();
            listBangGiaVLXD.ListDataPriceConfiguration = await GetListBangGiaVLXD();
            using (ExcelPackage package = new ExcelPackage(new FileInfo(filePath)))
            {
                //get the first worksheet  
                ExcelWorksheet worksheetA = package.Workbook.Worksheets[1];
                var db = _repository.GetDbContext<CSDLGIA2Entities>();
                int id = 0;
                // Temporary ids are offset from the current maximum DULIEU_BANGGIA_VLXD_ID, or
                // from 0 when the table is empty.
                id = db.D_DULIEU_BANGGIA_VLXD.Max(x => (int?)x.DULIEU_BANGGIA_VLXD_ID) ?? 0;

                bool iserror = false;
                // Cell D1 must hold the marker "VLXD"; a blank or different value rejects the file
                // with the message below and nothing is parsed.
                if (worksheetA.Cells["D1"].Value == null)
                {
                    iserror = true;
                }
                else if (worksheetA.Cells["D1"]
                                    .Value.ToString() != "VLXD")
                {
                    iserror = true;
                }
                if (!iserror)
                {
                    try
                    {
                        int row = 4; // heading is row 4
                        int count = 0;
                        while (true)
                        {
                            // Reading stops at the first row where both column B and column C are
                            // empty, so a blank row ends the import even if data follows it.
                            if (worksheetA.Cells[row, 2].Value == null && worksheetA.Cells[row, 3].Value == null) // none value
                            {
                                break; // exit while
                            }
                            // Column E carries the catalogue code; rows without it, such as group
                            // headings, are skipped and not counted.
                            if (worksheetA.Cells[row, 5].Value != null)
                            {
                                // Matching is by trimmed code against MA_PHAN_CAP; Find returns
                                // the first match, so a code repeated in the sheet updates the
                                // same entry again with the later row's price and id.
                                var item = listBangGiaVLXD.ListDataPriceConfiguration.Find(x => x.MA_PHAN_CAP == worksheetA.Cells[row, 5].Value.ToString().Trim());
                                // Rows with an unknown code still count toward tongSoBanGhi but
                                // never toward soBanGhi.
                                if (item == null)
                                {
                                    count++;
                                    row++;
                                    continue;
                                }
                                try
                                {
                                    // Column D holds the unit price; a blank cell leaves the
                                    // catalogue price unchanged, and text that Convert.ToDecimal
                                    // rejects flags the entry instead of failing the whole import.
                                    if (worksheetA.Cells[row, 4].Value != null)
                                    {
                                        if (worksheetA.Cells[row, 4].Value.ToString().Trim() != "")
                                        {
                                            try
                                            {
                                                item.DON_GIA = Convert.ToDecimal(worksheetA.Cells[row, 4].Value.ToString().Trim());
                                            }
                                            catch (Exception)
                                            {
                                                item.isError = true;
                                            }
                                        }
                                    }
                                    // Id is offset by sheet row: with a maximum stored id of 100,
                                    // row 4 gets 101 and row 9 gets 106.
                                    item.DULIEU_BANGGIA_VLXD_ID = id + row - 3;
                                    // soBanGhi counts matched rows whose entry carries no error
                                    // flag, while tongSoBanGhi counts every row that had a code in
                                    // column E.
                                    if (!item.isError)
                                    {
                                        listBangGiaVLXD.soBanGhi = listBangGiaVLXD.soBanGhi + 1;
                                    }

                                    row++;
                                }
                                catch (Exception ex)
                                {
                                    var err = ex.InnerException;
                                    item.isError = true;
                                    row++;
                                }
                                count++;
                            }
                            else
                            {
                                row++;
                            }
                        }
                        listBangGiaVLXD.tongSoBanGhi = count;
                        package.Save(); //Save the workbook.

                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }
                }
                else
                {
                    listBangGiaVLXD.iserror = true;
                    listBangGiaVLXD.errormess = "Mẫu import dữ liệu không đúng. Vui lòng chọn đúng file mẫu.";
                }
            }
            return listBangGiaVLXD;
        }
        [HttpGet]
        [AllowAnonymous]
        public async Task<HttpResponseMessage> GetFileTemplate()
        {
            // The template folder comes from FileTemplatePath, and the fixed workbook
            // vattuvatlieuxaydung.xlsx in it is refilled from the current catalogue on every
            // request.
            string fileTempalte = ConfigurationManager.AppSettings["FileTemplatePath"];

            // Kiểm tra xem thư mục là đường dẫn tuyệt đối hay tương đối
            if (!Path.IsPathRooted(fileTempalte))
            {
                // Nếu là đường dẫn tương đối, chuyển thành đường dẫn tuyệt đối
                fileTempalte = HttpContext.Current.Server.MapPath(fileTempalte);
            }

            FileInfo existingFile = new FileInfo(Path.Combine(fileTempalte, "vattuvatlieuxaydung.xlsx"));
            var title1 = "Chỉ được phép nhập số";
            var title2 = "TH";
            using (ExcelPackage package = new ExcelPackage(existingFile))
            {
                //get the first worksheet  
                var worksheetA = package.Workbook.Worksheets[1];
                var cell1 = worksheetA.Cells["D3"];
                ValidateExcel.GetWarning(worksheetA, cell1, title1, title2);
                var listBangGiaVLXD = await GetListBangGiaVLXD();
                // Catalogue entries are written from sheet row 5 down, one row and one STT per
                // entry, so the 7th entry lands on row 11 with STT 7.
                var indexRow = 5;
                var indexSTT = 1;
                for (int i = 0; i < listBangGiaVLXD.Count(); i++)
                {
                    // Top-level entries become bold, upper-cased headings with no unit or price.
                    if (listBangGiaVLXD[i].LOAI_CHA_ID == null)
                    {

                        using (var stt = worksheetA.Cells["B" + indexRow])
                        {
                            stt.Value = indexSTT;
                            stt.Style.Font.Bold = true;
                        }
                        using (var ten = worksheetA.Cells["C" + indexRow])
                        {
                            ten.Value = listBangGiaVLXD[i].TEN_VAT_LIEU.ToUpper();
                            ten.Style.Font.Bold = true;
                        }
                    }

                    // Intermediate groups, having a parent but not being leaves, become bold
                    // italic headings.
                    if (listBangGiaVLXD[i].LOAI_CHA_ID != null && listBangGiaVLXD[i].LA_CAP_NHO_NHAT == false)
                    {
                        using (var stt = worksheetA.Cells["B" + indexRow])
                        {
                            stt.Value = indexSTT;
                            stt.Style.Font.Italic = true;
                            stt.Style.Font.Bold = true;
                        }
                        using (var ten = worksheetA.Cells["C" + indexRow])
                        {
                            ten.Value = listBangGiaVLXD[i].TEN_VAT_LIEU;
                            ten.Style.Font.Italic = true;
                            ten.Style.Font.Bold = true;
                        }
                    }

                    // Only leaves get a unit, an editable price with numeric validation and the
                    // hidden code; a top-level entry that is also a leaf passes the first branch
                    // and this one, so it keeps the bold font but its name is rewritten in
                    // original case.
                    if (listBangGiaVLXD[i].LA_CAP_NHO_NHAT == true)
                    {
                        using (var stt = worksheetA.Cells["B" + indexRow])
                        {
                            stt.Value = indexSTT;
                        }
                        using (var ten = worksheetA.Cells["C" + indexRow])
                        {
                            ten.Value = listBangGiaVLXD[i].TEN_VAT_LIEU;
                        }
                        using (var donvitinh = worksheetA.Cells["D" + indexRow])
                        {
                            donvitinh.Value = listBangGiaVLXD[i].DON_VI_TINH;
                        }
                        using (var gia = worksheetA.Cells["E" + indexRow])
                        {
                            ValidateExcel.GetDataValidation(worksheetA, gia.Address, "Number");
                            gia.Value = listBangGiaVLXD[i].DON_GIA;
                        }
                        using (var maphancap = worksheetA.Cells["A" + indexRow])
                        {
                            maphancap.Value = listBangGiaVLXD[i].MA_PHAN_CAP;
                            maphancap.Style.Numberformat.Format = ";;;"; // Ẩn hiển thị giá trị trong ô
                        }
                    }
                    indexRow = indexRow + 1;
                    indexSTT = indexSTT + 1;
                }
                // Protection is switched on after filling, so the lock settings already carried by
                // the template cells decide what users can edit.
                worksheetA.Protection.IsProtected = true;
                // A GUID in the download name keeps each generated template distinct; the package
                // is only serialised to memory, so the template file on disk is left unchanged.
                var fileName = "VatTuVatLieuXayDung_Template_" + Guid.NewGuid().ToString() + ".xlsx";
                var stream = new MemoryStream(package.GetAsByteArray());
                var result = Request.CreateResponse(HttpStatusCode.OK);
                result.Content = new StreamContent(stream);
                result.Content.Headers.ContentDisposition = new System.Net.Http.Headers.ContentDispositionHeaderValue("attachment");
                result.Content.Headers.ContentDisposition.FileName = fileName;
                result.Content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/octet-stream");
                package.Dispose();
                return result;

            }

        }

        [HttpPost]
        public async Task<DataPriceConfigurationDTO<DMVatTuVatLieuDTO>> GetDataFromFileImportSTC(BangGiaQuyetDinhFormDTO<DMVatTuVatLieuDTO> model)
        {
            DataPriceConfigurationDTO<DMVatTuVatLieuDTO> listBangGiaVLXD = new DataPriceConfigurationDTO<DMVatTuVatLieuDTO>();
            var link = string.Empty;
            string FileBase64 = string.Empty;
            FileBase64 = model.DATA_FILE_IMPORT;
            // Unlike GetDataFromFileImport, the saved file name is handed back in filePath so the
            // annotated workbook can be fetched later through GetDownloadFile.
            var uniqueFilePath = FileHelper.SaveFile(FileBase64, model.TEN_FILE_IMPORT, null);
            string folderUpload = ConfigurationManager.AppSettings["FileUploadPath"];

            // Kiểm tra xem thư mục là đường dẫn tuyệt đối hay tương đối
            if (!Path.IsPathRooted(folderUpload))
            {
                // Nếu là đường dẫn tương đối, chuyển thành đường dẫn tuyệt đối
                folderUpload = HttpContext.Current.Server.MapPath(folderUpload);
            }

            string filePath = Path.Combine(folderUpload, uniqueFilePath);
            // LOAI_DICH_VU selects which worksheet of the upload is read.
            var result = await GetDataSTC(filePath, model.LOAI_DICH_VU);
            result.filePath = uniqueFilePath;
            return result;
        }


        [NonAction]
        public async Task<DataPriceConfigurationDTO<DMVatTuVatLieuDTO>> GetDataSTC(string filePath, string loaiDichVu)
        {
            FileInfo existingFile = new FileInfo(filePath);
            DataPriceConfigurationDTO<DMVatTuVatLieuDTO> listBangGiaVLXD = new DataPriceConfigurationDTO<DMVatTuVatLieuDTO>();
            // Rows come straight from the sheet rather than from the catalogue, so the result
            // mirrors the file, including rows the catalogue does not contain.
            listBangGiaVLXD.ListDataPriceConfiguration = GetListBangGiaVLXDFromExcel(existingFile, loaiDichVu);
            // These hold the latest non-leaf name seen at each level while rows are walked in
            // sheet order, so each row inherits the names of the groups above it.
            var tenloaicap1 = "";
            var tenloaicap2 = "";
            var tenloaicap3 = "";
            var tenloaicap4 = "";
            Stopwatch stopWatch = new Stopwatch();
            stopWatch.Start();
            for (int i = 0; i < listBangGiaVLXD.ListDataPriceConfiguration.Count(); i++)
            {
                var item = listBangGiaVLXD.ListDataPriceConfiguration[i];

                // Level 1 names are always recorded, while levels 2 to 4 only record non-leaf
                // rows; e.g. rows (1, "Cement"), (2, "Grey", group), (3, "PC40", leaf) give the
                // leaf TEN_PHAN_LOAI_1 "Cement" and TEN_PHAN_LOAI_2 "Grey".
                if (item.CAP == 1)
                {
                    tenloaicap1 = item.TEN_VAT_LIEU;
                }
                if (item.CAP == 2)
                {
                    item.TEN_PHAN_LOAI_1 = tenloaicap1;
                    if (item.LA_CAP_NHO_NHAT != true)
                    {
                        tenloaicap2 = item.TEN_VAT_LIEU;
                    }
                }
                if (item.CAP == 3)
                {
                    item.TEN_PHAN_LOAI_1 = tenloaicap1;
                    item.TEN_PHAN_LOAI_2 = tenloaicap2;
                    if (item.LA_CAP_NHO_NHAT != true)
                    {
                        tenloaicap3 = item.TEN_VAT_LIEU;
                    }

                }
                if (item.CAP == 4)
                {
                    item.TEN_PHAN_LOAI_1 = tenloaicap1;
                    item.TEN_PHAN_LOAI_2 = tenloaicap2;
                    item.TEN_PHAN_LOAI_3 = tenloaicap3;
                    if (item.LA_CAP_NHO_NHAT != true)
                    {
                        tenloaicap4 = item.TEN_VAT_LIEU;
                    }
                }
                // Level 5 rows only inherit names and never become a group name for later rows.
                if (item.CAP == 5)
                {
                    item.TEN_PHAN_LOAI_1 = tenloaicap1;
                    item.TEN_PHAN_LOAI_2 = tenloaicap2;
                    item.TEN_PHAN_LOAI_3 = tenloaicap3;
                    item.TEN_PHAN_LOAI_4 = tenloaicap4;
                }
            }

            stopWatch.Stop();

            // Get the elapsed time as a TimeSpan value.
            TimeSpan ts = stopWatch.Elapsed;

            string elapsedTime = "Time taken: " + ts.ToString(@"m\:ss\.fff");

            return listBangGiaVLXD;
        }

        public List<DMVatTuVatLieuDTO> GetListBangGiaVLXDFromExcel(FileInfo excel, string loaiDichVu)
        {
            List<DMVatTuVatLieuDTO> listdata = new List<DMVatTuVatLieuDTO>();
            using (ExcelPackage package = new ExcelPackage(excel))
            {
                // The sheet is picked by table type: "VLXD" reads "cacloai", "VLXDTP" reads
                // "tpbg", and any other value, null included, reads "noisx".
                var worksheet = loaiDichVu == "VLXD" ? package.Workbook.Worksheets["cacloai"] : loaiDichVu == "VLXDTP" ? package.Workbook.Worksheets["tpbg"] : package.Workbook.Worksheets["noisx"];

                var db = _repository.GetDbContext<CSDLGIA2Entities>();
                int id = 0;
                // The id base is the current maximum DULIEU_BANGGIA_VLXD_ID, or 1 when the table
                // is empty.
                if (db.D_DULIEU_BANGGIA_VLXD.FirstOrDefault() != null)
                {
                    id = db.D_DULIEU_BANGGIA_VLXD.Max(x => x.DULIEU_BANGGIA_VLXD_ID);
                }
                else
                {
                    id = 1;
                }

               
                // Data starts on sheet row 5, and STT is the row minus 4, so row 5 becomes STT 1.
                int startrow = 5;

                Stopwatch stopWatch = new Stopwatch();
                stopWatch.Start();

                while (true)
                {
                    // The first row with an empty name in column C ends the sheet.
                    if (worksheet.Cells[startrow, 3].Value == null)
                    {
                        break;
                    }
                    try
                    {
                        var data = listdata;
                        DMVatTuVatLieuDTO item = new DMVatTuVatLieuDTO();
                        item.STT = startrow - 4;
                        if (worksheet.Cells[startrow, 1].Value != null)
                        {
                            if (worksheet.Cells[startrow, 1].Value.ToString().Trim() != "")
                            {
                                try
                                {
                                    // Column A holds the level; a non-integer value marks the row
                                    // as failed and writes "Không thành công" into column F of the
                                    // uploaded copy.
                                    item.CAP = Convert.ToInt32(worksheet.Cells[startrow, 1].Value.ToString().Trim());
                                }
                                catch (Exception)
                                {
                                    item.isError = true;
                                    worksheet.Cells[startrow, 6].Value = "Không thành công";
                                }
                            }
                        }
                        if (worksheet.Cells[startrow, 3].Value != null)
                        {
                            if (worksheet.Cells[startrow, 3].Value.ToString().Trim() != "")
                            {
                                try
                                {
                                    item.TEN_VAT_LIEU = worksheet.Cells[startrow, 3].Value.ToString().Trim();
                                }
                                catch (Exception)
                                {
                                    item.isError = true;
                                    worksheet.Cells[startrow, 6].Value = "Không thành công";
                                }
                            }
                        }
                        if (worksheet.Cells[startrow, 4].Value != null)
                        {
                            if (worksheet.Cells[startrow, 4].Value.ToString().Trim() != "")
                            {
                                try
                                {
                                    item.DON_VI_TINH = worksheet.Cells[startrow, 4].Value.ToString().Trim();
                                }
                                catch (Exception)
                                {
                                    item.isError = true;
                                    worksheet.Cells[startrow, 6].Value = "Không thành công";
                                }
                            }
                        }
                        // A non-empty price in column E is what makes a row a leaf with a detail
                        // price, and rows without one become groups with both flags false; a price
                        // that is not a decimal keeps the leaf flags but marks the row failed.
                        if (worksheet.Cells[startrow, 5].Value != null && worksheet.Cells[startrow, 5].Value.ToString().Trim() != "")
                        {
                            try
                            {
                                item.LA_CAP_NHO_NHAT = true;
                                item.LA_GIA_CHI_TIET = true;
                                item.DON_GIA = Convert.ToDecimal(worksheet.Cells[startrow, 5].Value.ToString().Trim());
                            }
                            catch (Exception)
                            {
                                item.isError = true;
                                worksheet.Cells[startrow, 6].Value = "Không thành công";
                            }
                        }
                        else
                        {
                            item.LA_GIA_CHI_TIET = false;
                            item.LA_CAP_NHO_NHAT = false;
                        }
                        // With a base of 100, row 5 gets id 102 and row 6 gets 103.
                        item.DULIEU_BANGGIA_VLXD_ID = id + startrow - 3;
                        // Failed rows are still added with isError set, so the client sees every
                        // row in sheet order.
                        data.Add(item);
                        listdata = data;
                        startrow = startrow + 1;

                    }
                    catch (Exception ex)
                    {
                        // An unexpected error drops the row without adding it, and advancing
                        // startrow here keeps the loop from retrying the same row forever.
                        var err = ex.InnerException;
                        startrow = startrow + 1;
                    }
                }

                stopWatch.Stop();

                // Get the elapsed time as a TimeSpan value.
                TimeSpan ts = stopWatch.Elapsed;

                string elapsedTime = "Time taken: " + ts.ToString(@"m\:ss\.fff");
                package.Save();
            }
            // By this point the workbook has been saved over the uploaded file, so the column F
            // failure marks persist for GetDownloadFile.
            return listdata;
        }


        public async Task<HttpResponseMessage> GetDownloadFile(string filePath)
        {
            // filePath is the name returned by GetDataFromFileImportSTC, resolved against the same
            // upload folder.
            string uploadFolder = ConfigurationManager.AppSettings["FileUploadPath"];

            if (!Path.IsPathRooted(uploadFolder))
            {
                uploadFolder = HttpContext.Current.Server.MapPath(uploadFolder);
            }

            string fullPath = Path.Combine(uploadFolder, filePath);

            // Both paths are normalised with GetFullPath, and the result must start with the
            // upload root plus a trailing separator, so names that resolve outside the folder
            // through "..", or into a sibling folder sharing the prefix, get 400.
            string rootPath = Path.GetFullPath(uploadFolder).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            if (!Path.GetFullPath(fullPath).StartsWith(rootPath, StringComparison.OrdinalIgnoreCase))
            {
                return Request.CreateResponse(HttpStatusCode.BadRequest);
            }

            // Whatever the stored name, the file is read whole into memory and offered as
            // KetQuaImport.xlsx.
            var fileName = "KetQuaImport" + ".xlsx";
            var stream = new MemoryStream(File.ReadAllBytes(fullPath));
            var result = Request.CreateResponse(HttpStatusCode.OK);
            result.Content = new StreamContent(stream);
            result.Content.Headers.ContentDisposition = new System.Net.Http.Headers.ContentDispositionHeaderValue("attachment");
            result.Content.Headers.ContentDisposition.FileName = fileName;
            result.Content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/octet-stream");

            return result;
        }


        [HttpGet]
        public async Task<List<DMVatTuVatLieuDTO>> GetListBangGia(int? quy = 0, int? nam = 0, string maDiaBan = null, string loaiBangGia = null)
        {
            List<DMVatTuVatLieuDTO> listBangGia = new List<DMVatTuVatLieuDTO>();

            // Looks for the previous quarter's table of the same year, type and area: quy 3 looks
            // for quarter 2, but quy 1 or the default 0 is kept as is, so quarter 1 looks at
            // itself rather than the prior year.
            var isBangGiaQuyTruoc = await Repository.FindAsync<D_BANGGIA_QUYETDINH>(x => x.LOAI_DICH_VU == loaiBangGia && x.MA_DIA_BAN == maDiaBan && x.QUY == (quy > 1 ? quy - 1 : quy) && x.NAM == (nam));

            if (isBangGiaQuyTruoc != null)
            {
                listBangGia = await _VatTuVatLieuXDService.Filter<DMVatTuVatLieuDTO>(x => x.BANGGIA_QUYETDINH_ID == isBangGiaQuyTruoc.BANGGIA_QUYETDINH_ID).OrderBy(x => x.STT).ToListAsync();
            }
            else
            {
                // If none exists, any table of the requested type is used regardless of area and
                // period; with no table of that type the list comes back empty.
                var isbangGiabyLoaiBangGia = await Repository.FindAsync<D_BANGGIA_QUYETDINH>(x => x.LOAI_DICH_VU == loaiBangGia);
                if (isbangGiabyLoaiBangGia != null)
                {
                    listBangGia = await _VatTuVatLieuXDService.Filter<DMVatTuVatLieuDTO>(x => x.BANGGIA_QUYETDINH_ID == isbangGiabyLoaiBangGia.BANGGIA_QUYETDINH_ID).OrderBy(x => x.STT).ToListAsync();
                }
            }
            return listBangGia;
        }
        #endregion
    }

   
}
