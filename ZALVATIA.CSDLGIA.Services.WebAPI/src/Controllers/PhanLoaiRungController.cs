/*
 * Serves HTTP endpoints for C_PHANLOAI_RUNG records by passing each request straight to
 * IServicePhanLoaiRung for paging, counting, lookup by Id, an active-only select list, create,
 * update and a duplicate check on a code. Create and update reject a request whose bound model
 * failed validation, and both give the service the current user's UserId.
 */
using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.CSDLGIA.Services;
using ZALVATIA.CSDLGIA.Services.Base;
using ZALVATIA.CSDLGIA.Services.WebAPI.Authorization;
using ZALVATIA.CSDLGIA.Services.WebAPI.Base;
using ZALVATIA.CSDLGIA.Services.WebAPI.Models;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Base;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Http;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Controllers
{
    /// <summary>
    /// Authorization is declared once here for every action, and only GetAllPhanLoaiRung4Select
    /// also carries AllowAnonymous.
    /// </summary>
    [CustomAuthorize]
    public class PhanLoaiRungController : BaseController
    {
        private readonly IServicePhanLoaiRung _svcPhanLoaiRung;
        private readonly UnitOfWork _unitOfWork;
        public PhanLoaiRungController(
            IServicePhanLoaiRung svcPhanLoaiRung
            , IRepository<int> repository
            )
        {
            _svcPhanLoaiRung = svcPhanLoaiRung;
            _unitOfWork = new UnitOfWork(repository);
        }
        [HttpPost]
        public async Task<PagingResult<PhanLoaiRungDTO>> GetAllPhanLoaiRung(PagingParams<ADVSearchPhanLoaiRung, C_PHANLOAI_RUNG, PhanLoaiRungDTO> pagingParams)
        {
            // The paging parameters are converted to their DTO form before the service pages them.
            // The body has no await, so it runs synchronously inside the async signature.
            return _svcPhanLoaiRung.GetPaged(pagingParams.ToDtoPagingParams());
        }

        [HttpPost]
        public int GetTotalPhanLoaiRung(Predicate<ADVSearchPhanLoaiRung, PhanLoaiRungDTO> predicate)
        {
            // Every lambda expression built from the search predicate goes to Filter, and the
            // number of rows that come back is returned as the total.
            var func = predicate.GetLambdaExpressions().ToList();
            return _svcPhanLoaiRung.Filter(func.ToArray()).Count();
        }


        [HttpGet]
        public async Task<PhanLoaiRungDTO> GetPhanLoaiRungById(int id)
        {
            return await _svcPhanLoaiRung.FindAsync<PhanLoaiRungDTO>(x => x.Id == id);
        }

        [HttpGet]
        [AllowAnonymous]
        public async Task<System.Collections.Generic.IList<PhanLoaiRungDTOSelect>> GetAllPhanLoaiRung4Select()
        {
            // Only rows whose TRANG_THAI equals 1 are kept. OrderBy with a constant key gives
            // every row the same key, so it adds no ordering of its own.
            return _svcPhanLoaiRung
                .Filter<C_PHANLOAI_RUNG, PhanLoaiRungDTOSelect>(x => x.TRANG_THAI == 1)
                .OrderBy(x => true).ToList();
        }

        [HttpPost]
        public async Task<int> CreatePhanLoaiRung(PhanLoaiRungDTO _dtoPhanLoaiRung)
        {
            // ModelState was filled during model binding, so these two assignments cannot make an
            // invalid request pass the check below.
            _dtoPhanLoaiRung.NGAY_TAO = DateTime.Now;
            _dtoPhanLoaiRung.NGUOI_TAO = CurrentUser.UserId;
            if (!ModelState.IsValid)
            {
                var ex = ThrowValidateException(ModelState);
                throw ex;
            }
            await _svcPhanLoaiRung.CreateAsync(CurrentUser.UserId, _dtoPhanLoaiRung);
            return _dtoPhanLoaiRung.Id;
        }
        [HttpPut]
        public async Task UpdatePhanLoaiRung(int id, PhanLoaiRungDTO _dtoPhanLoaiRung)
        {
            if (!ModelState.IsValid)
            {
                var ex = ThrowValidateException(ModelState);
                throw ex;
            }
            await _svcPhanLoaiRung.UpdateAsync(CurrentUser.UserId, id, _dtoPhanLoaiRung);
        }

        [HttpGet]
        public bool CheckDublicate(string ma)
        {
            return _svcPhanLoaiRung.CheckDublicate(ma);          
        }
    }
}
