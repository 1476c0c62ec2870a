/*
 * Serves HTTP endpoints that read and write named system parameters and list active price tables
 * for a province. Reads call GetValue per key and turn a null result into an empty string. Writes
 * call UpdateParameter once per key, in the order written. The template and general settings use
 * the injected parameter service, while the system settings go through the parameter service
 * reached from a UnitOfWork built over the injected repository.
 */
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.CSDLGIA.Data.Dto.Common;
using ZALVATIA.CSDLGIA.Services.Base;
using ZALVATIA.CSDLGIA.Services.HeThong;
using ZALVATIA.CSDLGIA.Services.WebAPI.Authorization;
using ZALVATIA.CSDLGIA.Services.WebAPI.Base;
using ZALVATIA.TSNNTT.Data.Context;
using ZALVATIA.Utils.Repository;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;
using Dto = ZALVATIA.CSDLGIA.Data.Dto;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Controllers.HeThong
{
    /// <summary>
    /// Every action requires an authorized caller except those marked AllowAnonymous, which are
    /// GetCauHinhTemplate and GetBangGia.
    /// </summary>
    [Authorize]
    public class CauHinhHeThongController : BaseController
    {
        private ISystemParameterService _systemParamterService;
        private readonly IServiceCHBangGia _svcBangGia;
        /// <summary>
        /// A new UnitOfWork is made for each controller instance from the injected repository. Only
        /// GetThamSoHeThong and UpdateThamSoHeThong use it.
        /// </summary>
        private UnitOfWork _unitOfWork;

        public CauHinhHeThongController(IRepository<int> repository, IServiceCHBangGia svcBangGia, ISystemParameterService systemParamterService)
        {
            _unitOfWork = new UnitOfWork(repository);
            this._svcBangGia = svcBangGia;
            this._systemParamterService = systemParamterService;
        }

        [HttpGet]
        public AppConfig LayCauHinhHeThong()
        {
            // The value is a fixed literal returned on every call, with no parameter lookup.
            return new AppConfig { CheDoNhapLieu = "162" };
        }

        [HttpGet][AllowAnonymous]
        public string GetCauHinhTemplate()
        {
            // A missing TEMPLATE key yields an empty string, so callers never receive null here.
            return _systemParamterService.GetValue("TEMPLATE") ?? string.Empty;
        }

        [HttpGet]
        public ThamSoChung GetCauHinhChung()
        {
            // Both fields fall back to an empty string when their key has no stored value.
            return new ThamSoChung
            {
                DuyetTaiSan = _systemParamterService.GetValue("DUYET_TAI_SAN") ?? string.Empty,
                NguyenGiaToiThieuTaiSan = _systemParamterService.GetValue("NGUYEN_GIA_TOI_THIEU_TAI_SAN") ?? string.Empty,
            };
        }

        [HttpPost]
        public void UpdateCauHinhChung(ThamSoChung cauhinh)
        {
            // The cauhinh argument must not be null, or reading its first property throws before
            // any key is written.
            _systemParamterService.UpdateParameter("DUYET_TAI_SAN", cauhinh.DuyetTaiSan);
            _systemParamterService.UpdateParameter("NGUYEN_GIA_TOI_THIEU_TAI_SAN", cauhinh.NguyenGiaToiThieuTaiSan);
        }

        [HttpPost]
        public void UpdateCauHinhTemplate(string cauHinh)
        {
            _systemParamterService.UpdateParameter("TEMPLATE", cauHinh);
        }

        [HttpGet]
        public ThamSoHeThongDTO GetThamSoHeThong()
        {
            // Seven keys are read, each with its own GetValue call, and any null result becomes an
            // empty string.
            return new ThamSoHeThongDTO
            {
                TenUngDung = _unitOfWork.systemParameterService.GetValue("TEN_UNG_DUNG") ?? string.Empty,
                TinhTrienKhai = _unitOfWork.systemParameterService.GetValue("TINH_TRIEN_KHAI") ?? string.Empty,
                KieuTrienKhai = _unitOfWork.systemParameterService.GetValue("KIEU_TRIEN_KHAI") ?? string.Empty,
                LoaiDat = _unitOfWork.systemParameterService.GetValue("LOAI_DAT") ?? string.Empty,
                BangGia = _unitOfWork.systemParameterService.GetValue("BANG_GIA") ?? string.Empty,
                DuLieuBieuDo = _unitOfWork.systemParameterService.GetValue("DU_LIEU_BIEU_DO") ?? string.Empty,
                SoDongExcel = _unitOfWork.systemParameterService.GetValue("SO_DONG_EXCEL_MAU") ?? string.Empty,
            };
        }

        [HttpPost]
        public void UpdateThamSoHeThong(ThamSoHeThongDTO ThamSo)
        {
            try
            {

                // The keys are written one at a time in this order. A failure part way through
                // leaves the earlier writes as they were made.
                _unitOfWork.systemParameterService.UpdateParameter("TEN_UNG_DUNG", ThamSo.TenUngDung);
                _unitOfWork.systemParameterService.UpdateParameter("TINH_TRIEN_KHAI", ThamSo.TinhTrienKhai);
                _unitOfWork.systemParameterService.UpdateParameter("KIEU_TRIEN_KHAI", ThamSo.KieuTrienKhai);
                _unitOfWork.systemParameterService.UpdateParameter("LOAI_DAT", ThamSo.LoaiDat);
                _unitOfWork.systemParameterService.UpdateParameter("BANG_GIA", ThamSo.BangGia);
                _unitOfWork.systemParameterService.UpdateParameter("SO_DONG_EXCEL_MAU", ThamSo.SoDongExcel);

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Lây mã bảng giá theo tỉnh trả về dưới dạng select2
        /// </summary>
        /// <param name="MaTinh"></param>
        /// <returns></returns>
        [HttpGet][AllowAnonymous]
        public async System.Threading.Tasks.Task<List<Dto.CHBangGiaDTOSelect>> GetBangGia(int MaTinh = 0)
        {
            List<Dto.CHBangGiaDTOSelect> listdata = new List<Dto.CHBangGiaDTOSelect>();
            try
            {
                // A MaTinh of zero or less, including the default of 0, skips the query, so the
                // empty list from above is returned. GetBangGia() returns [], while MaTinh=5
                // returns rows with MA_TINH "5" and TRANG_THAI 1.
                if (MaTinh > 0)
                {
                    // MA_TINH is stored as a string, so the integer is compared through ToString.
                    // Results are sorted by the DTO id after projection.
                    listdata = _svcBangGia.Filter<Data.Context.CH_BANG_GIA, Dto.CHBangGiaDTOSelect>(x => x.TRANG_THAI == 1 && x.MA_TINH == MaTinh.ToString()).OrderBy(x => x.id).ToList();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return listdata;
        }
    }
}
