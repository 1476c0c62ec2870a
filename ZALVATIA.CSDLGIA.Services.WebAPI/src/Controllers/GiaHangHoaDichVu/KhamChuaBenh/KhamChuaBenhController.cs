/*
 * Web API controller for medical examination and treatment prices that hands each request to
 * injected services. The price-table read asks the decision-configuration service for the data
 * configured under the code "KCB", scoped to the caller's area. The create, read, update and
 * delete actions call the treatment service, and the caller's identity comes from CurrentUser,
 * inherited from BaseController.
 */
using ZALVATIA.CSDLGIA.Services.GiaHangHoaDichVu;
using ZALVATIA.CSDLGIA.Services.GiaHangHoaDichVu.KhamChuaBenh;
using ZALVATIA.CSDLGIA.Services.WebAPI.Authorization;
using ZALVATIA.CSDLGIA.Services.WebAPI.Base;
using ZALVATIA.CSDLGIA.Data.Context;
using System.Collections.Generic;
using System.Web.Http;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.TSNNTT.Data.Context;
using ZALVATIA.Utils.Common;
using ZALVATIA.Utils.Repository;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Controllers.GiaHangHoaDichVu.KhamChuaBenh
{
    /// <summary>
    /// Applied at class level, so every action passes the custom authorization check before it
    /// runs.
    /// </summary>
    [CustomAuthorize()]
    public class KhamChuaBenhController : BaseController
    {
        private readonly IThongKeTruyCapService _ThongKeTruyCapService;
        private readonly IKhamChuaBenhService _khamChuaBenhService;
        private readonly ICauHinhBangGiaQuyetDinhService _cauHinhBangGiaQuyetDinhService;


        public KhamChuaBenhController(IKhamChuaBenhService khamChuaBenhService, ICauHinhBangGiaQuyetDinhService cauHinhBangGiaQuyetDinhService, IRepository<int> repository, IThongKeTruyCapService thongKeTruyCapService)
        {
            _khamChuaBenhService = khamChuaBenhService;
            _cauHinhBangGiaQuyetDinhService = cauHinhBangGiaQuyetDinhService;
            _ThongKeTruyCapService = thongKeTruyCapService;
        }

        [HttpGet]
        public List<BangGiaDuLieuDTO> getBangGiaKhamChuaBenh()
        {
          
            // The current user's area code narrows the result, so two users in different areas can
            // get different rows for the same request.
            return _cauHinhBangGiaQuyetDinhService.getBangGiaDuLieu("KCB", CurrentUser.MaDiaBan);
        }

        [HttpGet]
        public void GetAllKhamChuaBenh()
        {
            _khamChuaBenhService.GetAllKhamChuaBenh();
        }

        [HttpGet]
        public void GetKhamChuaBenhbyId(int id)
        {
            _khamChuaBenhService.GetKhamChuaBenhById();
        }

        [HttpPost]
        public void CreateKhamChuaBenh(BangGiaQuyetDinhFormDTO<BangGiaDuLieuDTO> model)
        {
            // The caller's UserId is passed along with the form so the service knows which user
            // created the entry.
            _khamChuaBenhService.CreateKhamChuaBenh(model, CurrentUser.UserId);
        }

        [HttpPut]
        public void UpdateKhamChuaBenh(int id, dynamic model)
        {
            _khamChuaBenhService.UpdateKhamChuaBenh();
        }


        [HttpDelete]
        public void DeleteKhamChuaBenh(int id)
        {
            _khamChuaBenhService.DeleteKhamChuaBenh();
        }
    }
}
