/*
 * Serves endpoints for C_HINHTHUC_DAUTHAU records through IServiceHinhThucChonThau. The endpoints
 * follow the same pattern as DonViYeuCauTDGController: paged search, count, fetch by id, an
 * active-only select list, create, update, single and comma-list delete, and a duplicate-code
 * check. Only the select list allows anonymous callers; the other actions fall under the class's
 * CustomAuthorize. Create fills NGAY_TAO and NGUOI_TAO on the server before validating, and update
 * validates the model before handing it to the service.
 */
using ZALVATIA.CSDLGIA.Services.WebAPI.Authorization;
using ZALVATIA.CSDLGIA.Services.WebAPI.Base;
using System.Web.Http;
using System.Threading.Tasks;
using ZALVATIA.Utils.Common;
using ZALVATIA.Utils.Repository;
using ZALVATIA.TSNNTT.Data.Context;
using ZALVATIA.CSDLGIA.Services.Base;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.CSDLGIA.Services.WebAPI.Models;
using ZALVATIA.CSDLGIA.Data.Context;
using System.Net.Http;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ZALVATIA.Utils.Service.Base;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Controllers
{
    [CustomAuthorize()]
    public class HinhThucChonThauController : WebAPI.Base.BaseController
    {
        private readonly IServiceHinhThucChonThau _svcHinhThucChonThau;
        private UnitOfWork _unitOfWork;

        public HinhThucChonThauController(IServiceHinhThucChonThau svcHinhThucChonThau, IRepository<int> repository)
        {
            _svcHinhThucChonThau = svcHinhThucChonThau;
            _unitOfWork = new UnitOfWork(repository);
        }

        #region C_HinhThuc_DauThau

        [HttpPost]
        public async Task<PagingResult<HinhThucChonThauDTO>> GetAllHinhThucChonThau(PagingParams<ADVSearchHinhThucChonThau, C_HINHTHUC_DAUTHAU, HinhThucChonThauDTO> pagingParams)
        {
            // This paged search has no AllowAnonymous, unlike its DonViYeuCauTDG counterpart, so
            // callers must pass CustomAuthorize.
            return _svcHinhThucChonThau.GetPaged(pagingParams.ToDtoPagingParams());
        }

        [HttpPost]
        public int GetTotalHinhThucChonThau(Predicate<ADVSearchHinhThucChonThau, HinhThucChonThauDTO> predicate)
        {
            // The predicate's conditions become lambda expressions, and the endpoint returns the
            // number of rows Filter yields for them.
            var filters = predicate.GetLambdaExpressions().ToList();

            return _svcHinhThucChonThau.Filter(filters.ToArray()).Count();
        }

        [HttpGet]
        public async Task<HinhThucChonThauDTO> GetHinhThucChonThauById(int id)
        {
            return await _svcHinhThucChonThau.FindAsync<HinhThucChonThauDTO>(x => x.Id == id);
        }

        [HttpGet, AllowAnonymous]
        public async Task<System.Collections.Generic.IList<HinhThucChonThauDTOSelect>> GetAllHinhThucChonThau4Select()
        {
            // Lists rows whose TRANG_THAI equals 1. The constant OrderBy key gives every row the
            // same key, so it imposes no order of its own.
            return _svcHinhThucChonThau.Filter<C_HINHTHUC_DAUTHAU, HinhThucChonThauDTOSelect>(x => x.TRANG_THAI == 1).OrderBy(x => true).ToList();
        }



        [HttpPost]
        public async Task<int> CreateHinhThucChonThau(HinhThucChonThauDTO _dtoHinhThucChonThau)
        {
            // The server-side timestamp and the current user replace whatever the client put in
            // these fields.
            _dtoHinhThucChonThau.NGAY_TAO = DateTime.Now;
            _dtoHinhThucChonThau.NGUOI_TAO = CurrentUser.UserId;

            // Invalid bound input raises the validation exception before anything is written.
            if (!ModelState.IsValid)
            {
                throw ThrowValidateException(ModelState);
            }
            await _svcHinhThucChonThau.CreateAsync(CurrentUser.UserId, _dtoHinhThucChonThau);

            // The id returned is read from the DTO after CreateAsync has run.
            return _dtoHinhThucChonThau.Id;
        }

        [HttpPut]
        public async Task UpdateHinhThucChonThau(int id, HinhThucChonThauDTO _dtoHinhThucChonThau)
        {
            if (!ModelState.IsValid)
            {
                throw ThrowValidateException(ModelState);
            }

            await _svcHinhThucChonThau.UpdateAsync(CurrentUser.UserId, id, _dtoHinhThucChonThau);
        }

        [HttpDelete]
        public async Task DeleteHinhThucChonThau(int id)
        {
            await _svcHinhThucChonThau.DeleteAsync(CurrentUser.UserId, id);
        }

        [HttpDelete]
        public async Task DeletesHinhThucChonThau(string ids)
        {
            // A list such as "5,,9" yields deletes for 5 and then 9. A non-numeric piece stops the
            // loop at int.Parse.
            var idlst = ids.Split(new string[] { ",", }, StringSplitOptions.RemoveEmptyEntries);

            foreach (var item in idlst)
            {
                await _svcHinhThucChonThau.DeleteAsync(CurrentUser.UserId, int.Parse(item));
            }
        }

        [HttpGet]
        public bool CheckDublicate(string ma)
        {
            // Returns the service's duplicate result for ma as is.
            return _svcHinhThucChonThau.CheckDublicate(ma);
        }

        #endregion
    }
}
