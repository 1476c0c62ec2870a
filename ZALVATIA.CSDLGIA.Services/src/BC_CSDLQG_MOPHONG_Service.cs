/*
 * Builds the outgoing sync record for one price-situation report. It loads the report, then
 * attaches the commodity categories for the province code read from app settings, the report's
 * imported files and each category's goods rows. For unit code "UBNDT", it also computes each
 * item's average prior-period and next-period prices from other reports of the same year and
 * month. Finally it flattens every goods row into DS_HHDV_TT. The province code maTinh filters
 * every category and goods query, and listLoaiHangHoa must be filled before both loops that walk
 * it.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Text;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.Utils.Common;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Implementation;

namespace ZALVATIA.CSDLGIA.Services
{
    public class BC_CSDLQG_MOPHONG_Service : GenericService<BC_CSDLQG_MOPHONG, int>, IBC_CSDLQG_MOPHONG
    {
        private readonly IServiceBCLoaiHangHoa _svcBCLoaiHangHoa;
        private readonly IServiceBCHangHoa _svcBCHangHoa;
        private readonly IServiceTinhHinhGCTT _svcTinhHinhGCTT;
        private readonly IServiceBCBangGiaHangHoa _svcBCBangGiaHangHoa;
        private readonly IDonViService _donViService;

        public BC_CSDLQG_MOPHONG_Service(IRepository<int> repository, IServiceBCLoaiHangHoa svcBCLoaiHangHoa, 
             IServiceBCHangHoa svcBCHangHoa, IServiceTinhHinhGCTT svcTinhHinhGCTT, IServiceBCBangGiaHangHoa svcBCBangGiaHangHoa, IDonViService donViService) 
            : base(repository)
        { 
            _svcBCLoaiHangHoa = svcBCLoaiHangHoa;
            _svcBCHangHoa = svcBCHangHoa;
            _svcTinhHinhGCTT = svcTinhHinhGCTT;
            _svcBCBangGiaHangHoa = svcBCBangGiaHangHoa;
            _donViService = donViService;
        }

        public DongBoTinhHinhGCTTDTO GetTinhHinhGCTTById(int id, string maDonVi)
        {
            DongBoTinhHinhGCTTDTO result = new DongBoTinhHinhGCTTDTO();
            string maTinh = ConfigurationManager.AppSettings["DiaBanTrienKhai"];
            // The next line dereferences this result, so an id with no matching report ends in a
            // NullReferenceException.
            var tinhHinhGCTTDTO = _svcTinhHinhGCTT.Find<TinhHinhGCTTDTO>(x => x.Id == id);
            tinhHinhGCTTDTO.listLoaiHangHoa = _svcBCLoaiHangHoa.Filter<BCLoaiHangHoaDTO>(x => x.MA_TINH == maTinh).ToList();
            // Only files with IS_IMPORT equal to 1 become report files; the IS_IMPORT 2 file is
            // fetched separately below.
            var listFileBC = _repository.Filter<BC_FILE>(x => x.BC_TINHHINH_GCTT_ID == id && x.IS_IMPORT == 1).ToList();
            tinhHinhGCTTDTO.listFileBC = new List<FileDTO>();
            if (listFileBC != null)
            {
                foreach (var item in listFileBC)
                {
                    FileDTO fileBC = new FileDTO();
                    fileBC.BC_ID = item.BC_FILE_ID;
                    fileBC.BANGGIA_QUYETDINH_ID = (int)(item.BC_TINHHINH_GCTT_ID);
                    // The stored bytes are decoded as ASCII text, and an empty array yields "".
                    fileBC.DATA_FILE = item.DATA_FILE.Length > 0 ? Encoding.ASCII.GetString(item.DATA_FILE) : "";
                    fileBC.TEN_FILE = item.TEN_FILE;
                    fileBC.IS_IMPORT = item.IS_IMPORT;
                    tinhHinhGCTTDTO.listFileBC.Add(fileBC);
                }
            }
            // Only when HINH_THUC_TAO is 2 is the IS_IMPORT 2 file looked up, matched through
            // BANGGIA_QUYETDINH_ID rather than BC_TINHHINH_GCTT_ID; its data and name fill the
            // import fields.
            if (tinhHinhGCTTDTO.HINH_THUC_TAO == 2)
            {
                var objFile = _svcTinhHinhGCTT.Find<BC_FILE, FileDTO>(x => x.BANGGIA_QUYETDINH_ID == id && x.IS_IMPORT == 2);
                if (objFile != null)
                {
                    tinhHinhGCTTDTO.DATA_FILE_IMPORT = objFile.DATA_FILE;
                    tinhHinhGCTTDTO.TEN_FILE_IMPORT = objFile.TEN_FILE;
                }
            }
            // Peer reports share NAM and BANG_GIA_THANG but exclude this report; only their ids
            // are kept, for the per-category peer query below.
            var listBaoCaoCungKy = _svcTinhHinhGCTT.Filter<TinhHinhGCTTDTO>(x => x.NAM == tinhHinhGCTTDTO.NAM && x.BANG_GIA_THANG == tinhHinhGCTTDTO.BANG_GIA_THANG && x.Id != tinhHinhGCTTDTO.Id).ToList();
            List<int> AllBaoCaoCungKyId = listBaoCaoCungKy.Select(c => c.Id).ToList();
            foreach (var item in tinhHinhGCTTDTO.listLoaiHangHoa)
            {
                // These are this category's rows from the peer reports in the same province, and
                // they are the source for the averages and the _CU prices.
                var listHangHoaKyTruoc = _svcBCBangGiaHangHoa.Filter<BCHangHoaDTO>(x => x.BC_LOAI_HANG_HOA_ID == item.BC_LOAI_HANG_HOA && x.BC_TINHHINH_GCTT_ID.HasValue
                && AllBaoCaoCungKyId.Contains(x.BC_TINHHINH_GCTT_ID.Value) && x.MA_TINH == maTinh).ToList(); 
                // These are this category's rows belonging to the report itself, and they become
                // the output rows later.
                item.listHangHoa = _svcBCBangGiaHangHoa.Filter<BCHangHoaDTO>(x => x.BC_LOAI_HANG_HOA_ID == item.BC_LOAI_HANG_HOA && x.BC_TINHHINH_GCTT_ID == tinhHinhGCTTDTO.Id && x.MA_TINH == maTinh).ToList();
                 if(maDonVi == "UBNDT")
                {
                    foreach (var itemHangHoa in item.listHangHoa)
                    {
                        // The peer rows are narrowed to the same goods id. For example, two peer
                        // rows with GIA_KY_TRUOC 10 and 20 give Count 2 and an average of 15; with
                        // no rows, the Sum of an empty sequence gives 0, so nothing is divided by
                        // zero.
                        var listHhFollowByMaHH = listHangHoaKyTruoc.Where(x => x.BC_HANG_HOA_ID == itemHangHoa.BC_HANG_HOA_ID).ToList();
                        if (listHhFollowByMaHH != null)
                        {
                            // tinh gia tb ki truoc va gia tb ki sau
                            itemHangHoa.GIA_KY_TRUOC_TB = listHhFollowByMaHH.Count > 0 ? listHhFollowByMaHH.Select(x => x.GIA_KY_TRUOC).Sum()/listHhFollowByMaHH.Count : listHhFollowByMaHH.Select(x => x.GIA_KY_TRUOC).Sum();
                            itemHangHoa.GIA_KY_SAU_TB = listHhFollowByMaHH.Count > 0 ? listHhFollowByMaHH.Select(x => x.GIA_KY_SAU).Sum()/listHhFollowByMaHH.Count : listHhFollowByMaHH.Select(x => x.GIA_KY_SAU).Sum();
                        }
                        // Find takes the first matching peer row, so with several peer reports
                        // only that row's prices become the _CU values.
                        var itemLHH = listHangHoaKyTruoc.Find(x => x.BC_HANG_HOA_ID == itemHangHoa.BC_HANG_HOA_ID);
                        if (itemLHH != null)
                        {
                            itemHangHoa.GIA_KY_TRUOC_CU = itemLHH.GIA_KY_TRUOC;
                            itemHangHoa.GIA_KY_SAU_CU = itemLHH.GIA_KY_SAU;
                        }
                    }
                }
            }
            result.DIA_BAN = maTinh;
            // This is the code of the report's unit; if no unit row matches, the null-conditional
            // leaves it null.
            result.NGUON_SO_LIEU = _repository.Find<C_DON_VI>(x=> x.DON_VI_ID == tinhHinhGCTTDTO.DON_VI_ID)?.MA_DON_VI;
            result.DINH_KY = 24;
            result.THOI_GIAN_BC_1 = null;
            result.THOI_GIAN_BC_2 = tinhHinhGCTTDTO.BANG_GIA_THANG;
            result.THOI_GIAN_BC_NAM = tinhHinhGCTTDTO.NAM;
            result.FILE_DINH_KEM_WORD = null;
            result.FILE_DINH_KEM_PDF = null;
            // The creator's name is looked up by NGUOI_TAO as the key and is null when no staff
            // record exists.
            result.NGUOI_TAO = _repository.Find<C_CAN_BO>(tinhHinhGCTTDTO.NGUOI_TAO)?.HoTen;
            result.NGUOI_DUYET = null;
            result.DS_HHDV_TT = new List<DongBoBCHangHoaDTO>();
            // Each goods row of each category becomes one output entry, with one repository lookup
            // per row for the unit-of-measure code.
            foreach (var item in tinhHinhGCTTDTO.listLoaiHangHoa)
            {
                foreach (var itemHangHoa in item.listHangHoa)
                {
                    DongBoBCHangHoaDTO obj = new DongBoBCHangHoaDTO
                    {
                        LOAI_GIA_ID = itemHangHoa.LOAI_GIA_ID,
                        BC_MA_HANG_HOA = itemHangHoa.BC_MA_HANG_HOA,
                        DON_VI_TINH = _repository.Find<C_DON_VI_TINH>(itemHangHoa.DON_VI_TINH_ID)?.MA_DONVI_TINH,
                        GIA_KY_SAU = itemHangHoa.GIA_KY_SAU,
                        NGUON_THONG_TIN_ID = itemHangHoa.NGUON_THONG_TIN,
                        GHI_CHU = itemHangHoa.GHI_CHU
                    };
                    result.DS_HHDV_TT.Add(obj);
                }
            }
            return result;
        }
    }
}
