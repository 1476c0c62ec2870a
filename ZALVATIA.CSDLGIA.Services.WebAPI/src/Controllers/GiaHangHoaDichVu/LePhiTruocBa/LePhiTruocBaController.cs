/*
 * Web API endpoints, behind CustomAuthorize, read, create and update a price-decision form whose
 * items are LePhiTruocBaDTO. Reads use the decision service and merge the form with its attached
 * file by the same id. Writes go through the LePhiTruocBa service with the current user's id. Only
 * create runs inside an explicit transaction that it commits.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.CSDLGIA.Services.BangGiaQuyetDinh;
using ZALVATIA.CSDLGIA.Services.GiaHangHoaDichVu;
using ZALVATIA.CSDLGIA.Services.WebAPI.Authorization;
using ZALVATIA.CSDLGIA.Services.WebAPI.Base;
using ZALVATIA.TSNNTT.Data.Context;
using System.Web.Http;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Controllers.GiaHangHoaDichVu.LePhiTruocBa
{
    [CustomAuthorize]
    public class LePhiTruocBaController : BaseController
    {
        private readonly ILePhiTruocBaService _LePhiTruocBaService;
        private readonly IBangGiaQuyetDinhService _bangGiaQuyetDinhService;
        public LePhiTruocBaController(
            ILePhiTruocBaService LePhiTruocBaService,
            IBangGiaQuyetDinhService bangGiaQuyetDinhService)
        {
            this._LePhiTruocBaService = LePhiTruocBaService;
            this._bangGiaQuyetDinhService = bangGiaQuyetDinhService;
        }

        [HttpGet]
        public BangGiaQuyetDinhFormDTO<LePhiTruocBaDTO> GetLePhiTruocBabyId(int id)
        {
            BangGiaQuyetDinhFormDTO<LePhiTruocBaDTO> form = _bangGiaQuyetDinhService.Find<BangGiaQuyetDinhFormDTO<LePhiTruocBaDTO>>(x =>x.BANGGIA_QUYETDINH_ID == id);
            FileDTO file = _bangGiaQuyetDinhService.Find<D_BANGGIA_FILE, FileDTO>(x => x.BANGGIA_QUYETDINH_ID == id);
            // The file's data and name are copied onto the form only when a file row exists for
            // this id.
            if(file != null)
            {
                form.DATA_FILE = file.DATA_FILE;
                form.TEN_FILE = file.TEN_FILE;
               
            }
            return form;
        }

        [HttpPost]
        public void CreateLePhiTruocBa(BangGiaQuyetDinhFormDTO<LePhiTruocBaDTO> model)
        {
            using (var trans = _LePhiTruocBaService.BeginTransaction())
            {
                var user = CurrentUser.UserId;
                _LePhiTruocBaService.CreateLePhiTruocBa(user, model);
                // If CreateLePhiTruocBa throws, Commit is skipped, so its changes are not
                // committed.
                trans.Commit();
            }
        }

        [HttpPut]
        public void UpdateLePhiTruocBa(int id, BangGiaQuyetDinhFormDTO<LePhiTruocBaDTO> model)
        {
            var user = CurrentUser.UserId;

            // The user id goes last here, unlike create, where it comes first.
            _LePhiTruocBaService.UpdateLePhiTruocBa(id, model,user);
        }
    }
}
