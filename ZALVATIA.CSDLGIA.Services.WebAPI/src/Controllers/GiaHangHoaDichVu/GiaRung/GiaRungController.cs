/*
 * Exposes HTTP endpoints that forward to two injected services and pass along details of the
 * calling user. Price-table reads go to the configuration service with a fixed code and the
 * caller's area code. Writes go to the pricing service. Both services are set once in the
 * constructor and shared by all actions.
 */
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.CSDLGIA.Services.WebAPI.Authorization;
using ZALVATIA.CSDLGIA.Services.WebAPI.Base;
using ZALVATIA.CSDLGIA.Services.GiaHangHoaDichVu.GiaRung;
using System.Collections.Generic;
using System.Web.Http;
using ZALVATIA.CSDLGIA.Services;
using ZALVATIA.TSNNTT.Data.Context;
using ZALVATIA.Utils.Repository;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Controllers.GiaHangHoaDichVu.GiaRung
{
    /// <summary>
    /// The custom authorization attribute sits on the class, so it covers every action below.
    /// </summary>
    [CustomAuthorize()]
    public class GiaRungController : BaseController
    {
        private readonly IGiaRungService _GiaRungService;
        private readonly ICauHinhBangGiaQuyetDinhService _cauHinhBangGiaQuyetDinhService;

        public GiaRungController(IGiaRungService GiaRungService, ICauHinhBangGiaQuyetDinhService cauHinhBangGiaQuyetDinhService, IRepository< int> repository)
        {
            _GiaRungService = GiaRungService;
            _cauHinhBangGiaQuyetDinhService = cauHinhBangGiaQuyetDinhService;
        }

        [HttpGet]
        public List<BangGiaDuLieuDTO> getBangGiaGiaRung()
        {
            // The fixed code "RUNG" and the caller's area code together select the table, so
            // results are scoped per area.
            return _cauHinhBangGiaQuyetDinhService.getBangGiaDuLieu("RUNG", CurrentUser.MaDiaBan);
        }

        [HttpGet]
        public void GetAllGiaRung()
        {
            _GiaRungService.GetAllGiaRung();
        }

        [HttpGet]
        public void GetGiaRungbyId(int id)
        {
            _GiaRungService.GetGiaRungById();
        }
        [HttpPost]
        public void CreateGiaRung(BangGiaQuyetDinhFormDTO<BangGiaDuLieuDTO> model)
        {
            // The form's price rows go to the service together with the current user's id.
            _GiaRungService.CreateGiaRung(model, CurrentUser.UserId);
        }
        [HttpPut]
        public void UpdateGiaRung(int id, object model)
        {
            _GiaRungService.UpdateGiaRung();
        }
        [HttpDelete]
        public void DeleteGiaRung(int id)
        {
            _GiaRungService.DeleteGiaRung();
        }
    }
}
