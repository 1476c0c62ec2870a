/*
 * Serves HTTP endpoints for C_TRANGTHAI_RUNG records by delegating to IServiceTrangThaiRung. It
 * handles paged search, a filtered count, fetch by Id, an active-only list for selection, create,
 * update and a code duplicate check. Writes throw the exception built from ModelState when binding
 * validation failed; otherwise the service receives the current UserId together with the DTO.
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
    /// This attribute applies to all actions; GetAllTrangThaiRung4Select is the one marked
    /// AllowAnonymous.
    /// </summary>
    [CustomAuthorize]
    public class TrangThaiRungController : BaseController
    {
        private readonly IServiceTrangThaiRung _svcTrangThaiRung;
        private readonly UnitOfWork _unitOfWork;
        public TrangThaiRungController(
            IServiceTrangThaiRung svcTrangThaiRung
            , IRepository<int> repository
            )
        {
            _svcTrangThaiRung = svcTrangThaiRung;
            _unitOfWork = new UnitOfWork(repository);
        }
        [HttpPost]
        public async Task<PagingResult<TrangThaiRungDTO>> GetAllTrangThaiRung(PagingParams<ADVSearchTrangThaiRung, C_TRANGTHAI_RUNG, TrangThaiRungDTO> pagingParams)
        {
            return _svcTrangThaiRung.GetPaged(pagingParams.ToDtoPagingParams());
        }

        [HttpPost]
        public int GetTotalTrangThaiRung(Predicate<ADVSearchTrangThaiRung, TrangThaiRungDTO> predicate)
        {
            var func = predicate.GetLambdaExpressions().ToList();
            // Each expression from the predicate is passed to Filter at once, and the count of
            // returned rows is the result.
            return _svcTrangThaiRung.Filter(func.ToArray()).Count();
        }


        [HttpGet]
        public async Task<TrangThaiRungDTO> GetTrangThaiRungById(int id)
        {
            // Looks up the record whose Id equals the given id and returns the awaited FindAsync
            // result unchanged.
            return await _svcTrangThaiRung.FindAsync<TrangThaiRungDTO>(x => x.Id == id);
        }

        [HttpGet]
        [AllowAnonymous]
        public async Task<System.Collections.Generic.IList<TrangThaiRungDTOSelect>> GetAllTrangThaiRung4Select()
        {
            // Keeps rows with TRANG_THAI equal to 1. The constant OrderBy key ties every row, so
            // the order stays as Filter produced it.
            return _svcTrangThaiRung
                .Filter<C_TRANGTHAI_RUNG, TrangThaiRungDTOSelect>(x => x.TRANG_THAI == 1)
                .OrderBy(x => true).ToList();
        }

        [HttpPost]
        public async Task<int> CreateTrangThaiRung(TrangThaiRungDTO _dtoTrangThaiRung)
        {
            // Validation already ran at binding time, so stamping the creation time and user here
            // does not change the outcome of the ModelState check.
            _dtoTrangThaiRung.NGAY_TAO = DateTime.Now;
            _dtoTrangThaiRung.NGUOI_TAO = CurrentUser.UserId;
            if (!ModelState.IsValid)
            {
                var ex = ThrowValidateException(ModelState);
                throw ex;
            }
            await _svcTrangThaiRung.CreateAsync(CurrentUser.UserId, _dtoTrangThaiRung);
            // Id is read only after the awaited create, so the caller gets whatever Id the DTO
            // holds once the service returns.
            return _dtoTrangThaiRung.Id;
        }
        [HttpPut]
        public async Task UpdateTrangThaiRung(int id, TrangThaiRungDTO _dtoTrangThaiRung)
        {
            // The id argument reaches the service separately, and the controller does not compare
            // it with the Id inside the DTO.
            if (!ModelState.IsValid)
            {
                var ex = ThrowValidateException(ModelState);
                throw ex;
            }
            await _svcTrangThaiRung.UpdateAsync(CurrentUser.UserId, id, _dtoTrangThaiRung);
        }

        [HttpGet]
        public bool CheckDublicate(string ma)
        {
            return _svcTrangThaiRung.CheckDublicate(ma);          
        }
    }
}
