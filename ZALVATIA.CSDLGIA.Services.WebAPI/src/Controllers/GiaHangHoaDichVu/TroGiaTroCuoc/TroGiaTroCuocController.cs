/*
 * Web API controller for subsidy prices built on price-table decision forms. Reading by id
 * combines two lookups through the decision service: the form itself and its optional attached
 * file. Creating and updating go through the subsidy service with the caller's UserId, and
 * creation is wrapped in a transaction opened from that service.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.CSDLGIA.Services.BangGiaQuyetDinh;
using ZALVATIA.CSDLGIA.Services.GiaHangHoaDichVu;
using ZALVATIA.CSDLGIA.Services.WebAPI.Authorization;
using ZALVATIA.CSDLGIA.Services.WebAPI.Base;
using ZALVATIA.TSNNTT.Data.Context;
using System.Web.Http;
using System.Web.Http.Results;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Controllers.GiaHangHoaDichVu.TroGiaTroCuoc
{
    [CustomAuthorize()]
    public class TroGiaTroCuocController : BaseController
    {
        private readonly ITroGiaTroCuocService _TroGiaTroCuocService;
        private readonly IBangGiaQuyetDinhService _bangGiaQuyetDinhService;

        public TroGiaTroCuocController(ITroGiaTroCuocService TroGiaTroCuocService, IBangGiaQuyetDinhService bangGiaQuyetDinhService)
        {
            _TroGiaTroCuocService = TroGiaTroCuocService;
            _bangGiaQuyetDinhService = bangGiaQuyetDinhService;
        }


        [HttpGet]
        public BangGiaQuyetDinhFormDTO<TroGiaTroCuocDTO> GetTroGiaTroCuocbyId(int id)
        {
            var item = _bangGiaQuyetDinhService.Find<BangGiaQuyetDinhFormDTO<TroGiaTroCuocDTO>>(x => x.BANGGIA_QUYETDINH_ID == id);
            // The attachment is a separate D_BANGGIA_FILE row keyed by the same decision id and
            // projected to FileDTO.
            var file = _bangGiaQuyetDinhService.Find<D_BANGGIA_FILE, FileDTO>(x => x.BANGGIA_QUYETDINH_ID == id);
            // When there is no attachment, the form is returned without copying any file content
            // or name onto it.
            if (file != null)
            {
                item.DATA_FILE = file.DATA_FILE;
                item.TEN_FILE = file.TEN_FILE;
            }
            return item;
        }
        [HttpPost]
        public void CreateTroGiaTroCuoc(BangGiaQuyetDinhFormDTO<TroGiaTroCuocDTO> model)
        {
            // Commit is reached only if the create call returns normally; if it throws, the using
            // block disposes the transaction without committing.
            using (var tran = _TroGiaTroCuocService.BeginTransaction())
            {

                _TroGiaTroCuocService.CreateTroGiaTroCuoc(CurrentUser.UserId, model);
                tran.Commit();
            }
        }

        [HttpPut]
        public void UpdateTroGiaTroCuoc(int id, BangGiaQuyetDinhFormDTO<TroGiaTroCuocDTO> model)
        {

            _TroGiaTroCuocService.UpdateTroGiaTroCuoc(id, model, CurrentUser.UserId);
        }
        
    }
}
