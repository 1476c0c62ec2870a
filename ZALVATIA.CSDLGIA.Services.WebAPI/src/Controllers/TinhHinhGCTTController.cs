/*
 * Serves the market-price report screens: it lists and loads reports, fills in comparison prices,
 * renders an Excel export, serves attached files, and writes reports through the report service.
 * Most read methods build the same shape of result. They take the goods categories whose MA_TINH
 * equals the DiaBanTrienKhai app setting and attach to each category its listHangHoa rows, either
 * catalog items or stored price rows. Price rows can be enriched from other reports of the same or
 * an earlier month. GetDuLieuBaoCao reuses GetTinhHinhGCTTById as its data source.
 * GetDataFromFileImport saves an upload first and then hands the saved path to GetData, which
 * writes spreadsheet values into the category tree the client sent.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Context.Commons.BaoCaoTinhHinhGCTT;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.CSDLGIA.Data.Dto.Common;
using ZALVATIA.CSDLGIA.Data.Dto.HeThong;
using ZALVATIA.CSDLGIA.Services;
using ZALVATIA.CSDLGIA.Services.Base;
using ZALVATIA.CSDLGIA.Services.Helper;
using ZALVATIA.CSDLGIA.Services.WebAPI.Authorization;
using ZALVATIA.CSDLGIA.Services.WebAPI.Base;
using ZALVATIA.CSDLGIA.Services.WebAPI.Models;
using ZALVATIA.Utils.Repository;
using Microsoft.Ajax.Utilities;
using Microsoft.Reporting.WebForms;
using OfficeOpenXml;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.Entity;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using System.Web.Http;
using System.Web.UI.WebControls;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Controllers
{
    /// <summary>
    /// Authorization applies to every action by default; the actions marked AllowAnonymous (the
    /// lookup search, file downloads and the two lookup lists) can be reached without it.
    /// </summary>
    [CustomAuthorize()]
    public class TinhHinhGCTTController : BaseController
    {
        private readonly IServiceTinhHinhGCTT _svcTinhHinhGCTT;
        private readonly IServiceBCLoaiHangHoa _svcBCLoaiHangHoa;
        /// <summary>
        /// Provides catalog goods rows per category, without prices; GetAllHangHoa and
        /// GetAllHangHoaKyTruoc start from these before copying prices in.
        /// </summary>
        private readonly IServiceBCHangHoa _svcBCHangHoa;
        /// <summary>
        /// Provides stored price rows, each tied to a report through BC_TINHHINH_GCTT_ID, used both
        /// for a report's own rows and for peer and earlier-period comparisons.
        /// </summary>
        private readonly IServiceBCBangGiaHangHoa _svcBCBangGiaHangHoa;
        /// <summary>
        /// Built once per controller instance from the injected repository; only the two peer-unit
        /// queries use it, to reach the entity context directly.
        /// </summary>
        private UnitOfWork _unitOfWork;

        private readonly IDonViService _donViService;

        public TinhHinhGCTTController(
            IServiceTinhHinhGCTT svcTinhHinhGCTT,
            IDonViService donViService,
            IServiceBCLoaiHangHoa svcBCLoaiHangHoa,
            IServiceBCHangHoa svcBCHangHoa,
            IServiceBCBangGiaHangHoa svcBCBangGiaHangHoa,
            IRepository<int> repository)
        {
            this._svcTinhHinhGCTT = svcTinhHinhGCTT;
            this._svcBCLoaiHangHoa = svcBCLoaiHangHoa;
            this._svcBCHangHoa = svcBCHangHoa;
            this._svcBCBangGiaHangHoa = svcBCBangGiaHangHoa;
            this._donViService = donViService;
            // The unit of work wraps the same repository instance the services were not given, so
            // the raw peer queries read through that repository rather than through a service.
            this._unitOfWork = new UnitOfWork(repository);
        }

        #region Báo cáo giá cả thị trường

        /// <summary>
        /// API dùng để lấy danh sách tình hình giá cả thị trường của đơn vị và các đơn vị cấp dưới
        /// </summary>
        /// <param name="pagingParams">Các tham số phân trang</param>
        /// <returns>Trả về danh sách đã phân trang</returns>
        [HttpPost]
        public async Task<PagingResult<TinhHinhGCTTDTO>> GetAllTinhHinhGCTT(PagingParams<TinhHinhGCTTAdvanceSearch, BC_TINHHINH_GIACA_TT, TinhHinhGCTTDTO> pagingParams)
        {
            // Visibility follows the unit hierarchy: MaPhanCap acts as a prefix code, so a unit
            // with code "01" also sees units coded "0101" or "0105", plus itself.
            var donViId = CurrentUser.DonViId;
            var maPhanCap = _donViService.Find<DonViDTO>(x => x.Id == donViId).MaPhanCap;
            var listDonViId = _donViService.Filter<DonViDTO>(x => x.MaPhanCap.StartsWith(maPhanCap)).Select(x => x.Id);
            var listId = listDonViId.ToList();
            // A null DON_VI_ID is compared as 0, which leaves unassigned reports out unless some
            // unit has id 0.
            var result = await _svcTinhHinhGCTT.GetPagedAsync(pagingParams.ToDtoPagingParams(x => (listDonViId.Contains((x.DON_VI_ID ?? 0)))));

            // One BC_FILE query runs per returned row; a report with at least one attachment whose
            // IS_IMPORT is 1 gets its display file name set to the report name plus ".rar".
            foreach (var item in result.Items)
            {
                if (Repository.Filter<BC_FILE>(x => (x.BC_TINHHINH_GCTT_ID == item.Id) && x.IS_IMPORT == 1).Count() > 0)
                {
                    item.TEN_FILE = item.TEN_BAO_CAO + ".rar";
                }
            }
            return result;
        }


        [HttpPost]
        [AllowAnonymous]
        public async Task<PagingResult<BCBangGiaDTO>> GetPageTinhHinhGCTTTraCuu(PagingParams<TinhHinhGCTTTraCuuAdvanceSearch, BC_BANG_GIA_HANG_HOA, BCBangGiaDTO> pagingParams)
        {
            var result = new PagingResult<BCBangGiaDTO>();
            // Callers with UserId 0 only see rows whose TRANG_THAI_QD is 1, while any other caller
            // sees rows of any status. In both cases a row needs at least one of the two prices to
            // be non-null.
            if (CurrentUser.UserId == 0)
            {
                result = await _svcBCBangGiaHangHoa.GetPagedAsync(pagingParams.ToDtoPagingParams(x => x.TRANG_THAI_QD == 1 && (x.GIA_KY_SAU != null || x.GIA_KY_TRUOC != null)));
            }
            else
            {
                result = await _svcBCBangGiaHangHoa.GetPagedAsync(pagingParams.ToDtoPagingParams(x => (x.GIA_KY_SAU != null || x.GIA_KY_TRUOC != null)));
            }
            // The price type and source names are looked up from their numeric ids and filled in
            // only when the id is present; otherwise the name stays unset.
            foreach (var item in result.Items)
            {
                if (item.LOAI_GIA_ID.HasValue)
                {
                    item.TEN_LOAI_GIA = LoaiGia.GetTenLoaiGia(item.LOAI_GIA_ID.Value);
                }
                if (item.NGUON_THONG_TIN.HasValue)
                {
                    item.TEN_NGUON_THONG_TIN = NguonThongTin.GetTenNguonThongTin(item.NGUON_THONG_TIN.Value);
                }
            }
            return result;
        }

        //Lấy thông tin tình hình giá cả thị trường
        [HttpGet]
        public TinhHinhGCTTDTO GetTinhHinhGCTTById(int id)
        {
            // This setting value filters categories and price rows by MA_TINH throughout the
            // controller, so it has to match the stored codes exactly.
            var maTinh = ConfigurationManager.AppSettings["DiaBanTrienKhai"];
            // The id has to exist; if Find returns null, the next assignment throws.
            var result = _svcTinhHinhGCTT.Find<TinhHinhGCTTDTO>(x => x.Id == id);

            // lấy các loại hàng hóa
            result.listLoaiHangHoa = _svcBCLoaiHangHoa.Filter<BCLoaiHangHoaDTO>(x => x.MA_TINH == maTinh).ToList();

            // lấy list file đính kèm báo cáo
            var listFile = Repository.Filter<BC_FILE>(x => x.BC_TINHHINH_GCTT_ID == id && x.IS_IMPORT == 1).ToList();
            // The list is created even when there are no attachments, so callers always get an
            // empty list rather than null.
            result.listFileBC = new List<FileDTO>();
            if (listFile != null)
            {
                foreach (var item in listFile)
                {
                    var file = new FileDTO();
                    file.BC_ID = item.BC_FILE_ID;
                    file.BANGGIA_QUYETDINH_ID = item.BC_TINHHINH_GCTT_ID.Value;
                    // The stored bytes are turned into ASCII text, with an empty array giving "".
                    // BC_TINHHINH_GCTT_ID cannot be null here because the filter matched it to id.
                    file.DATA_FILE = item.DATA_FILE.Length != 0 ? ASCIIEncoding.ASCII.GetString(item.DATA_FILE) : "";
                    file.TEN_FILE = item.TEN_FILE;
                    file.IS_IMPORT = item.IS_IMPORT;
                    result.listFileBC.Add(file);
                }
            }

            // Only reports with HINH_THUC_TAO 2 carry a separately stored import file. That file
            // is looked up by BANGGIA_QUYETDINH_ID and IS_IMPORT 2, whereas the attachments above
            // use BC_TINHHINH_GCTT_ID and IS_IMPORT 1.
            if (result.HINH_THUC_TAO == 2)
            {
                var fileImport = _svcTinhHinhGCTT.Find<BC_FILE, FileDTO>(x => x.BANGGIA_QUYETDINH_ID == id && x.IS_IMPORT == 2);
                if (fileImport != null)
                {
                    result.DATA_FILE_IMPORT = fileImport.DATA_FILE;
                    result.TEN_FILE_IMPORT = fileImport.TEN_FILE;
                }
            }

            #region tính toán giá kỳ trước trung bình và kỳ sau trung bình toàn cấp huyện
            // The peers are reports of any unit that share this report's NAM and BANG_GIA_THANG,
            // with this report itself left out.
            var allBaoCaoCungKy = _svcTinhHinhGCTT.Filter<TinhHinhGCTTDTO>(x => x.NAM == result.NAM && x.BANG_GIA_THANG == result.BANG_GIA_THANG && x.Id != result.Id).ToList();
            var allBaoCaoCungKyId = allBaoCaoCungKy.Select(c => c.Id).ToList();

            // Each category issues two queries: one for the peers' price rows and one for this
            // report's own rows, which become listHangHoa.
            foreach (var item in result.listLoaiHangHoa)
            {
                var listAllHangHoa = _svcBCBangGiaHangHoa.Filter<BCHangHoaDTO>(x => (x.BC_LOAI_HANG_HOA_ID == item.BC_LOAI_HANG_HOA)
                                                                            && x.BC_TINHHINH_GCTT_ID != null
                                                                            && allBaoCaoCungKyId.Contains(x.BC_TINHHINH_GCTT_ID.Value)
                                                                            && x.MA_TINH == maTinh).ToList();
                item.listHangHoa = _svcBCBangGiaHangHoa.Filter<BCHangHoaDTO>(x => (x.BC_LOAI_HANG_HOA_ID == item.BC_LOAI_HANG_HOA)
                                                                            && x.BC_TINHHINH_GCTT_ID == result.Id
                                                                            && x.MA_TINH == maTinh).ToList();
                // The averages and earlier values are filled in only when the current user's
                // MaDonVi is "UBNDT"; for other users the rows come back with only their stored
                // values.
                if (CurrentUser.MaDonVi == "UBNDT")
                {
                    foreach (var itemHangHoa in item.listHangHoa)
                    {
                        var listItemHangHoaCungMa = listAllHangHoa.Where(x => x.BC_HANG_HOA_ID == itemHangHoa.BC_HANG_HOA_ID).ToList();
                        if (listItemHangHoaCungMa != null)
                        {
                            // Average over nullable decimals skips nulls. For peer prices 10, null
                            // and 20 the result is 15. When no peer has a value, Any is false and
                            // Sum of the nulls gives 0, so the field becomes 0 rather than null.
                            itemHangHoa.GIA_KY_TRUOC_TB = listItemHangHoaCungMa.Any(x => x.GIA_KY_TRUOC.HasValue) ? listItemHangHoaCungMa.Select(x => x.GIA_KY_TRUOC).Average() : listItemHangHoaCungMa.Select(x => x.GIA_KY_TRUOC).Sum();
                            itemHangHoa.GIA_KY_SAU_TB = listItemHangHoaCungMa.Any(x => x.GIA_KY_SAU.HasValue) ? listItemHangHoaCungMa.Select(x => x.GIA_KY_SAU).Average() : listItemHangHoaCungMa.Select(x => x.GIA_KY_SAU).Sum();
                        }
                        // The first peer row with the same item, in query order, supplies the
                        // comparison prices; which peer that is depends on the order the service
                        // returns.
                        var hhThangTruocData = listAllHangHoa.Find(x => x.BC_HANG_HOA_ID == itemHangHoa.BC_HANG_HOA_ID);
                        if (hhThangTruocData != null)
                        {
                            itemHangHoa.GIA_KY_TRUOC_CU = hhThangTruocData.GIA_KY_TRUOC;
                            itemHangHoa.GIA_KY_SAU_CU = hhThangTruocData.GIA_KY_SAU;
                        }
                    }
                }
            }
            #endregion

            return result;
        }

        //Lấy thông tin tình hình giá cả thị trường
        [HttpGet]
        public TinhHinhGCTTDTO GetTinhHinhGCTTByIdNew(int id)
        {
            // The first part, up to the import-file lookup, repeats GetTinhHinhGCTTById. The peer
            // comparison here differs: it takes the lowest later-period price per price type from
            // other units' reports of the same month and year.
            var maTinh = ConfigurationManager.AppSettings["DiaBanTrienKhai"];
            var result = _svcTinhHinhGCTT.Find<TinhHinhGCTTDTO>(x => x.Id == id);
            // lấy các loại hàng hóa
            result.listLoaiHangHoa = _svcBCLoaiHangHoa.Filter<BCLoaiHangHoaDTO>(x => x.MA_TINH == maTinh).ToList();
            // lấy list file đính kèm báo cáo
            var listFile = Repository.Filter<BC_FILE>(x => x.BC_TINHHINH_GCTT_ID == id && x.IS_IMPORT == 1).ToList();
            result.listFileBC = new List<FileDTO>();
            if (listFile != null)
            {
                foreach (var item in listFile)
                {
                    var file = new FileDTO();
                    file.BC_ID = item.BC_FILE_ID;
                    file.BANGGIA_QUYETDINH_ID = item.BC_TINHHINH_GCTT_ID.Value;
                    file.DATA_FILE = item.DATA_FILE.Length != 0 ? ASCIIEncoding.ASCII.GetString(item.DATA_FILE) : "";
                    file.TEN_FILE = item.TEN_FILE;
                    file.IS_IMPORT = item.IS_IMPORT;
                    result.listFileBC.Add(file);
                }
            }

            if (result.HINH_THUC_TAO == 2)
            {
                var fileImport = _svcTinhHinhGCTT.Find<BC_FILE, FileDTO>(x => x.BANGGIA_QUYETDINH_ID == id && x.IS_IMPORT == 2);
                if (fileImport != null)
                {
                    result.DATA_FILE_IMPORT = fileImport.DATA_FILE;
                    result.TEN_FILE_IMPORT = fileImport.TEN_FILE;
                }
            }

            // Peer units are those whose CAP equals 2, other than the caller's own unit.
            var cap = 2;
            var donViID = CurrentUser.DonViId;
            var dbContext = _unitOfWork.GetDbContext<CSDLGIA2Entities>();
            // Units are joined to their reports for this report's month and year and materialized
            // with ToList, so the following Join runs in memory and enumerates the whole
            // BC_BANG_GIA_HANG_HOA set. Only the columns listed are copied into new entity
            // objects.
            var listHangHoaUBND = (from donVi in dbContext.C_DON_VI
                                   join bcGiaCaTT in dbContext.BC_TINHHINH_GIACA_TT on donVi.DON_VI_ID equals bcGiaCaTT.DON_VI_ID
                                   where donVi.CAP == cap && donVi.DON_VI_ID != donViID && bcGiaCaTT.BANG_GIA_THANG == result.BANG_GIA_THANG && bcGiaCaTT.NAM == result.NAM
                                   select new TinhHinhGCTTDTO { DON_VI_ID = donVi.DON_VI_ID, Id = bcGiaCaTT.BC_TINHHINH_GCTT_ID }).ToList()
                                   .Join(dbContext.BC_BANG_GIA_HANG_HOA, bcGiaCapHuyen => bcGiaCapHuyen.Id, bcGiaHangHoa => bcGiaHangHoa.BC_TINHHINH_GCTT_ID, (bcGiaCapHuyen, bcGiaHangHoa) => new BC_BANG_GIA_HANG_HOA()
                                   {
                                       BC_BANG_GIA_ID = bcGiaHangHoa.BC_BANG_GIA_ID,
                                       BC_TINHHINH_GCTT_ID = bcGiaHangHoa.BC_TINHHINH_GCTT_ID,
                                       GIA_KY_TRUOC = bcGiaHangHoa.GIA_KY_TRUOC,
                                       GIA_KY_SAU = bcGiaHangHoa.GIA_KY_SAU,
                                       MUC_TANG = bcGiaHangHoa.MUC_TANG,
                                       TY_LE_TANG = bcGiaHangHoa.TY_LE_TANG,
                                       NGUON_THONG_TIN = bcGiaHangHoa.NGUON_THONG_TIN,
                                       BC_HANG_HOA_ID = bcGiaHangHoa.BC_HANG_HOA_ID,
                                       BC_LOAI_HANG_HOA_ID = bcGiaHangHoa.BC_LOAI_HANG_HOA_ID,
                                       DD_KINHTE_QUYCACH = bcGiaHangHoa.DD_KINHTE_QUYCACH,
                                       DON_VI_TINH_ID = bcGiaHangHoa.DON_VI_TINH_ID,
                                       LOAI_GIA_ID = bcGiaHangHoa.LOAI_GIA_ID,
                                       GHI_CHU = bcGiaHangHoa.GHI_CHU,
                                       DON_VI_TINH = bcGiaHangHoa.DON_VI_TINH,
                                   }).ToList();
            // For this method, listHangHoa holds this report's own price rows, so only goods that
            // already have a price row get peer minimums.
            foreach (var item in result.listLoaiHangHoa)
            {
                item.listHangHoa = _svcBCBangGiaHangHoa.Filter<BCHangHoaDTO>(x => (x.BC_LOAI_HANG_HOA_ID == item.BC_LOAI_HANG_HOA)
                                                                                           && x.BC_TINHHINH_GCTT_ID == result.Id
                                                                                           && x.MA_TINH == maTinh).ToList();
                foreach (var itemHangHoa in item.listHangHoa)
                {
                    // An empty peer list leaves the four minimum fields untouched.
                    if (listHangHoaUBND.Count > 0)
                    {
                        // Each minimum covers peer rows with the same item and category and a
                        // given LOAI_GIA_ID, 1 to 4 for the four fields in turn. Min over nullable
                        // decimals returns null when nothing matches, and it ignores null prices.
                        itemHangHoa.GiaBanBuonKySauCacHuyenMin = listHangHoaUBND
                                            .Where(x => x.BC_HANG_HOA_ID == itemHangHoa.BC_HANG_HOA_ID && x.LOAI_GIA_ID == 1 && x.BC_LOAI_HANG_HOA_ID == itemHangHoa.BC_LOAI_HANG_HOA_ID)
                                .Min(x => x.GIA_KY_SAU);
                        itemHangHoa.GiaBanLeKySauCacHuyenMin = listHangHoaUBND
                                            .Where(x => x.BC_HANG_HOA_ID == itemHangHoa.BC_HANG_HOA_ID && x.LOAI_GIA_ID == 2 && x.BC_LOAI_HANG_HOA_ID == itemHangHoa.BC_LOAI_HANG_HOA_ID)
                                .Min(x => x.GIA_KY_SAU);
                        itemHangHoa.GiaKeKhaiKySauCacHuyenMin = listHangHoaUBND
                                            .Where(x => x.BC_HANG_HOA_ID == itemHangHoa.BC_HANG_HOA_ID && x.LOAI_GIA_ID == 3 && x.BC_LOAI_HANG_HOA_ID == itemHangHoa.BC_LOAI_HANG_HOA_ID)
                                .Min(x => x.GIA_KY_SAU);
                        itemHangHoa.GiaDangKyKySauCacHuyenMin = listHangHoaUBND
                                            .Where(x => x.BC_HANG_HOA_ID == itemHangHoa.BC_HANG_HOA_ID && x.LOAI_GIA_ID == 4 && x.BC_LOAI_HANG_HOA_ID == itemHangHoa.BC_LOAI_HANG_HOA_ID)
                                .Min(x => x.GIA_KY_SAU);
                    }
                }
            }

            return result;
        }

        // lấy tất cả hàng hóa cho báo cáo
        [HttpGet]
        public async Task<List<BCLoaiHangHoaDTO>> GetAllHangHoa(int ThangBaoCao, int NamBaoCao)
        {
            var maTinh = ConfigurationManager.AppSettings["DiaBanTrienKhai"];

            // Goods come from the catalog service, not from price rows, so every catalog item of
            // each category is returned even if no report has priced it.
            var listLoaiHangHoa = await _svcBCLoaiHangHoa.Filter<BCLoaiHangHoaDTO>(x => x.MA_TINH == maTinh).ToListAsync();
            // lấy báo cáo của đơn vị trong các tháng trước của năm
            var resultBCTTCuoiCungTrongThang = await _svcTinhHinhGCTT.Filter<TinhHinhGCTTDTO>(x => (x.BANG_GIA_THANG.HasValue && x.NAM.HasValue && x.DON_VI_ID == CurrentUser.DonViId && x.NAM == NamBaoCao && x.BANG_GIA_THANG < ThangBaoCao)).OrderByDescending(x => x.BANG_GIA_THANG).ThenByDescending(x => x.NGAY_GUI).FirstOrDefaultAsync();

            // The previous report is the caller's own unit's report in the same year with the
            // highest month below ThangBaoCao, with the latest NGAY_GUI breaking ties. For month 5
            // with reports for months 3 and 4, the month-4 report wins. For month 1 there is none,
            // and no earlier prices are copied.
            var result = resultBCTTCuoiCungTrongThang;
            foreach (var item in listLoaiHangHoa)
            {
                item.listHangHoa = await _svcBCHangHoa.Filter<BCHangHoaDTO>(x => (x.BC_LOAI_HANG_HOA_ID == item.BC_LOAI_HANG_HOA) && x.MA_TINH == maTinh).ToListAsync();
                if (result != null)
                {
                    var listItemBangGia = await _svcBCBangGiaHangHoa.Filter<BCHangHoaDTO>(x => (x.BC_LOAI_HANG_HOA_ID == item.BC_LOAI_HANG_HOA) && x.BC_TINHHINH_GCTT_ID == result.Id).ToListAsync();
                    foreach (var itemHangHoa in item.listHangHoa)
                    {
                        // Matching is by BC_HANG_HOA_ID only; catalog items with no row in the
                        // previous report keep their earlier-price fields unset.
                        var resultBangGiaKyTruoc = listItemBangGia.Find(x => x.BC_HANG_HOA_ID == itemHangHoa.BC_HANG_HOA_ID);
                        if (resultBangGiaKyTruoc != null)
                        {
                            itemHangHoa.GIA_KY_TRUOC_CU = resultBangGiaKyTruoc.GIA_KY_TRUOC;
                            itemHangHoa.GIA_KY_SAU_CU = resultBangGiaKyTruoc.GIA_KY_SAU;
                        }
                    }
                }
            }
            return listLoaiHangHoa;
        }

        //hàng của tháng trước huyện gửi lên tỉnh
        [HttpGet]
        public async Task<List<BCLoaiHangHoaDTO>> GetAllHangHoaKyTruoc(int ThangBaoCao, int NamBaoCao)
        {
            var maTinh = ConfigurationManager.AppSettings["DiaBanTrienKhai"];

            var listLoaiHangHoa = await _svcBCLoaiHangHoa.Filter<BCLoaiHangHoaDTO>(x => x.MA_TINH == maTinh).ToListAsync();
            // Any exception inside this block is swallowed, and the categories are returned as far
            // as they were filled, possibly with some categories lacking listHangHoa.
            try
            {
                var cap = 2;
                var donViID = CurrentUser.DonViId;
                var dbContext = _unitOfWork.GetDbContext<CSDLGIA2Entities>();
                // Same peer query as in GetTinhHinhGCTTByIdNew, but for the requested ThangBaoCao
                // and NamBaoCao rather than for a loaded report.
                var listHangHoaUBND = (from donVi in dbContext.C_DON_VI
                                       join bcGiaCaTT in dbContext.BC_TINHHINH_GIACA_TT on donVi.DON_VI_ID equals bcGiaCaTT.DON_VI_ID
                                       where donVi.CAP == cap && donVi.DON_VI_ID != donViID && bcGiaCaTT.BANG_GIA_THANG == ThangBaoCao && bcGiaCaTT.NAM == NamBaoCao
                                       select new TinhHinhGCTTDTO { DON_VI_ID = donVi.DON_VI_ID, Id = bcGiaCaTT.BC_TINHHINH_GCTT_ID }).ToList()
                                       .Join(dbContext.BC_BANG_GIA_HANG_HOA, bcGiaCapHuyen => bcGiaCapHuyen.Id, bcGiaHangHoa => bcGiaHangHoa.BC_TINHHINH_GCTT_ID, (bcGiaCapHuyen, bcGiaHangHoa) => new BC_BANG_GIA_HANG_HOA()
                                       {
                                           BC_BANG_GIA_ID = bcGiaHangHoa.BC_BANG_GIA_ID,
                                           BC_TINHHINH_GCTT_ID = bcGiaHangHoa.BC_TINHHINH_GCTT_ID,
                                           GIA_KY_TRUOC = bcGiaHangHoa.GIA_KY_TRUOC,
                                           GIA_KY_SAU = bcGiaHangHoa.GIA_KY_SAU,
                                           MUC_TANG = bcGiaHangHoa.MUC_TANG,
                                           TY_LE_TANG = bcGiaHangHoa.TY_LE_TANG,
                                           NGUON_THONG_TIN = bcGiaHangHoa.NGUON_THONG_TIN,
                                           BC_HANG_HOA_ID = bcGiaHangHoa.BC_HANG_HOA_ID,
                                           BC_LOAI_HANG_HOA_ID = bcGiaHangHoa.BC_LOAI_HANG_HOA_ID,
                                           DD_KINHTE_QUYCACH = bcGiaHangHoa.DD_KINHTE_QUYCACH,
                                           DON_VI_TINH_ID = bcGiaHangHoa.DON_VI_TINH_ID,
                                           LOAI_GIA_ID = bcGiaHangHoa.LOAI_GIA_ID,
                                           GHI_CHU = bcGiaHangHoa.GHI_CHU,
                                           DON_VI_TINH = bcGiaHangHoa.DON_VI_TINH,
                                       }).ToList();

                // lấy báo cáo gửi gần nhất của đơn vị trong các tháng trước của năm
                var listBaoCaoTruoc = _svcTinhHinhGCTT.Filter<TinhHinhGCTTDTO>(x => (x.BANG_GIA_THANG.HasValue && x.NAM.HasValue && x.DON_VI_ID == CurrentUser.DonViId && x.NAM == NamBaoCao && x.BANG_GIA_THANG < ThangBaoCao)).OrderByDescending(x => x.NGAY_GUI).ToList();
                // The list is ordered by NGAY_GUI alone, so the chosen report is the one sent last
                // among earlier months, not necessarily the latest month. A resent month-3 report
                // sent after the month-4 report would be picked.
                var resultBCTTCuoiCungTrongThangTaiDonVi = listBaoCaoTruoc.Count() > 0 ? listBaoCaoTruoc.First() : null;

                foreach (var item in listLoaiHangHoa)
                {
                    var listItemHangHoa = await _svcBCHangHoa.Filter<BCHangHoaDTO>(x => (x.BC_LOAI_HANG_HOA_ID == item.BC_LOAI_HANG_HOA) && x.MA_TINH == maTinh).ToListAsync();
                    item.listHangHoa = listItemHangHoa;
                    // Earlier prices and peer minimums are filled in only when a previous report
                    // exists; the else branch below handles the case of peers without a previous
                    // report.
                    if (resultBCTTCuoiCungTrongThangTaiDonVi != null)
                    {
                        var listItemBangGia = await _svcBCBangGiaHangHoa.Filter<BCHangHoaDTO>(x => (x.BC_LOAI_HANG_HOA_ID == item.BC_LOAI_HANG_HOA) && x.BC_TINHHINH_GCTT_ID == resultBCTTCuoiCungTrongThangTaiDonVi.Id).ToListAsync();
                        foreach (var itemHangHoa in item.listHangHoa)
                        {
                            var resultBangGiaKyTruoc = listItemBangGia.Find(x => x.BC_HANG_HOA_ID == itemHangHoa.BC_HANG_HOA_ID);
                            if (resultBangGiaKyTruoc != null)
                            {
                                itemHangHoa.GIA_KY_TRUOC_CU = resultBangGiaKyTruoc.GIA_KY_TRUOC;
                                itemHangHoa.GIA_KY_SAU_CU = resultBangGiaKyTruoc.GIA_KY_SAU;

                                // The earlier report's later-period price becomes this period's
                                // earlier price, and its price type is carried over, so a new
                                // report starts from the last one.
                                itemHangHoa.GIA_KY_TRUOC = resultBangGiaKyTruoc.GIA_KY_SAU;
                                itemHangHoa.LOAI_GIA_ID = resultBangGiaKyTruoc.LOAI_GIA_ID;
                            }

                            // Peer minimums here are computed only for catalog items inside the
                            // previous-report branch, using the same LOAI_GIA_ID 1 to 4 split as
                            // elsewhere.
                            if (listHangHoaUBND.Count > 0)
                            {
                                itemHangHoa.GiaBanBuonKySauCacHuyenMin = listHangHoaUBND
                                                    .Where(x => x.BC_HANG_HOA_ID == itemHangHoa.BC_HANG_HOA_ID && x.LOAI_GIA_ID == 1 && x.BC_LOAI_HANG_HOA_ID == itemHangHoa.BC_LOAI_HANG_HOA_ID)
                                        .Min(x => x.GIA_KY_SAU);
                                itemHangHoa.GiaBanLeKySauCacHuyenMin = listHangHoaUBND
                                                    .Where(x => x.BC_HANG_HOA_ID == itemHangHoa.BC_HANG_HOA_ID && x.LOAI_GIA_ID == 2 && x.BC_LOAI_HANG_HOA_ID == itemHangHoa.BC_LOAI_HANG_HOA_ID)
                                        .Min(x => x.GIA_KY_SAU);
                                itemHangHoa.GiaKeKhaiKySauCacHuyenMin = listHangHoaUBND
                                                    .Where(x => x.BC_HANG_HOA_ID == itemHangHoa.BC_HANG_HOA_ID && x.LOAI_GIA_ID == 3 && x.BC_LOAI_HANG_HOA_ID == itemHangHoa.BC_LOAI_HANG_HOA_ID)
                                        .Min(x => x.GIA_KY_SAU);
                                itemHangHoa.GiaDangKyKySauCacHuyenMin = listHangHoaUBND
                                                    .Where(x => x.BC_HANG_HOA_ID == itemHangHoa.BC_HANG_HOA_ID && x.LOAI_GIA_ID == 4 && x.BC_LOAI_HANG_HOA_ID == itemHangHoa.BC_LOAI_HANG_HOA_ID)
                                        .Min(x => x.GIA_KY_SAU);
                            }
                        }
                    }
                    else if (listHangHoaUBND.Any())
                    {
                        // Without a previous report only the peer minimums are set; earlier prices
                        // stay empty.
                        foreach (var itemHangHoa in item.listHangHoa)
                        {
                            itemHangHoa.GiaBanBuonKySauCacHuyenMin = listHangHoaUBND
                                                .Where(x => x.BC_HANG_HOA_ID == itemHangHoa.BC_HANG_HOA_ID && x.LOAI_GIA_ID == 1 && x.BC_LOAI_HANG_HOA_ID == itemHangHoa.BC_LOAI_HANG_HOA_ID)
                                    .Min(x => x.GIA_KY_SAU);
                            itemHangHoa.GiaBanLeKySauCacHuyenMin = listHangHoaUBND
                                                .Where(x => x.BC_HANG_HOA_ID == itemHangHoa.BC_HANG_HOA_ID && x.LOAI_GIA_ID == 2 && x.BC_LOAI_HANG_HOA_ID == itemHangHoa.BC_LOAI_HANG_HOA_ID)
                                    .Min(x => x.GIA_KY_SAU);
                            itemHangHoa.GiaKeKhaiKySauCacHuyenMin = listHangHoaUBND
                                                .Where(x => x.BC_HANG_HOA_ID == itemHangHoa.BC_HANG_HOA_ID && x.LOAI_GIA_ID == 3 && x.BC_LOAI_HANG_HOA_ID == itemHangHoa.BC_LOAI_HANG_HOA_ID)
                                    .Min(x => x.GIA_KY_SAU);
                            itemHangHoa.GiaDangKyKySauCacHuyenMin = listHangHoaUBND
                                                .Where(x => x.BC_HANG_HOA_ID == itemHangHoa.BC_HANG_HOA_ID && x.LOAI_GIA_ID == 4 && x.BC_LOAI_HANG_HOA_ID == itemHangHoa.BC_LOAI_HANG_HOA_ID)
                                    .Min(x => x.GIA_KY_SAU);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            // The categories are returned even if the try block failed partway.
            return listLoaiHangHoa;
        }

        [HttpGet]
        public List<BCLoaiHangHoaDTO> GetBaoCaoTongHop(string quyetDinhs)
        {
            // Categories are not filtered by MA_TINH here, unlike the other readers, so categories
            // for every setting value are returned.
            var listBCLoaiHangHoa = _svcBCLoaiHangHoa.Filter<BCLoaiHangHoaDTO>().ToList();
            foreach (var item in listBCLoaiHangHoa)
            {
                // The quyetDinhs string is passed through unchanged; its format is whatever
                // GetListHangHoaByNhom expects.
                item.listHangHoa = _svcBCHangHoa.GetListHangHoaByNhom(item.BC_LOAI_HANG_HOA, quyetDinhs);
            }
            return listBCLoaiHangHoa;
        }

        private ReportViewer SetDisplayReport(ReportViewer reportViewer)
        {
            int pageWidth = 1200;
            // The integer division happens before Floor: (1200 - 21) * 100 / 1062 = 117900 / 1062
            // = 111, then 111 - 1 = 110. ZoomPercent therefore ends up at 110.
            decimal zoomOut = Math.Floor((decimal)((pageWidth - 21) * 100 / 1062)) - 1;
            reportViewer.ZoomMode = ZoomMode.Percent;
            reportViewer.Width = Unit.Pixel(pageWidth);
            reportViewer.Height = Unit.Pixel(900);
            reportViewer.ZoomPercent = (int)zoomOut;
            reportViewer.SizeToReportContent = false;

            return reportViewer;
        }

        /// <summary>
        /// API dùng để tải file báo cáo
        /// </summary>
        /// <param name="id">Id báo cáo</param>
        /// <returns>Trả về file Excel</returns>
        [HttpGet, AllowAnonymous]
        public HttpResponseMessage GetFileById(int id)
        {
            HttpResponseMessage httpResponseMessage = new HttpResponseMessage(HttpStatusCode.OK);
            try
            {
                // The whole Excel file is rendered in memory before the response is built; a
                // failure in rendering propagates as an error response.
                httpResponseMessage.Content = new ByteArrayContent(GetDuLieuBaoCao(id));
                httpResponseMessage.Content.Headers.ContentDisposition = new ContentDispositionHeaderValue("attachment");
                // The download name is fixed regardless of the report, and the file name built
                // inside GetFileReport does not reach the response.
                httpResponseMessage.Content.Headers.ContentDisposition.FileName = "TinhHinhGCTT.xls";
                httpResponseMessage.Content.Headers.ContentType =
                    new System.Net.Http.Headers.MediaTypeHeaderValue("application/octet-stream");
            }
            catch (Exception)
            {
                throw;
            }
            return httpResponseMessage;
        }

        [HttpGet]
        public byte[] GetDuLieuBaoCao(int id)
        {
            byte[] bytes = new byte[0];
            try
            {
                TinhHinhGCTTDTO dto = GetTinhHinhGCTTById(id);
                List<BCHangHoaDTO> listHangHoa = new List<BCHangHoaDTO>();
                // The rows are flattened for the report: each category adds one header row
                // carrying its STT, code, name and CAP, followed by its goods rows. The report
                // layout depends on this interleaved order.
                if (dto.listLoaiHangHoa.Count > 0)
                {
                    foreach (var item in dto.listLoaiHangHoa)
                    {
                        BCHangHoaDTO itemCapCha = new BCHangHoaDTO();
                        itemCapCha.STT = item.STT;
                        itemCapCha.BC_MA_HANG_HOA = item.BC_MA_LOAI_HANG_HOA;
                        itemCapCha.BC_TEN_HANG_HOA = item.BC_TEN_HANG_HOA;
                        itemCapCha.CAP = item.CAP;
                        listHangHoa.Add(itemCapCha);
                        if (item.listHangHoa.Count > 0)
                        {
                            listHangHoa.AddRange(item.listHangHoa);
                        }
                    }
                }

                // RdlcPath is joined to the file name by plain concatenation, so the setting has
                // to end with a path separator.
                string tempPath = HttpContext.Current.Server.MapPath(ConfigurationManager.AppSettings["RdlcPath"]);
                var viewer = new Microsoft.Reporting.WebForms.ReportViewer();
                viewer.ProcessingMode = ProcessingMode.Local;
                viewer.LocalReport.ReportPath = tempPath + "TinhHinhGCTT.rdlc";
                // The data source name "TinhHinhGCTT" and the parameter names below have to match
                // those declared inside the .rdlc file, or LocalReport rejects them.
                viewer.LocalReport.DataSources.Add(new ReportDataSource("TinhHinhGCTT", listHangHoa));

                viewer = SetDisplayReport(viewer);

                // Missing values are printed as a row of dots, so the report never shows an empty
                // field for file symbol, month or year.
                ReportParameter pTenTep = new ReportParameter("TEN_TEP",
                    string.IsNullOrEmpty(dto.KY_HIEU_TEP) ? ".................." : dto.KY_HIEU_TEP);
                ReportParameter pKyBaoCao = new ReportParameter("THANG_PARAM",
                    !dto.BANG_GIA_THANG.HasValue ? ".................." : dto.BANG_GIA_THANG.ToString());
                ReportParameter pNamBaoCao = new ReportParameter("NAM_PARAM",
                    !dto.NAM.HasValue ? ".................." : dto.NAM.ToString());
                viewer.LocalReport.SetParameters(
                    new ReportParameter[] { pTenTep, pKyBaoCao, pNamBaoCao });
                // The data comes from GetTinhHinhGCTTById, so the averaged columns appear only for
                // a "UBNDT" user, as decided there.
                bytes = GetFileReport(viewer, "EXCEL", CurrentUser.MaDonVi + "Báo cáo tình hình giá cả thị trường");
            }
            catch (Exception)
            {
                throw;
            }
            return bytes;
        }

        public byte[] GetFileReport(ReportViewer viewer, string fileType, string filename)
        {
            // The comparison ignores case, so "excel" or "Excel" take the default branch just like
            // "EXCEL".
            switch (fileType.ToUpper())
            {
                case "PDF":
                    filename = filename + ".pdf";
                    break;
                case "WORD":
                    filename = filename + ".doc";
                    break;
                default:
                    filename = filename + ".xls";
                    break;
            }
            string mimeType;
            byte[] result = null;
            string encoding;
            string extension;
            string[] streams;
            Warning[] warnings;

            // Refresh runs before Render on the viewer that already carries the data source and
            // parameters set by the caller.
            viewer.LocalReport.Refresh();
            try
            {
                // fileType goes straight to LocalReport.Render as the format name, so it has to be
                // a format the local renderer knows, such as "EXCEL", "PDF" or "WORD". The mime
                // type, encoding, extension, streams and warnings it returns are not used.
                result = viewer.LocalReport.Render(fileType, null, out mimeType, out encoding, out extension,
                    out streams,
                    out warnings);
            }
            catch (Exception)
            {
                throw;
            }

            return result;
        }

        /// <summary>
        /// API dùng để tạo mới báo cáo tình hình giá cả thị trường
        /// </summary>
        /// <param name="model">Dữ liệu đầu vào</param>
        [HttpPost]
        public void CreateTinhHinhGCTT(TinhHinhGCTTDTO model)
        {
            // The service call and its writes share one transaction; Commit runs only if
            // CreateTinhHinhGCTT returns without throwing.
            using (var tran = _svcTinhHinhGCTT.BeginTransaction())
            {
                var userId = CurrentUser.UserId;
                _svcTinhHinhGCTT.CreateTinhHinhGCTT(model, userId);
                tran.Commit();
            }
        }

        /// <summary>
        /// API dùng để chỉnh sửa báo cáo tình hình giá cả thị trường
        /// </summary>
        /// <param name="id">Id báo cáo muốn chỉnh sửa</param>
        /// <param name="model">Dữ liệu đầu vào</param>
        [HttpPut]
        public void UpdateTinhHinhGCTT(int id, TinhHinhGCTTDTO model)
        {
            // The route id and the model are passed separately; which of the two decides the row
            // to update is up to UpdateTinhHinhGCTT.
            using (var tran = _svcTinhHinhGCTT.BeginTransaction())
            {
                var userId = CurrentUser.UserId;
                _svcTinhHinhGCTT.UpdateTinhHinhGCTT(model, userId, id);
                tran.Commit();
            }
        }

        /// <summary>
        /// API dùng để download File báo cáo giá cả thị trường về máy
        /// </summary>
        /// <param name="fileId">Id báo cáo</param>
        /// <returns></returns>
        [HttpGet, AllowAnonymous]
        public HttpResponseMessage GetFileTaiVe(int fileId)
        {
            HttpResponseMessage httpResponseMessage = new HttpResponseMessage(HttpStatusCode.OK);

            CSDLGIA2Entities db = new CSDLGIA2Entities();
            // Despite the parameter name, fileId is matched against the report id, and the first
            // attachment of that report is taken whatever its IS_IMPORT value. No match gives an
            // empty 200 response.
            var item = db.BC_FILE.FirstOrDefault(c => c.BC_TINHHINH_GCTT_ID == fileId);
            if (item != null)
            {
                try
                {
                    // Stored attachments are text of the form prefix,payload; everything after the
                    // first comma is base64-decoded. With a 10-character prefix and 50 bytes in
                    // total, index1 is 11 and 39 characters are decoded. With no comma, IndexOf
                    // gives -1, so index1 is 0 and the whole text is decoded.
                    string base64File = ASCIIEncoding.ASCII.GetString(item.DATA_FILE);
                    int index1 = base64File.IndexOf(',') + 1;
                    int index2 = item.DATA_FILE.Length;
                    httpResponseMessage.Content = new ByteArrayContent(System.Convert.FromBase64String(base64File.Substring(index1, index2 - index1)));
                    httpResponseMessage.Content.Headers.ContentDisposition = new ContentDispositionHeaderValue("attachment");
                    httpResponseMessage.Content.Headers.ContentDisposition.FileName = item.TEN_FILE;
                }
                catch
                {
                }

            }
            // When decoding fails, the exception is swallowed and the response is still 200, with
            // no content.
            return httpResponseMessage;
        }


        /// <summary>
        /// API dùng để download các file đính kèm báo cáo giá cả thị trường dưới dạng file nén
        /// </summary>
        /// <param name="fileId">Id báo cáo</param>
        /// <returns></returns>
        [HttpGet, AllowAnonymous]
        public HttpResponseMessage GetZipFileBCDT(int fileId)
        {
            using (var stream = new MemoryStream())
            {

                HttpResponseMessage httpResponseMessage = new HttpResponseMessage(HttpStatusCode.OK);
                CSDLGIA2Entities db = new CSDLGIA2Entities();
                // Every BC_FILE row of the report goes into the archive, whatever its IS_IMPORT
                // value; an empty list still yields a valid, empty zip.
                var lstReturnFiles = db.BC_FILE.Where(c => c.BC_TINHHINH_GCTT_ID == fileId).ToList();
                var fileName = "File đính kèm báo cáo giá cả thị trường";
                // The archive has to be disposed before stream.ToArray, since disposing writes the
                // zip's central directory. ToArray still works on the MemoryStream after the
                // archive closes it.
                using (var archive = new ZipArchive(stream, ZipArchiveMode.Update, false))
                {
                    foreach (var infoFile in lstReturnFiles)
                    {
                        // Each entry receives the stored DATA_FILE bytes unchanged, under
                        // TEN_FILE. Two rows with the same TEN_FILE produce two entries with the
                        // same name.
                        var zipArchiveEntry = archive.CreateEntry(infoFile.TEN_FILE);

                        using (var originalFileStream = new MemoryStream(infoFile.DATA_FILE))
                        using (var zipEntryStream = zipArchiveEntry.Open())
                        {
                            originalFileStream.CopyTo(zipEntryStream);
                        }
                    }
                }
                httpResponseMessage.Content = new ByteArrayContent(stream.ToArray());
                httpResponseMessage.Content.Headers.ContentDisposition = new ContentDispositionHeaderValue("attachment");
                httpResponseMessage.Content.Headers.ContentDisposition.FileName = fileName + ".zip";
                httpResponseMessage.Content.Headers.ContentType = new MediaTypeHeaderValue("application/zip");
                return httpResponseMessage;
            }
        }

        /// <summary>
        /// API dùng để Xóa báo cáo tình hình giá cả thị trường
        /// </summary>
        /// <param name="id">Id báo cáo</param>
        [HttpDelete]
        public void DeleteTinhHinhGCTT(int id)
        {
            // Deletion goes through DeleteByBaoCaoId with the user id inside a transaction that is
            // committed only if the call returns.
            using (var tran = _svcTinhHinhGCTT.BeginTransaction())
            {
                var userId = CurrentUser.UserId;
                _svcTinhHinhGCTT.DeleteByBaoCaoId(id, userId);
                tran.Commit();
            }
        }

        [HttpGet, AllowAnonymous]
        public async Task<List<Select2ItemData>> GetAllLoaiHangHoaTraCuu()
        {
            var maTinh = ConfigurationManager.AppSettings["DiaBanTrienKhai"];
            // Sorting by a constant key imposes no order among rows.
            return await _svcTinhHinhGCTT.Filter<BC_LOAI_HANG_HOA, Select2ItemData>(x => x.MA_TINH == maTinh).OrderBy(x => true).ToListAsync();
        }

        [HttpGet, AllowAnonymous]
        public async Task<List<Select2ItemData>> GetAllHangHoaTraCuu(int? maLoaiHangHoa)
        {
            // The query is enumerated synchronously, and DistinctBy then runs in memory, keeping
            // one entry per MA_HANG_HOA.
            return _svcTinhHinhGCTT.Filter<BC_HANG_HOA, Select2ItemData>(x => x.BC_LOAI_HANG_HOA_ID == maLoaiHangHoa).OrderBy(x => true)
                .DistinctBy(x => x.MA_HANG_HOA).ToList();
        }

        /// <summary>
        /// API dùng để lấy dữ liệu từ file import
        /// </summary>
        /// <param name="model">model tài dữ liệu cần gửi lên</param>
        /// <returns></returns>
        [HttpPost]
        public async Task<List<BCLoaiHangHoaDTO>> GetDataFromFileImport(TinhHinhGCTTDTO model)
        {
            List<BCLoaiHangHoaDTO> listBCLoaiHangHoa = new List<BCLoaiHangHoaDTO>();
            string tenTep = string.Empty;
            // The upload is written to disk first; SaveFile's result is used as a file name under
            // FileUploadPath.
            var tenTepTam = FileHelper.SaveFile(model.DATA_FILE_IMPORT, model.TEN_FILE_IMPORT);
            string path = ConfigurationManager.AppSettings["FileUploadPath"];
            // A relative FileUploadPath is resolved under the site root; an absolute one is used
            // as is.
            if (!Path.IsPathRooted(path))
            {
                path = HttpContext.Current.Server.MapPath(path);
            }
            var destPath = Path.Combine(path, tenTepTam);
            // The client's own listLoaiHangHoa, which already holds its goods rows, is filled in
            // place and returned.
            var lst = await GetData(destPath, model.listLoaiHangHoa);
            return lst;
        }
        [NonAction]
        public async Task<List<BCLoaiHangHoaDTO>> GetData(string filePath, List<BCLoaiHangHoaDTO> listBCLoaiHangHoa)
        {
            // No copy is made: values are written into the objects the caller passed, and the same
            // list is returned.
            var lstdata = listBCLoaiHangHoa;
            FileInfo file = new FileInfo(filePath);
            // Rows whose code is in this list are matched on the specification text in column 4 as
            // well as on the code.
            List<string> lstNhom = new List<string> { "02.0057", "02.0058", "02.0059", "02.0060" };
            using (ExcelPackage package = new ExcelPackage(file))
            {
                ExcelWorksheet worksheet = package.Workbook.Worksheets[1];
                try
                {
                    // Data starts at row 6, and the loop stops at the first row whose column 2 is
                    // empty, so a blank row ends the import early.
                    int row = 6;
                    int? maNhom = 0;
                    while (worksheet.Cells[row, 2].Value != null)
                    {
                        try
                        {
                            if (worksheet.Cells[row, 2].Value != null)
                            {
                                // A 2- or 3-character code in column 2 marks a category row. It
                                // sets maNhom for the goods rows below it and carries no prices
                                // itself.
                                if (worksheet.Cells[row, 2].Value.ToString().Length == 2 || worksheet.Cells[row, 2].Value.ToString().Length == 3)
                                {
                                    // An unknown category code yields null, so the goods rows that
                                    // follow fail in the lookup below.
                                    maNhom = lstdata.Where(x => x.BC_MA_LOAI_HANG_HOA == worksheet.Cells[row, 2].Value.ToString()).Select(x => x.BC_LOAI_HANG_HOA).FirstOrDefault();
                                    row++;
                                    continue;
                                }
                            }

                            // Goods rows before any category row, or under an unmatched category,
                            // make the [0] index throw; the catch below turns that into the format
                            // error.
                            List<BCHangHoaDTO> listHangHoa = lstdata.Where(x => x.BC_LOAI_HANG_HOA == maNhom).ToList()[0].listHangHoa.Where(x => x.BC_LOAI_HANG_HOA_ID == maNhom).ToList();
                            List<BCHangHoaDTO> listHangHoaLike2017 = new List<BCHangHoaDTO>();

                            // Codes are trimmed before matching. The column-4 comparison also
                            // trims and lowercases both sides.
                            if (lstNhom.Contains(worksheet.Cells[row, 2].Value.ToString().Trim()))
                            {
                                listHangHoaLike2017 = listHangHoa.Where(x => x.BC_MA_HANG_HOA == worksheet.Cells[row, 2].Value.ToString().Trim() && x.DD_KINHTE_QUYCACH.Trim().ToLower() == worksheet.Cells[row, 4].Value.ToString().Trim().ToLower()).ToList();
                            }
                            else
                            {
                                listHangHoaLike2017 = listHangHoa.Where(x => x.BC_MA_HANG_HOA == worksheet.Cells[row, 2].Value.ToString().Trim()).ToList();
                            }

                            if (worksheet.Cells[row, 6].Value != null)
                            {
                                // Price type and information source are read as text, stripped of
                                // diacritics and lowercased before lookup; a result of 0 means not
                                // recognized, and the stored value is then left as it was.
                                int idloaigia = LoaiGia.GetIdLoaiGia(RemoveUnicode.RemoveUnicodeFun(worksheet.Cells[row, 6].Value.ToString().Trim().ToLower()));
                                // Only the first matching goods row receives the values; if
                                // nothing matched, the [0] index throws and the row fails.
                                if (idloaigia != 0)
                                {
                                    listHangHoaLike2017[0].LOAI_GIA_ID = idloaigia;
                                }
                            }

                            if (worksheet.Cells[row, 11].Value != null)
                            {
                                int nguonthongtin = NguonThongTin.GetIdNguonThongTin(RemoveUnicode.RemoveUnicodeFun(worksheet.Cells[row, 11].Value.ToString().Trim().ToLower()));
                                if (nguonthongtin != 0)
                                {
                                    listHangHoaLike2017[0].NGUON_THONG_TIN = nguonthongtin;
                                }
                            }
                            if (worksheet.Cells[row, 7].Value != null && worksheet.Cells[row, 7].Value.ToString().Trim() != "")
                            {
                                // Parsing uses the server's current culture, and the absolute
                                // value is stored, so "-12500" becomes 12500.
                                if (Decimal.TryParse(worksheet.Cells[row, 7].Value.ToString(), out decimal giaKyTruoc))
                                {
                                    listHangHoaLike2017[0].GIA_KY_TRUOC = Math.Abs(giaKyTruoc);
                                }
                                else
                                {
                                    // The message naming the goods row is replaced by the
                                    // row-level catch below, so it does not reach the caller.
                                    throw new NullReferenceException("Giá kỳ trước của " + listHangHoaLike2017[0].BC_TEN_HANG_HOA + " không phải là số.");
                                }
                            }
                            if (worksheet.Cells[row, 8].Value != null && worksheet.Cells[row, 8].Value.ToString().Trim() != "")
                            {
                                if (Decimal.TryParse(worksheet.Cells[row, 8].Value.ToString(), out decimal giaKysau))
                                {
                                    listHangHoaLike2017[0].GIA_KY_SAU = Math.Abs(giaKysau);
                                }
                                else
                                {
                                    throw new NullReferenceException("Giá kỳ sau của " + listHangHoaLike2017[0].BC_TEN_HANG_HOA + " không phải là số.");
                                }
                            }
                            if (worksheet.Cells[row, 9].Value != null && worksheet.Cells[row, 9].Value.ToString().Trim() != "")
                            {
                                // A value that fails to parse is stored as 0 rather than rejected,
                                // for both MUC_TANG and TY_LE_TANG.
                                Decimal.TryParse(worksheet.Cells[row, 9].Value.ToString(), out decimal mucTang);
                                listHangHoaLike2017[0].MUC_TANG = mucTang;
                            }
                            if (worksheet.Cells[row, 10].Value != null && worksheet.Cells[row, 10].Value.ToString().Trim() != "")
                            {

                                Decimal.TryParse(worksheet.Cells[row, 10].Value.ToString(), out decimal tyLeTang);
                                listHangHoaLike2017[0].TY_LE_TANG = tyLeTang;
                            }
                            if (worksheet.Cells[row, 12].Value != null && worksheet.Cells[row, 12].Value.ToString().Trim() != "")
                            {
                                listHangHoaLike2017[0].GHI_CHU = worksheet.Cells[row, 12].Value.ToString();
                            }
                            row++;
                        }
                        catch (Exception ex)
                        {
                            var aa = ex.InnerException;
                            // Any failure on a row, including the price messages above, surfaces
                            // as this generic format error.
                            throw new NullReferenceException("Không đúng định dạng file. Vui lòng kiểm tra lại.");
                        }
                    }
                    package.Save();
                }
                catch (Exception ex)
                {
                    var aa = ex.InnerException;
                    // The outer catch replaces even the row-level message, so callers of GetData
                    // always receive this one message, as a NullReferenceException.
                    throw new NullReferenceException("Không thể import file dữ liệu.");
                }
            }
            // Rows not present in the sheet keep whatever values the caller sent.
            return lstdata;
        }

        //Kiểm tra báo cáo đã tồn tại hay chưa
        [HttpGet]
        public bool CheckDublicate(string ma)
        {
            // The result comes entirely from the service for the given code.
            return _svcTinhHinhGCTT.CheckDublicate(ma);
        }
        #endregion
        [HttpGet]
        public List<Select2ItemData> GetSelectItemsBCGCTT(int thang, int nam)
        {
            var donViId = CurrentUser.DonViId;
            var maPhanCap = _donViService.Find<DonViDTO>(x => x.Id == donViId).MaPhanCap;
            // The same prefix rule on MaPhanCap as in GetAllTinhHinhGCTT limits the choices to the
            // caller's unit and its descendants.
            var listDonViId = _donViService.Filter<DonViDTO>(x => x.MaPhanCap.StartsWith(maPhanCap)).Select(x => x.Id);
            var listId = listDonViId.ToList();
            // Each option's text joins the file symbol and the report name with " - ", for example
            // "A1 - Report".
            var result = _svcTinhHinhGCTT.GetSelectItemsBCGCTT(thang, nam).Where(x => (listDonViId.Contains((x.DON_VI_ID ?? 0)))).Select(x => new Select2ItemData()
            {
                id = x.BC_TINHHINH_GCTT_ID,
                text = x.KY_HIEU_TEP + " - " + x.TEN_BAO_CAO,
            }).ToList();
            return result;
        }

        #region Báo cáo tình hình giá cả thị trường
        //Lấy thông tin tình hình giá cả thị trường
        [HttpGet]
        public TinhHinhGCTTDTO GetListHHBCGCTTById(int id, int thang, int nam)
        {
            var maTinh = ConfigurationManager.AppSettings["DiaBanTrienKhai"];
            var result = _svcTinhHinhGCTT.Find<TinhHinhGCTTDTO>(x => x.Id == id);

            // lấy các loại hàng hóa
            result.listLoaiHangHoa = _svcBCLoaiHangHoa.Filter<BCLoaiHangHoaDTO>(x => x.MA_TINH == maTinh).ToList();

            #region tính toán giá kỳ trước trung bình và kỳ sau trung bình toàn cấp huyện
            // Here the period comes from the parameters, not from the report, and the loaded
            // report itself is counted among the peers when it falls in that month.
            var resultBCTTCuoiCungTrongThang = _svcTinhHinhGCTT.Filter<TinhHinhGCTTDTO>(x => (x.NAM == nam && x.BANG_GIA_THANG == thang)).ToList();

            var AllBaoCaoCungKyId = resultBCTTCuoiCungTrongThang.Select(c => c.Id).ToList();

            foreach (var item in result.listLoaiHangHoa)
            {
                // Peer price rows cover every report of the chosen month and year in the
                // configured MA_TINH.
                var listAllHangHoa = _svcBCBangGiaHangHoa.Filter<BCHangHoaDTO>(x => (x.BC_LOAI_HANG_HOA_ID == item.BC_LOAI_HANG_HOA) && x.BC_TINHHINH_GCTT_ID != null && AllBaoCaoCungKyId.Contains(x.BC_TINHHINH_GCTT_ID.Value) && x.MA_TINH == maTinh).ToList();
                item.listHangHoa = _svcBCBangGiaHangHoa.Filter<BCHangHoaDTO>(x => (x.BC_LOAI_HANG_HOA_ID == item.BC_LOAI_HANG_HOA) && x.BC_TINHHINH_GCTT_ID == result.Id && x.MA_TINH == maTinh).ToList();
                // As in GetTinhHinhGCTTById, only a "UBNDT" user gets averages and earlier values.
                if (CurrentUser.MaDonVi == "UBNDT")
                {
                    foreach (var itemHangHoa in item.listHangHoa)
                    {
                        var listItemHangHoaCungMa = listAllHangHoa.Where(x => x.BC_HANG_HOA_ID == itemHangHoa.BC_HANG_HOA_ID).ToList();
                        if (listItemHangHoaCungMa != null)
                        {
                            // The sum is divided by the number of reports in the period, not by
                            // the rows that priced the item. With three reports and prices 10 and
                            // 20 in two of them, the average is 30 / 3 = 10. Null prices add
                            // nothing, and with no reports the sum of an empty list is 0.
                            itemHangHoa.GIA_KY_TRUOC_TB = resultBCTTCuoiCungTrongThang.Count > 0 ? listItemHangHoaCungMa.Select(x => x.GIA_KY_TRUOC).Sum() / resultBCTTCuoiCungTrongThang.Count : listItemHangHoaCungMa.Select(x => x.GIA_KY_TRUOC).Sum();
                            itemHangHoa.GIA_KY_SAU_TB = resultBCTTCuoiCungTrongThang.Count > 0 ? listItemHangHoaCungMa.Select(x => x.GIA_KY_SAU).Sum() / resultBCTTCuoiCungTrongThang.Count : listItemHangHoaCungMa.Select(x => x.GIA_KY_SAU).Sum();
                        }
                        var hangHoaCuaBaoCaoThangTruoc = listAllHangHoa.Find(x => x.BC_HANG_HOA_ID == itemHangHoa.BC_HANG_HOA_ID);
                        if (hangHoaCuaBaoCaoThangTruoc != null)
                        {
                            itemHangHoa.GIA_KY_TRUOC_CU = hangHoaCuaBaoCaoThangTruoc.GIA_KY_TRUOC;
                            itemHangHoa.GIA_KY_SAU_CU = hangHoaCuaBaoCaoThangTruoc.GIA_KY_SAU;
                        }

                        // The returned rows are detached from their source report by setting
                        // BC_TINHHINH_GCTT_ID to 0; only the objects in the result change, not the
                        // stored rows.
                        itemHangHoa.BC_TINHHINH_GCTT_ID = 0;
                    }
                }
            }
            #endregion

            return result;
        }
        #endregion
    }
}
