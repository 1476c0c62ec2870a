/*
 * Serves HTTP endpoints over C_LOAI_RUNG records through the injected IServiceLoaiRung. These
 * cover paged and counted queries, lookup by Id, an active-only selection list, create, update and
 * a code duplicate check; the controller has no delete action. Create and update pass
 * CurrentUser.UserId as the acting user, and CustomAuthorize covers every action except the
 * AllowAnonymous selection list.
 */
namespace ZALVATIA.CSDLGIA.Services.WebAPI.Controllers
{
    using ZALVATIA.CSDLGIA.Data.Context;
    using ZALVATIA.CSDLGIA.Data.Dto;
    using ZALVATIA.CSDLGIA.Services.Base;
    using ZALVATIA.CSDLGIA.Services.WebAPI.Authorization;
    using ZALVATIA.CSDLGIA.Services.WebAPI.Base;
    using ZALVATIA.CSDLGIA.Services.WebAPI.Models;
    using ZALVATIA.TSNNTT.Data.Context;
    using ZALVATIA.Utils.Repository;
    using ZALVATIA.Utils.Service.Base;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Threading.Tasks;
    using System.Web.Http;
    [CustomAuthorize()]
    public class LoaiRungController : BaseController
    {
        private readonly IServiceLoaiRung _svcLoaiRung;
        private UnitOfWork _unitOfWork;
        public LoaiRungController(IServiceLoaiRung svcLoaiRung, IRepository<int> repository)
        {
            this._svcLoaiRung = svcLoaiRung;
            this._unitOfWork = new UnitOfWork(repository);
        }

        [HttpPost]
        public async Task<ZALVATIA.Utils.Repository.PagingResult<LoaiRungDTO>> GetAllLoaiRung(PagingParams<ADVSearchLoaiRung, C_LOAI_RUNG, LoaiRungDTO> pagingParams)
        {
            var result = _svcLoaiRung.GetPaged<LoaiRungDTO>(pagingParams.ToDtoPagingParams());
            return result;
        }

        [HttpPost]
        public int GetTotalLoaiRung(Predicate<ADVSearchLoaiRung, LoaiRungDTO> predicate)
        {
            // The predicate is turned into lambda expressions over the DTO, all of them go to
            // Filter together, and the count is taken on the result.
            List<Expression<Func<LoaiRungDTO, bool>>> expres = predicate.GetLambdaExpressions().ToList();
            return _svcLoaiRung.Filter<LoaiRungDTO>(expres.ToArray()).Count();
        }

        [HttpGet]
        public async Task<LoaiRungDTO> GetLoaiRungById(int id)
        {
            var module = await _svcLoaiRung.FindAsync<LoaiRungDTO>(
                   x => x.Id == id);
            return module;
        }

        [HttpGet]
        [AllowAnonymous]
        public async Task<IList<LoaiRungDTOSelect>> GetAllLoaiRung4Select()
        {
            // Keeps only rows whose TRANG_THAI is 1, projected from the entity into the select
            // DTO; the constant OrderBy key adds no ordering of its own.
            var allcm = _svcLoaiRung.Filter<C_LOAI_RUNG, LoaiRungDTOSelect>(x => x.TRANG_THAI == 1).OrderBy(x => true).ToList();
            return allcm;
        }

        [HttpPost]
        public async Task<int> CreateLoaiRung(LoaiRungDTO _dtoLoaiRung)
        {
            // NGAY_TAO and NGUOI_TAO are set on the server before validation, overwriting any
            // values the client sent.
            _dtoLoaiRung.NGAY_TAO = DateTime.Now;
            _dtoLoaiRung.NGUOI_TAO = CurrentUser.UserId;
            if (!ModelState.IsValid)
            {
                throw ThrowValidateException(ModelState);
            }

            await _svcLoaiRung.CreateAsync(CurrentUser.UserId, _dtoLoaiRung);
            // The Id is read from the same DTO after CreateAsync, so the caller sees the new key
            // only if the service writes it onto the passed object.
            return _dtoLoaiRung.Id;
        }

        [HttpPut]
        public async Task UpdateLoaiRung(int id, LoaiRungDTO _dtoLoaiRung)
        {
            if (!ModelState.IsValid)
            {
                throw ThrowValidateException(ModelState);
            }

            await _svcLoaiRung.UpdateAsync(CurrentUser.UserId, id, _dtoLoaiRung);
        }

        [HttpGet]
        public bool CheckDublicate(string ma)
        {
            return _svcLoaiRung.CheckDublicate(ma);
        }
    }
}
