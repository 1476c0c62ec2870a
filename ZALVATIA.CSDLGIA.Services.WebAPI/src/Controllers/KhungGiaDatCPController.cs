/*
 * Serves the government land price frame: a paged public search, the land type tree, an Excel
 * import template built from that tree, the reading of a filled template, and create, update and
 * load of a price frame decision. GetAllLoaiDat builds the tree: land type, then active economic
 * zones, then urban or commune types. DownloadFileExcelTemplate and BindDataFromExcelToModel each
 * walk a fresh copy of that tree in list order, so the writer's row counter star and the reader's
 * startRow must step identically, both using the same 1 to 17 column letter table. The AQ1 marker
 * written by the template is checked before the import reads anything.
 */
using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Services.BangGiaDat;
using ZALVATIA.CSDLGIA.Services.BangGiaQuyetDinh;
using ZALVATIA.CSDLGIA.Services.Helper;
using ZALVATIA.CSDLGIA.Services.WebAPI.Authorization;
using ZALVATIA.CSDLGIA.Services.WebAPI.Base;
using ZALVATIA.CSDLGIA.Services.WebAPI.Models;
using ZALVATIA.Utils.Repository;
using log4net;
using Newtonsoft.Json;
using OfficeOpenXml;
using OfficeOpenXml.DataValidation;
using OfficeOpenXml.Style;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Web;
using System.Web.Http;
using System.Linq.Dynamic;
using System.Net.Http.Headers;
using ZALVATIA.Utils.Service.Base;
using ZALVATIA.CSDLGIA.Services.GiaHangHoaDichVu;
using System.Configuration;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Controllers
{
    /// <summary>
    /// Every action requires authorization through CustomAuthorize except those marked
    /// AllowAnonymous: the paged search, the template download and the land type list for search.
    /// </summary>
    [CustomAuthorize]
    public class KhungGiaDatCPController : BaseController
    {
        /// <summary>
        /// Access statistics service; GetPageTraCuuBangGia updates the counter for the service code
        /// KGD on every search call.
        /// </summary>
        private readonly IThongKeTruyCapService _ThongKeTruyCapService;
        private readonly IServiceLoaiXa _svcLoaiXa;
        private readonly IServiceLoaiDoThi _svcLoaiDoThi;
        /// <summary>
        /// Source of the land type list and its configuration, used by GetAllLoaiDat and
        /// GetKhungGiaDatById.
        /// </summary>
        private readonly IServicePhanLoaiDat _svcPhanLoaiDat;
        /// <summary>
        /// Supplies the active economic zones and, per zone, the urban or commune types that become
        /// the template's header columns and data rows.
        /// </summary>
        private readonly IServicePhanVungKinhTe _svcPhanVungKinhTe;
        /// <summary>
        /// Price table service: paged search, the transactions around create and update, the saved
        /// zone prices of a decision, and the search land type list.
        /// </summary>
        private readonly IBangGiaDatService _svcBangGiaDat;
        /// <summary>
        /// Looks up the decision record and its attached file in GetKhungGiaDatById.
        /// </summary>
        private readonly IBangGiaQuyetDinhService _BangGiaQuyetDinhService;
        /// <summary>
        /// Header texts written into the template: maximum price, minimum price, urban type and
        /// economic zone. The import never reads them back; it finds cells by fixed row and column
        /// offsets instead.
        /// </summary>
        private const string GIA_TOI_DA = "Giá tối đa";
        private const string GIA_TOI_THIEU = "Giá tối thiểu";
        private const string LOAI_DO_THI = "Loại đô thị";
        private const string VUNG_KINH_TE = "Vùng kinh tế";


        /// <summary>
        /// Dependencies arrive through injection and all fields are read-only, so each request
        /// rebuilds the land type tree from the services.
        /// </summary>
        public KhungGiaDatCPController(IServiceLoaiXa svcLoaiXa, IServiceLoaiDoThi svcLoaiDoThi, IServicePhanLoaiDat svcPhanLoaiDat, IServicePhanVungKinhTe svcPhanVungKinhTe, IBangGiaDatService svcBangGiaDat, IBangGiaQuyetDinhService BangGiaQuyetDinhService, IRepository<int> repository, IThongKeTruyCapService thongKeTruyCapService)
        {
            _ThongKeTruyCapService = thongKeTruyCapService;
            _svcLoaiXa = svcLoaiXa;
            _svcLoaiDoThi = svcLoaiDoThi;
            _svcPhanLoaiDat = svcPhanLoaiDat;
            _svcPhanVungKinhTe = svcPhanVungKinhTe;
            _svcBangGiaDat = svcBangGiaDat;
            _BangGiaQuyetDinhService = BangGiaQuyetDinhService;
        }
        /// <summary>
        /// Trang chủ tra cứu giá dịch vụ (Khung giá đất chính phủ)
        /// </summary>
        /// <param name="pagingParams">Params paging search</param>
        /// <returns>Page List bảng giá dịch vụ</returns>
        [HttpPost, AllowAnonymous]
        public async Task<PagingResult<KhungGiaDatDTO>> GetPageTraCuuBangGia(PagingParams<KhungGiaDatCPAdvanceSearch, D_DULIEU_BANGGIA_DAT, KhungGiaDatDTO> pagingParams)
        {
            PagingResult<KhungGiaDatDTO> result = new PagingResult<KhungGiaDatDTO>();
            // A UserId of 0 is handled as a visitor, who sees only rows whose decision status
            // TRANG_THAI_QD is 1. In both branches a row also needs at least one of the maximum or
            // minimum price, so rows with neither price are never listed.
            if (CurrentUser.UserId == 0)
            {
                // ToDtoPagingParams merges this fixed filter into the client's paging and search
                // parameters, so the client cannot widen it.
                result = await _svcBangGiaDat.GetPagedAsync<KhungGiaDatDTO>(pagingParams.ToDtoPagingParams(x => x.TRANG_THAI_QD == 1 && (x.GIA_TOI_DA != null || x.GIA_TOI_THIEU != null)));

            }
            else
            {
                int donViId = CurrentUser.DonViId;

                // Signed-in users also see rows in any other status that belong to their own unit.
                // Because && binds tighter than ||, the filter reads: status 1, or (status not 1
                // and DON_VI_ID equals the user's unit). For example a status 0 row of unit 5
                // appears for a user of unit 5 but not for a user of unit 7.
                result = await _svcBangGiaDat.GetPagedAsync<KhungGiaDatDTO>(pagingParams.ToDtoPagingParams(x => (x.GIA_TOI_DA != null || x.GIA_TOI_THIEU != null) && (x.TRANG_THAI_QD == 1 || x.TRANG_THAI_QD != 1 && x.DON_VI_ID == donViId)));
            }

            // ThongKeTruyCapDTO: thong ke truy cap
            var searchThongKe = _ThongKeTruyCapService.Find<TK_LUOT_TRUY_CAP, ThongKeTruyCapDTO>(x => x.LOAI_DICH_VU == "KGD");
            // Counts one visit per call under the service code KGD: when no counter record exists
            // it is created, otherwise the existing one is updated by its ID. The count happens
            // after the search, so a search that throws records nothing.
            if (searchThongKe == null)
            {
                _ThongKeTruyCapService.CreateThongKeTruyCap("KGD", searchThongKe);
            }
            else
            {
                _ThongKeTruyCapService.UpdateThongKeTruyCap(searchThongKe.ID, searchThongKe);
            }
           

            // Builds the display text of the validity period from HIEU_LUC_TU and HIEU_LUC_DEN.
            // The four checks are mutually exclusive, so exactly one of them sets HIEU_LUC for
            // each item.
            foreach (var item in result.Items)
            {
                if (item.HIEU_LUC_TU.HasValue == true && item.HIEU_LUC_DEN.HasValue == true)
                {
                    // Both dates: "Từ" with the start, then "đến" with the end, each formatted by
                    // Commons.getDate.
                    item.HIEU_LUC = "Từ " + Commons.getDate(item.HIEU_LUC_TU) + " đến " + Commons.getDate(item.HIEU_LUC_DEN);
                }
                if (item.HIEU_LUC_TU.HasValue == true && item.HIEU_LUC_DEN.HasValue == false)
                {
                    // Only a start date: the text opens with "Từ" and has no end part.
                    item.HIEU_LUC = "Từ " + Commons.getDate(item.HIEU_LUC_TU);
                }
                if (item.HIEU_LUC_TU.HasValue == false && item.HIEU_LUC_DEN.HasValue == true)
                {
                    // Only an end date: the text opens with "Đến".
                    item.HIEU_LUC = "Đến " + Commons.getDate(item.HIEU_LUC_DEN);
                }
                if (item.HIEU_LUC_TU.HasValue == false && item.HIEU_LUC_DEN.HasValue == false)
                {
                    // Neither date gives an empty string rather than null, so the client always
                    // receives text.
                    item.HIEU_LUC = "";
                }
            }
            // HIEU_LUC is filled only on the items of the returned page.
            return result;
        }


        /// <summary>
        /// Builds the land type tree shared by the template, the import and the client. Every call
        /// queries the services again and returns new objects; the import relies on getting the
        /// same order and counts that the template was built from.
        /// </summary>
        [HttpGet]
        public List<PhanLoaiDatDTO> GetAllLoaiDat()
        {
            List<PhanLoaiDatDTO> lstLoaiDat = new List<PhanLoaiDatDTO>();
            // Loads every land type with no filter.
            lstLoaiDat = _svcPhanLoaiDat.Filter<PhanLoaiDatDTO>().ToList();
            // GetAllCauHinhLoaiDat takes the raw list and its result replaces it; the rest of the
            // method works on the returned list.
            lstLoaiDat = _svcPhanLoaiDat.GetAllCauHinhLoaiDat(lstLoaiDat).ToList();

            foreach (var loai in lstLoaiDat)
            {
                // A new GUID is assigned on every call, so LOAI_DAT_UID is not stable between
                // requests and identifies items only within one response.
                loai.LOAI_DAT_UID = Guid.NewGuid();
                // Types at CAP_ZERO get no zones here; the template and the import treat a CAP 0
                // type with a null zone list as a one-row title.
                if (loai.CAP != ConstantUuTien.CAP_ZERO)
                {
                    // Each land type runs its own query and gets its own list of active zones
                    // (TRANG_THAI 1). Zone objects are therefore not shared between land types and
                    // can carry per-type prices and error flags during import.
                    loai.listPhanVungKT = _svcPhanVungKinhTe.Filter<PhanVungKinhTeDTO>(x => x.TRANG_THAI == 1).ToList();

                    foreach (var phanvung in loai.listPhanVungKT)
                    {
                        // THEO_LOAI_XA types list commune types under each zone. Every other frame
                        // kind, including THEO_PHAN_VUNG_KINH_TE, gets urban types, and the
                        // template checks that list's count before it writes the zone-frame
                        // headers.
                        if (loai.LOAI_KHUNG_GIA == ConstantLoaiKhungGia.THEO_LOAI_XA)
                        {
                            // Commune types are loaded per zone ID, one query per zone.
                            phanvung.listDoThi = _svcPhanVungKinhTe.GetAllLoaiXaByPhanVungId(phanvung.PHANVUNG_KINHTE_ID).ToList();
                        }
                        else
                        {
                            phanvung.listDoThi = _svcPhanVungKinhTe.GetAllLoaiDoThiByPhanVungId(phanvung.PHANVUNG_KINHTE_ID).ToList();
                        }
                    }

                }
            }
            // The returned tree nests land type, zones (listPhanVungKT) and urban or commune
            // entries (listDoThi).
            return lstLoaiDat;
        }

        /// <summary>
        /// Download file excel mẫu import khung giá đất chính phủ
        /// </summary>
        /// <returns></returns>
        [HttpGet, AllowAnonymous]
        public async Task<HttpResponseMessage> DownloadFileExcelTemplate()
        {
            try
            {
                // The upload folder comes from the FileUploadPath app setting. A relative value is
                // resolved against the web application through MapPath; a rooted value is used as
                // is.
                string filePath = ConfigurationManager.AppSettings["FileUploadPath"];
                if (!System.IO.Path.IsPathRooted(filePath))
                {
                    filePath = HttpContext.Current.Server.MapPath(filePath);
                }

                // This changes the working directory of the whole process, not just of this
                // request.
                Directory.SetCurrentDirectory(filePath);

                // Template Excel
                string templatePath = "";
                // The template workbook must already exist in that folder. FileMode.Open throws if
                // it is missing, and the exception reaches the caller through the catch below.
                templatePath = System.IO.Path.Combine(filePath, "MauImportDichVuCauHinh.xlsx");
                List<PhanLoaiDatDTO> listNhomLoaiDat = new List<PhanLoaiDatDTO>();

                listNhomLoaiDat = GetAllLoaiDat();
                // With no land types the template is never opened and the action returns null
                // instead of a file.
                if (listNhomLoaiDat.Count > 0)
                {
                    using (var fs = new FileStream(templatePath, FileMode.Open, FileAccess.Read))
                    {
                        // The package reads the template through the read-only stream. The changes
                        // are kept in memory and serialized at the end; the file on disk is not
                        // modified.
                        using (var package = new ExcelPackage(fs))
                        {
                            // Worksheets[1] is the same sheet the import reader opens.
                            var worksheet = package.Workbook.Worksheets[1];
                            worksheet.DefaultColWidth = 40;
                            // Writes the marker string that BindDataFromExcelToModel compares with
                            // AQ1. A workbook without it is rejected on import.
                            worksheet.Cells["AQ1"].Value = "KGDCPBH";
                            // Maps column numbers 1 to 17 to the letters A to Q. Price rows end at
                            // loaiKhungGia + 1, at most 7 (column G). The commune header row takes
                            // two columns per type starting at B, so k types reach column 2k + 1.
                            // Any number above 17 throws KeyNotFoundException.
                            Dictionary<int, string> dicColName = new Dictionary<int, string>()
                            {
                                {1,"A"},
                                {2,"B"},
                                {3,"C"},
                                {4,"D"},
                                {5,"E"},
                                {6,"F"},
                                {7,"G"},
                                {8,"H"},
                                {9,"I"},
                                {10,"J"},
                                {11,"K"},
                                {12,"L"},
                                {13,"M"},
                                {14,"N"},
                                {15,"O"},
                                {16,"P"},
                                {17,"Q"}
                            };
                            // star is the 1-based row being written. The for loop also increments
                            // it after each land type, so a title type takes one row, and a zone
                            // group is followed by one empty row. The import's startRow follows
                            // the same steps.
                            var star = 1;
                            for (int i = 0; i < listNhomLoaiDat.Count; i++, star++)
                            {
                                //Bắt đầu từ A
                                int startFrom = 1;
                                // isTitle makes the zone headers appear only once, above the first
                                // zone of the current land type.
                                bool isTitle = true;
                                // loaiKhungGia is the number of columns after column A. It is 2 by
                                // default (zone frames: B minimum, C maximum), 6 for commune
                                // frames and title rows (B to G), and 3 for urban frames (B urban
                                // type, C and D prices).
                                int loaiKhungGia = 2;

                                if ((listNhomLoaiDat[i].LOAI_KHUNG_GIA != null && listNhomLoaiDat[i].LOAI_KHUNG_GIA.Equals(ConstantLoaiKhungGia.THEO_LOAI_XA)) || (listNhomLoaiDat[i].CAP == ConstantUuTien.CAP_ZERO && listNhomLoaiDat[i].listPhanVungKT == null))
                                {
                                    // loại khung này tốn 6 cột hiển thị
                                    loaiKhungGia = 6;
                                }
                                else if ((listNhomLoaiDat[i].LOAI_KHUNG_GIA != null && listNhomLoaiDat[i].LOAI_KHUNG_GIA.Equals(ConstantLoaiKhungGia.THEO_LOAI_DO_THI)))
                                {
                                    // loại khung này tốn 3 cột hiển thị
                                    loaiKhungGia = 3;
                                }
                                // A CAP_ZERO type without zones becomes one merged, bold, gray
                                // title row over A to G (startFrom 1 + 6 = 7). continue then lets
                                // the for loop move star to the next row.
                                if (listNhomLoaiDat[i].CAP == ConstantUuTien.CAP_ZERO && listNhomLoaiDat[i].listPhanVungKT == null)
                                {
                                    // Title loại khung giá
                                    using (var tileLoaiKhungGia = worksheet.Cells[dicColName[startFrom] + star + ":" + dicColName[startFrom + loaiKhungGia] + star])
                                    {
                                        // Only the land type's name is written; nothing in this
                                        // row is unlocked, so the row stays read-only once the
                                        // sheet is protected.
                                        tileLoaiKhungGia.Value = listNhomLoaiDat[i].TEN_LOAI_DAT;
                                        AddNewStyle(tileLoaiKhungGia, true, true, false, true, 16);
                                    }
                                    continue;
                                }
                                else if (listNhomLoaiDat[i].CAP == ConstantUuTien.CAP_ONE && listNhomLoaiDat[i].listPhanVungKT != null && listNhomLoaiDat[i].listPhanVungKT.Count > 0)
                                {
                                    // Title loại khung giá
                                    using (var tileLoaiKhungGia = worksheet.Cells[dicColName[startFrom] + star + ":" + dicColName[startFrom + loaiKhungGia] + star])
                                    {
                                        tileLoaiKhungGia.Value = listNhomLoaiDat[i].TEN_LOAI_DAT;
                                        AddNewStyle(tileLoaiKhungGia, true, true, false, true, 16);
                                    }
                                    // The land type title takes its own row, merged from A across
                                    // 1 + loaiKhungGia columns (A to D for an urban frame, A to C
                                    // for a zone frame). The headers start on the next row.
                                    star = star + 1;
                                    foreach (PhanVungKinhTeDTO phanVung in listNhomLoaiDat[i].listPhanVungKT)
                                    {
                                        // Merge vùng chỉ xuất hiện 1 lần
                                        if (isTitle)
                                        {
                                            // Column A of the first header row holds the economic
                                            // zone heading, and startFrom moves to B for the next
                                            // heading.
                                            using (var tileVungKinhTe = worksheet.Cells[dicColName[startFrom] + star])
                                            {
                                                tileVungKinhTe.Value = VUNG_KINH_TE;
                                                AddNewStyle(tileVungKinhTe, true, true, false, false, 16);
                                                startFrom = startFrom + 1;
                                            }
                                            // The remaining headers are written only when the
                                            // first zone has urban or commune entries. Their names
                                            // come from that first zone, and the rows of later
                                            // zones are laid out under those names.
                                            if (phanVung.listDoThi.Count > 0)
                                            {
                                                // Zone and urban frames use a single header row: A
                                                // for the zone, then, for urban frames only, B for
                                                // the urban type, then minimum and maximum (B and C
                                                // for zone frames, C and D for urban frames).
                                                if (listNhomLoaiDat[i].LOAI_KHUNG_GIA.Equals(ConstantLoaiKhungGia.THEO_PHAN_VUNG_KINH_TE) || listNhomLoaiDat[i].LOAI_KHUNG_GIA.Equals(ConstantLoaiKhungGia.THEO_LOAI_DO_THI))
                                                {
                                                    if (listNhomLoaiDat[i].LOAI_KHUNG_GIA.Equals(ConstantLoaiKhungGia.THEO_LOAI_DO_THI))
                                                    {
                                                        using (var tileLoaiDoThi = worksheet.Cells[dicColName[startFrom] + star])
                                                        {
                                                            tileLoaiDoThi.Value = LOAI_DO_THI;
                                                            AddNewStyle(tileLoaiDoThi, true, true, true, false, 14);
                                                        }
                                                        startFrom = startFrom + 1;
                                                    }
                                                    using (var tileMinPrice = worksheet.Cells[dicColName[startFrom] + star])
                                                    {
                                                        tileMinPrice.Value = GIA_TOI_THIEU;
                                                        AddNewStyle(tileMinPrice, true, true, true, false, 14);
                                                        // Each price header gets a cell note saying only
                                                        // numbers may be entered. The data cells enforce
                                                        // this with decimal validation.
                                                        tileMinPrice.AddComment("Chỉ được phép nhập số", "Warning");
                                                    }
                                                    startFrom = startFrom + 1;
                                                    using (var tileMaxPrice = worksheet.Cells[dicColName[startFrom] + star])
                                                    {
                                                        tileMaxPrice.Value = GIA_TOI_DA;
                                                        AddNewStyle(tileMaxPrice, true, true, true, false, 14);
                                                        tileMaxPrice.AddComment("Chỉ được phép nhập số", "Warning");
                                                    }
                                                    // One header row is done; the data rows begin on the
                                                    // next row, from column A.
                                                    star = star + 1;
                                                    startFrom = 1;
                                                }
                                                else
                                                {
                                                    // Commune frames use two header rows. The first
                                                    // names each commune type in a merged pair of cells
                                                    // starting at B: B:C, D:E and F:G for three types.
                                                    for (int index = 0; index < phanVung.listDoThi.Count; index++)
                                                    {
                                                        using (var dataCell = worksheet.Cells[dicColName[startFrom] + star + ":" + dicColName[startFrom + 1] + star])
                                                        {
                                                            dataCell.Value = phanVung.listDoThi[index].TEN_LOAI_DOTHI;
                                                            AddNewStyle(dataCell, true, true, true, false, 14);
                                                            startFrom = startFrom + 2;
                                                        }
                                                    }
                                                    star = star + 1;
                                                    startFrom = 1;
                                                    // Title Tối thiểu tối đa
                                                    for (int index = 0; index < phanVung.listDoThi.Count; index++)
                                                    {
                                                        // The second header row puts minimum and maximum
                                                        // under each pair at startFrom + 1 and startFrom +
                                                        // 2, with startFrom stepping by 2 from 1: B and C,
                                                        // then D and E, and so on. Column A stays empty in
                                                        // this row.
                                                        using (var tileMinPriceTitle = worksheet.Cells[dicColName[startFrom + 1] + star])
                                                        {
                                                            tileMinPriceTitle.Value = GIA_TOI_THIEU;
                                                            AddNewStyle(tileMinPriceTitle, true, true, true, false, 14);
                                                            tileMinPriceTitle.AddComment("Chỉ được phép nhập số", "Warning");
                                                        }
                                                        using (var tileMaxPriceTitle = worksheet.Cells[dicColName[startFrom + 2] + star])
                                                        {
                                                            tileMaxPriceTitle.Value = GIA_TOI_DA;
                                                            AddNewStyle(tileMaxPriceTitle, true, true, true, false, 14);
                                                            tileMaxPriceTitle.AddComment("Chỉ được phép nhập số", "Warning");
                                                        }

                                                        startFrom = startFrom + 2;
                                                    }
                                                    // After the two header rows the data rows start;
                                                    // each one holds the zone name in column A.
                                                    star = star + 1;
                                                    startFrom = 1;
                                                }
                                            }
                                            // Cleared after the first zone, so later zones of this
                                            // land type add only data rows.
                                            isTitle = false;
                                        }


                                        // Urban frames give each zone one row per urban type, and
                                        // column A carries the zone name once for all of them.
                                        if (listNhomLoaiDat[i].LOAI_KHUNG_GIA.Equals(ConstantLoaiKhungGia.THEO_LOAI_DO_THI))
                                        {
                                            // Merge cột đầu tiên
                                            var dataMergeVungKinhTe = worksheet.Cells[dicColName[startFrom] + star + ":" + dicColName[startFrom] + (star + phanVung.listDoThi.Count - 1)];
                                            // The zone name fills column A merged down over the
                                            // zone's urban rows. For example a zone with 3 urban
                                            // types starting at row 4 merges A4:A6.
                                            dataMergeVungKinhTe.Value = phanVung.TEN_PHAN_VUNG;
                                            AddNewStyle(dataMergeVungKinhTe, true, true, true, false, 14, 1);
                                            startFrom = startFrom + 1;
                                            // star advances once per urban type, so after this
                                            // loop it already points at the row after the zone's
                                            // block.
                                            for (int index = 0; index < phanVung.listDoThi.Count; index++, star++)
                                            {
                                                // Hiển thị cột loại đô thị
                                                using (var dataCell = worksheet.Cells[dicColName[startFrom] + star])
                                                {
                                                    // Column B holds the urban type's name, left aligned
                                                    // and not bold; the import skips this column.
                                                    dataCell.Value = phanVung.listDoThi[index].TEN_LOAI_DOTHI;
                                                    AddNewStyle(dataCell, true, false, false, false, 14, 1);
                                                }
                                                // Do loại đô thị này fix 3 colum nên fix tất cả số 3
                                                for (int kch = 3; kch <= (loaiKhungGia + 1); kch++)
                                                {
                                                    // The price cells are columns 3 to loaiKhungGia + 1,
                                                    // which is C and D for urban frames. They are
                                                    // unlocked so they stay editable after the sheet is
                                                    // protected.
                                                    using (var priceType = worksheet.Cells[dicColName[kch] + star])
                                                    {
                                                        priceType.Style.Locked = false;
                                                        AddNewStyle(priceType, false, false, false, false, 14, 1);
                                                        // Each price cell accepts a blank or a decimal from
                                                        // 0 to 999999999999999, and Excel shows the error
                                                        // title and message for anything else.
                                                        var dataValidation = worksheet.DataValidations.AddDecimalValidation(dicColName[kch] + star);
                                                        dataValidation.ShowErrorMessage = true;
                                                        dataValidation.ErrorTitle = "Lỗi nhập sai định dạng dữ liệu";
                                                        dataValidation.Error = "Chỉ được phép nhập chỉ nhập số";
                                                        dataValidation.Formula.Value = 0;
                                                        dataValidation.Formula2.Value = 999999999999999;
                                                        dataValidation.AllowBlank = true;
                                                    }
                                                }
                                            }

                                            // Resets the column to A for the next zone's block.
                                            startFrom = 1;
                                        }
                                        else
                                        {
                                            // Zone and commune frames write one row per zone.
                                            // Column A gets the zone name, then the validated
                                            // price cells run from B to C for zone frames (2 + 1 =
                                            // 3) or from B to G for commune frames (6 + 1 = 7).
                                            for (int index = 1; index <= (loaiKhungGia + 1); index++)
                                            {
                                                if (index == 1)
                                                {
                                                    using (var dataCell = worksheet.Cells[dicColName[index] + star])
                                                    {
                                                        dataCell.Value = phanVung.TEN_PHAN_VUNG;
                                                        AddNewStyle(dataCell, true, false, false, false, 14, 1);
                                                    }
                                                }
                                                else
                                                {
                                                    using (var tileLoaiDoThi = worksheet.Cells[dicColName[index] + star])
                                                    {
                                                        // Unlocked so the cell can still be edited under
                                                        // sheet protection.
                                                        tileLoaiDoThi.Style.Locked = false;
                                                        AddNewStyle(tileLoaiDoThi, true, false, false, false, 14, 1);
                                                        var dataValidation = worksheet.DataValidations.AddDecimalValidation(dicColName[index] + star);
                                                        // This second style call applies after the first
                                                        // one, so the cell ends up not bold; neither call
                                                        // merges.
                                                        AddNewStyle(tileLoaiDoThi, false, false, false, false, 14, 1);
                                                        dataValidation.ShowErrorMessage = true;
                                                        dataValidation.ErrorTitle = "Lỗi nhập sai định dạng dữ liệu";
                                                        dataValidation.Error = "Chỉ được phép nhập chỉ nhập số";
                                                        dataValidation.Formula.Value = 0;
                                                        dataValidation.Formula2.Value = 999999999999999;
                                                        dataValidation.AllowBlank = true;
                                                    }
                                                }
                                            }
                                            // One row per zone.
                                            star = star + 1;
                                        }
                                    }
                                }
                                
                            }

                            // A random GUID in the download name makes each generated file name
                            // distinct.
                            string fileName = string.Concat("DichVuKhungGiaDatChinhPhu_Template_", Guid.NewGuid().ToString(), ".xlsx");

                            // chặn không cho người dùng thay đổi tên cột, chỉ cho phép nhập giá trị số
                            worksheet.Protection.IsProtected = true;

                            // Protection was switched on just before this, so only the unlocked
                            // price cells can be edited; headers, names and the AQ1 marker stay
                            // locked. GetAsByteArray serializes the whole package into memory.
                            var memoryStreamExcel = new MemoryStream(package.GetAsByteArray());
                            var result = Request.CreateResponse(HttpStatusCode.OK);
                            result.Content = new StreamContent(memoryStreamExcel);
                            result.Content.Headers.ContentLength = memoryStreamExcel.Length;
                            // The file is sent as a generic binary attachment under the generated
                            // name.
                            result.Content.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream");
                            result.Content.Headers.ContentDisposition = new ContentDispositionHeaderValue("attachment")
                            {
                                FileName = fileName
                            };
                            return result;
                        }
                    }
                }
                // Reached only when there are no land types.
                return null;

            }
            catch (Exception e)
            {
                // Any exception is rethrown to the Web API pipeline; nothing is logged or
                // converted here.
                throw e;
            }

        }




        /// <summary>
        /// Parses an uploaded, filled template and returns the land type tree holding the prices it
        /// found, plus record counts. The prices are returned to the caller; this action does not
        /// store them.
        /// </summary>
        [HttpPost]
        public async Task<BangGiaQuyetDinhKGDFromDTO<PhanLoaiDatDTO>> ImportFileExcelKhungGiaDatCP([FromBody]BangGiaQuyetDinhKGDFromDTO<PhanLoaiDatDTO> model)
        {
            try
            {
                // A null model, null file content or null file name returns null rather than an
                // error.
                if (model != null && model.DATA_FILE_IMPORT != null && model.TEN_FILE_IMPORT != null)
                {
                    string filePath = ConfigurationManager.AppSettings["FileUploadPath"];
                    if (!System.IO.Path.IsPathRooted(filePath))
                    {
                        filePath = HttpContext.Current.Server.MapPath(filePath);
                    }
                    // GetFileName keeps only the last segment of the client's file name, and that
                    // segment is used to save the file.
                    string tenFileImport = Path.GetFileName(model.TEN_FILE_IMPORT);
                    // The extension check is an exact, case-sensitive match, so a name ending in
                    // ".XLSX" is rejected with null.
                    if (string.IsNullOrEmpty(tenFileImport) || !Path.GetExtension(tenFileImport).Equals(".xlsx"))
                    {
                        return null;
                    }
                    // Lưu file và bind data to ExcelFile
                    string filename = FileHelper.SaveFile(model.DATA_FILE_IMPORT, tenFileImport, filePath);
                    // FileHelper.SaveFile returns the name under which the upload was stored in
                    // the upload folder. That name, not the client's, locates the file that is
                    // read, and its extension is checked again before reading.
                    FileInfo fileExcel = new FileInfo(Path.Combine(filePath, filename));
                    if (fileExcel.Extension.Equals(".xlsx"))
                    {
                        // A fresh tree from GetAllLoaiDat drives the reading. Rows are found by
                        // counting, not by reading headers, so the sheet lines up only if land
                        // types, zones and their entries are unchanged since the template was
                        // downloaded.
                        List<PhanLoaiDatDTO> listNhomLoaiDat = GetAllLoaiDat();

                        return await BindDataFromExcelToModel(listNhomLoaiDat, fileExcel);
                    }
                }
                return null;
            }
            catch (Exception e)
            {
                // Exceptions from saving or parsing are rethrown unchanged.
                throw e;
            }

        }




        /// <summary>
        /// Reads prices from the template back into the given tree, in place, and counts the
        /// records. Positions are derived, not searched: startRow mirrors the writer's star, and
        /// columns follow the writer's fixed layout for each frame kind.
        /// </summary>
        private async Task<BangGiaQuyetDinhKGDFromDTO<PhanLoaiDatDTO>> BindDataFromExcelToModel(List<PhanLoaiDatDTO> listNhomLoaiDat, FileInfo fileInfo)
        {
            BangGiaQuyetDinhKGDFromDTO<PhanLoaiDatDTO> result = new BangGiaQuyetDinhKGDFromDTO<PhanLoaiDatDTO>();
            // An empty tree returns null without opening the file.
            if (listNhomLoaiDat.Count > 0)
            {
                // The same 1 to 17 column letter table the writer uses.
                Dictionary<int, string> dicColName = new Dictionary<int, string>()
                    {
                        {1,"A"},
                        {2,"B"},
                        {3,"C"},
                        {4,"D"},
                        {5,"E"},
                        {6,"F"},
                        {7,"G"},
                        {8,"H"},
                        {9,"I"},
                        {10,"J"},
                        {11,"K"},
                        {12,"L"},
                        {13,"M"},
                        {14,"N"},
                        {15,"O"},
                        {16,"P"},
                        {17,"Q"}
                    };

                try
                {
                    // Task of API import excel and bind data to D'Object
                    int startRow = 0;
                    // startRow starts at 0, one before the writer's first row. Before each land
                    // type it holds the row just before that type's title.
                    using (var package = new ExcelPackage(fileInfo))
                    {
                        var worksheet = package.Workbook.Worksheets[1];
                        // The sheet must carry the marker, after trimming, in AQ1. Without it the
                        // method returns null and no values are read.
                        if (worksheet.Cells["AQ1"].Value != null && worksheet.Cells["AQ1"].Value.ToString().Trim() != "" && worksheet.Cells["AQ1"].Value.ToString().Trim().Equals("KGDCPBH"))
                        {


                            for (int i = 0; i < listNhomLoaiDat.Count; i++)
                            {
                                // Zone frames read the minimum from column B and the maximum from
                                // column C, starting from this column.
                                int startCol = 2;
                                // A title type takes one row, so startRow moves onto it; that is
                                // again the row just before the next type.
                                if (listNhomLoaiDat[i].CAP == 0 && listNhomLoaiDat[i].listPhanVungKT == null)
                                {
                                    // Nếu là loại khung Title thì bỏ dòng title
                                    startRow++;
                                }
                                // Only types with a nonzero CAP and at least one zone hold prices
                                // to read.
                                if (listNhomLoaiDat[i].CAP != 0 && listNhomLoaiDat[i].listPhanVungKT.Count > 0)
                                {
                                    // Commune frames: 4 rows forward from the row before the title
                                    // reaches the first data row, past the title and the two
                                    // header rows. For example, entering at row 1 the title is row
                                    // 2, the headers are rows 3 and 4, and the data starts at row
                                    // 5.
                                    if (listNhomLoaiDat[i].LOAI_KHUNG_GIA.Equals(ConstantLoaiKhungGia.THEO_LOAI_XA))
                                    {
                                        // Bỏ 1 dòng của Title Loại khung, 1 dòng title vùng kinh tế, 1 dòng title thẻ hidden, 1 dòng title tối đa tối thiểu
                                        startRow += 4;

                                        // Loại khung theo xã
                                        foreach (PhanVungKinhTeDTO phanVung in listNhomLoaiDat[i].listPhanVungKT)
                                        {
                                            // Thêm tổng số bản ghi để hiển thị
                                            result.TongSoBanGhi += 1;
                                            // Each zone is one record and one row. Prices pair up
                                            // per commune type from column B: the first type uses
                                            // B and C, the second D and E, the third F and G.
                                            startCol = 2;
                                            // isRomoveEmpty becomes true once any price in the row
                                            // parses, which marks the record as having data.
                                            bool isRomoveEmpty = false;
                                            foreach (var loaiXa in phanVung.listDoThi)
                                            {
                                                // An empty or whitespace cell is skipped and leaves
                                                // the price as loaded. Other values are converted
                                                // from their text with Convert.ToDecimal, which uses
                                                // the current culture. Text that is not a number
                                                // sets IsError on the zone instead of stopping the
                                                // import.
                                                if (worksheet.Cells[dicColName[startCol] + startRow.ToString()].Value != null && worksheet.Cells[dicColName[startCol] + startRow.ToString()].Value.ToString().Trim() != "")
                                                {
                                                    try
                                                    {
                                                        loaiXa.GIA_TOI_THIEU = Convert.ToDecimal(worksheet.Cells[dicColName[startCol] + startRow.ToString()].Value.ToString());
                                                        isRomoveEmpty = true;
                                                    }
                                                    catch (Exception e)
                                                    {
                                                        // Thêm giá trị validation
                                                        phanVung.IsError = true;
                                                    }
                                                }
                                                if (worksheet.Cells[dicColName[startCol + 1] + startRow.ToString()].Value != null && worksheet.Cells[dicColName[startCol + 1] + startRow.ToString()].Value.ToString().Trim() != "")
                                                {
                                                    try
                                                    {
                                                        // The maximum is read from the column right after
                                                        // the minimum of the same commune type.
                                                        loaiXa.GIA_TOI_DA = Convert.ToDecimal(worksheet.Cells[dicColName[startCol + 1] + startRow.ToString()].Value.ToString());
                                                        isRomoveEmpty = true;
                                                    }
                                                    catch (Exception e)
                                                    {
                                                        // Thêm giá trị validation
                                                        phanVung.IsError = true;
                                                    }
                                                }
                                                // Vị trí này là số 2 đã cố định gán trước, min,max, 2 hidden row id, 2 vị trí tối thiêu, tối đa
                                                startCol = startCol + 2;
                                            }
                                            // Thêm số bản ghi lỗi
                                            if (phanVung.IsError)
                                            {
                                                // A zone counts as one error record however many of
                                                // its cells failed. It can count as both error and
                                                // success when one cell parsed and another did not:
                                                // B = 100 and C = "abc" adds 1 to SoBanGhiLoi and 1
                                                // to SoBanGhiThanhCong.
                                                result.SoBanGhiLoi += 1;
                                            }
                                            // Thêm số bản ghi thành công
                                            if (isRomoveEmpty)
                                            {
                                                result.SoBanGhiThanhCong += 1;
                                            }
                                            // After the last zone, startRow sits on the empty row
                                            // the writer leaves after each group, which is the row
                                            // before the next type's title.
                                            startRow++;
                                        }

                                    }
                                    else if (listNhomLoaiDat[i].LOAI_KHUNG_GIA.Equals(ConstantLoaiKhungGia.THEO_LOAI_DO_THI))
                                    {
                                        // Bỏ 1 dòng của Title Loại khung, 1 dòng title vùng kinh tế, 1 dòng title loại đô thị, loại xã , 1 dòng title tối đa tối thiểu
                                        startRow += 3;

                                        // Loại khung theo loại đô thị
                                        foreach (PhanVungKinhTeDTO phanVung in listNhomLoaiDat[i].listPhanVungKT)
                                        {
                                            // Urban frames have the title and one header row
                                            // before the data, so 3 rows forward from the row
                                            // before the title is the first data row. Each urban
                                            // type under each zone is one record and one row;
                                            // column B holds its name and is not read.
                                            foreach (var loaiDoThi in phanVung.listDoThi)
                                            {
                                                bool isRomoveEmpty = false;
                                                // Thêm tổng số bản ghi để hiển thị
                                                result.TongSoBanGhi += 1;
                                                // The price columns are fixed at C (minimum) and D
                                                // (maximum), the same as the writer's price loop
                                                // from 3 to 3 + 1.
                                                startCol = 3;
                                                if (worksheet.Cells[dicColName[startCol] + startRow.ToString()].Value != null && worksheet.Cells[dicColName[startCol] + startRow.ToString()].Value.ToString().Trim() != "")
                                                {
                                                    try
                                                    {
                                                        // Parse failures here set IsError on the urban type
                                                        // entry, not on the zone, so one bad cell counts
                                                        // against that row only.
                                                        loaiDoThi.GIA_TOI_THIEU = Convert.ToDecimal(worksheet.Cells[dicColName[startCol] + startRow.ToString()].Value.ToString());
                                                        isRomoveEmpty = true;
                                                    }
                                                    catch (Exception e)
                                                    {
                                                        // Thêm giá trị validation
                                                        loaiDoThi.IsError = true;
                                                    }
                                                }
                                                if (worksheet.Cells[dicColName[startCol + 1] + startRow.ToString()].Value != null && worksheet.Cells[dicColName[startCol + 1] + startRow.ToString()].Value.ToString().Trim() != "")
                                                {
                                                    try
                                                    {
                                                        loaiDoThi.GIA_TOI_DA = Convert.ToDecimal(worksheet.Cells[dicColName[startCol + 1] + startRow.ToString()].Value.ToString());
                                                        isRomoveEmpty = true;
                                                    }
                                                    catch (Exception)
                                                    {
                                                        // Thêm giá trị validation
                                                        loaiDoThi.IsError = true;
                                                    }

                                                }
                                                // Thêm số bản ghi lỗi
                                                if (loaiDoThi.IsError)
                                                {
                                                    // Counted per urban type row, independently of the
                                                    // success count below.
                                                    result.SoBanGhiLoi += 1;
                                                }
                                                // Thêm số bản ghi thành công
                                                if (isRomoveEmpty)
                                                {
                                                    result.SoBanGhiThanhCong += 1;
                                                }
                                                // The writer also advances one row per urban type,
                                                // so both stay aligned across zones.
                                                startRow++;

                                            }
                                        }
                                    }
                                    else if (listNhomLoaiDat[i].LOAI_KHUNG_GIA.Equals(ConstantLoaiKhungGia.THEO_PHAN_VUNG_KINH_TE))
                                    {
                                        // Bỏ 1 dòng của Title Loại khung, 1 dòng title vùng kinh tế, 1 dòng title tối đa tối thiểu
                                        startRow += 3;

                                        // Loại khung theo vùng kinh tế
                                        foreach (PhanVungKinhTeDTO phanVung in listNhomLoaiDat[i].listPhanVungKT)
                                        {
                                            // Zone frames have the title and one header row, then
                                            // one row per zone with the minimum in B and the
                                            // maximum in C; startCol is still 2 from the start of
                                            // this land type. Prices and errors are stored on the
                                            // zone object itself.
                                            bool isRomoveEmpty = false;
                                            // Thêm tổng số bản ghi để hiển thị
                                            result.TongSoBanGhi += 1;
                                            if (worksheet.Cells[dicColName[startCol] + startRow.ToString()].Value != null && worksheet.Cells[dicColName[startCol] + startRow.ToString()].Value.ToString().Trim() != "")
                                            {
                                                try
                                                {
                                                    // The parsed minimum goes onto the zone rather than
                                                    // onto an urban or commune entry.
                                                    phanVung.GIA_TOI_THIEU = Convert.ToDecimal(worksheet.Cells[dicColName[startCol] + startRow.ToString()].Value.ToString());
                                                    isRomoveEmpty = true;
                                                }
                                                catch (Exception e)
                                                {
                                                    // Thêm giá trị validation
                                                    phanVung.IsError = true;
                                                }
                                            }
                                            if (worksheet.Cells[dicColName[startCol + 1] + startRow.ToString()].Value != null && worksheet.Cells[dicColName[startCol + 1] + startRow.ToString()].Value.ToString().Trim() != "")
                                            {
                                                try
                                                {
                                                    phanVung.GIA_TOI_DA = Convert.ToDecimal(worksheet.Cells[dicColName[startCol + 1] + startRow.ToString()].Value.ToString());
                                                    isRomoveEmpty = true;
                                                }
                                                catch (Exception e)
                                                {
                                                    // Thêm giá trị validation
                                                    phanVung.IsError = true;
                                                }
                                            }
                                            // Thêm số bản ghi lỗi
                                            if (phanVung.IsError)
                                            {
                                                result.SoBanGhiLoi += 1;
                                            }
                                            // Thêm số bản ghi thành công
                                            if (isRomoveEmpty)
                                            {
                                                result.SoBanGhiThanhCong += 1;
                                            }
                                            // As with the other frame kinds, this ends on the
                                            // empty separator row.
                                            startRow++;
                                        }
                                    }
                                }
                            }

                        }
                        else
                        {
                            // A workbook without the marker returns null, the same result the
                            // caller gives for a rejected file name.
                            return null;
                        }
                        package.Dispose();
                    }
                    // The returned tree is the list that was passed in, now holding the parsed
                    // prices and IsError flags; the counts are on the result.
                    result.listKhungGiaDat = listNhomLoaiDat;
                    return result;
                }
                catch (Exception e)
                {
                    throw e;
                }

            }
            // Reached when the tree is empty.
            return null;
        }




        /// <summary>
        /// Add Style Excel
        /// </summary>
        /// <param name="excelRange"></param>
        /// <param name="isBold"></param>
        /// <param name="isMerge"></param>
        /// <param name="isWrapText"></param>
        /// <param name="isFill"></param>
        /// <param name="fontSize"></param>
        private static void AddNewStyle(ExcelRange excelRange, bool isBold, bool isMerge, bool isWrapText, bool isFill, int fontSize, int hozi = 0)
        {
            // hozi 0, the default, centers the text; any other value aligns it left. Every styled
            // range then gets vertical centering, thin borders on all four sides, the given bold,
            // merge and font size, and auto-fitted columns.
            if (hozi == 0)
            {
                excelRange.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
            }
            else
            {
                excelRange.Style.HorizontalAlignment = ExcelHorizontalAlignment.Left;
            }
            excelRange.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
            excelRange.Style.Border.Top.Style = ExcelBorderStyle.Thin;
            excelRange.Style.Border.Left.Style = ExcelBorderStyle.Thin;
            excelRange.Style.Border.Right.Style = ExcelBorderStyle.Thin;
            excelRange.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
            excelRange.Style.Font.Bold = isBold;
            excelRange.Merge = isMerge;
            excelRange.Style.Font.Size = fontSize;
            // Resizes the columns of the range to fit their content.
            excelRange.AutoFitColumns();

            // Fill and wrap are only ever switched on; passing false leaves any earlier fill or
            // wrap setting of the cell in place.
            if (isFill)
            {
                excelRange.Style.Fill.PatternType = ExcelFillStyle.Solid;
                excelRange.Style.Fill.BackgroundColor.SetColor(System.Drawing.Color.LightGray);
            }
            if (isWrapText)
            {
                excelRange.Style.WrapText = true;
            }

        }

        /// <summary>
        /// Thêm mới khung giá đất chính phủ
        /// </summary>
        /// <param name="model"></param>
        [HttpPost]
        public void CreateKhungGiaDat(BangGiaQuyetDinhKGDFromDTO<PhanLoaiDatDTO> model)
        {
            // The service call and the commit share one transaction. If CreateKhungGiaDat throws,
            // Commit is never reached and the transaction is disposed without it. The current
            // user's id is passed along with the model.
            using (var transaction = _svcBangGiaDat.BeginTransaction())
            {
                var uID = CurrentUser.UserId;
                _svcBangGiaDat.CreateKhungGiaDat(model, uID);
                transaction.Commit();
            }

        }

        /// <summary>
        /// Cập nhật khung giá đất chính phủ
        /// </summary>
        /// <param name="model"></param>
        [HttpPut]
        public void UpdateKhungGiaDat(int id, BangGiaQuyetDinhKGDFromDTO<PhanLoaiDatDTO> model)
        {
            // Same pattern as create, with id naming the record to update.
            using (var transaction = _svcBangGiaDat.BeginTransaction())
            {
                int uID = CurrentUser.UserId;

                _svcBangGiaDat.UpdateKhungGiaDat(id, model, uID);

                transaction.Commit();
            }
        }

        /// <summary>
        /// Lấy khung giá đất chính phủ theo id
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [HttpGet]
        public BangGiaQuyetDinhKGDFromDTO<PhanLoaiDatDTO> GetKhungGiaDatById(int id)
        {
            // Loads the decision by BANGGIA_QUYETDINH_ID, then rebuilds the land type tree the way
            // GetAllLoaiDat does, but filled with the values saved for this decision.
            BangGiaQuyetDinhKGDFromDTO<PhanLoaiDatDTO> khungGiaDatCPDTO = _BangGiaQuyetDinhService.Find<BangGiaQuyetDinhKGDFromDTO<PhanLoaiDatDTO>>(x => x.BANGGIA_QUYETDINH_ID == id);
            khungGiaDatCPDTO.listKhungGiaDat = _svcPhanLoaiDat.Filter<PhanLoaiDatDTO>().ToList();
            // The configured land type list replaces the raw one, the same step GetAllLoaiDat
            // performs.
            khungGiaDatCPDTO.listKhungGiaDat = _svcPhanLoaiDat.GetAllCauHinhLoaiDat(khungGiaDatCPDTO.listKhungGiaDat).ToList();
            // An attached import file, if any, is copied onto the result so the client gets its
            // content and name.
            FileDTO import_file = _BangGiaQuyetDinhService.Find<D_BANGGIA_FILE, FileDTO>(x => x.BANGGIA_QUYETDINH_ID == id);
            if (import_file != null)
            {
                khungGiaDatCPDTO.DATA_FILE = import_file.DATA_FILE;
                khungGiaDatCPDTO.TEN_FILE = import_file.TEN_FILE;
            }

            foreach (var LoaiDat in khungGiaDatCPDTO.listKhungGiaDat)
            {
                // New GUIDs on every load, as in GetAllLoaiDat.
                LoaiDat.LOAI_DAT_UID = Guid.NewGuid();
                if (LoaiDat.CAP != ConstantUuTien.CAP_ZERO)
                {
                    // Zone frames take their zones from the saved price rows for this decision and
                    // land type, so only zones with saved rows appear.
                    if (LoaiDat.LOAI_KHUNG_GIA == ConstantLoaiKhungGia.THEO_PHAN_VUNG_KINH_TE)
                    {
                        LoaiDat.listPhanVungKT = _svcBangGiaDat.Filter<PhanVungKinhTeDTO>(x => x.BANGGIA_QUYETDINH_ID == id && x.LOAI_DAT_ID == LoaiDat.LOAI_DAT_ID).ToList();
                    }
                    if (LoaiDat.LOAI_KHUNG_GIA == ConstantLoaiKhungGia.THEO_LOAI_DO_THI)
                    {
                        // Urban frames list all active zones and fetch each zone's entries
                        // together with the values saved for this land type and decision.
                        LoaiDat.listPhanVungKT = _svcPhanVungKinhTe.Filter<PhanVungKinhTeDTO>(x => x.TRANG_THAI == 1).ToList();
                        foreach (var phanvung in LoaiDat.listPhanVungKT)
                        {
                            phanvung.listDoThi = _svcPhanVungKinhTe.GetAllValueLoaiDoThiByPhanVungId(phanvung.PHANVUNG_KINHTE_ID, LoaiDat.LOAI_DAT_ID, id).ToList();
                        }
                    }
                    // Commune frames use the same value lookup as urban frames,
                    // GetAllValueLoaiDoThiByPhanVungId, with the same arguments.
                    if (LoaiDat.LOAI_KHUNG_GIA == ConstantLoaiKhungGia.THEO_LOAI_XA)
                    {
                        LoaiDat.listPhanVungKT = _svcPhanVungKinhTe.Filter<PhanVungKinhTeDTO>(x => x.TRANG_THAI == 1).ToList();
                        foreach (var phanvung in LoaiDat.listPhanVungKT)
                        {
                            phanvung.listDoThi = _svcPhanVungKinhTe.GetAllValueLoaiDoThiByPhanVungId(phanvung.PHANVUNG_KINHTE_ID, LoaiDat.LOAI_DAT_ID, id).ToList();
                        }
                    }
                }

            }

            return khungGiaDatCPDTO;
        }

        #region Danh sách nhóm phân loại đất
        /// <summary>
        /// Lấy danh sách loại đất
        /// </summary>
        /// <returns></returns>
        [HttpGet, AllowAnonymous]
        public async Task<List<Select2ItemDataDTO>> GetAllLoaiDatTraCuu()
        {
            List<Select2ItemDataDTO> result = new List<Select2ItemDataDTO>();

            // Only first-level land types (CAP_ONE) are offered for the search dropdown, projected
            // to Select2 items. Ordering by a constant key gives every item the same key, so it
            // imposes no order of its own.
            result = _svcBangGiaDat.Filter<C_PHAN_LOAI_DAT_KG, Select2ItemDataDTO>(x => x.CAP == ConstantUuTien.CAP_ONE).OrderBy(x => true).ToList();

            return result;
        }

        #endregion
    }
}
