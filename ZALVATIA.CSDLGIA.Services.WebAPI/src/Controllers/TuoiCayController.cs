/*
 * Serves HTTP endpoints over C_TUOI_RUNG records, with each action forwarding to IServiceTuoiCay.
 * There are paged and counted searches, lookup by Id, a list of rows with TRANG_THAI 1 for
 * selection, create, update and a duplicate check on a code. Invalid bound models are turned into
 * a thrown validation exception before any write reaches the service.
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
    [CustomAuthorize]
    public class TuoiCayController : BaseController
    {
        private readonly IServiceTuoiCay _svcTuoiCay;
        private readonly UnitOfWork _unitOfWork;
        public TuoiCayController(
            IServiceTuoiCay svcTuoiCay
            , IRepository<int> repository
            )
        {
            _svcTuoiCay = svcTuoiCay;
            _unitOfWork = new UnitOfWork(repository);
        }
        [HttpPost]
        public async Task<PagingResult<TuoiCayDTO>> GetAllTuoiCay(PagingParams<ADVSearchTuoiCay, C_TUOI_RUNG, TuoiCayDTO> pagingParams)
        {
            // There is no await here, so the paging runs synchronously and the async signature
            // only wraps the result.
            return _svcTuoiCay.GetPaged(pagingParams.ToDtoPagingParams());
        }

        [HttpPost]
        public int GetTotalTuoiCay(Predicate<ADVSearchTuoiCay, TuoiCayDTO> predicate)
        {
            var func = predicate.GetLambdaExpressions().ToList();
            // The predicate's expressions become an array for Filter, and Count over the matching
            // rows gives the total.
            return _svcTuoiCay.Filter(func.ToArray()).Count();
        }


        [HttpGet]
        public async Task<TuoiCayDTO> GetTuoiCayById(int id)
        {
            return await _svcTuoiCay.FindAsync<TuoiCayDTO>(x => x.Id == id);
        }

        [HttpGet]
        [AllowAnonymous]
        public async Task<System.Collections.Generic.IList<TuoiCayDTOSelect>> GetAllTuoiCay4Select()
        {
            // Filters to TRANG_THAI equal to 1. Sorting on the constant true gives all rows one
            // key and leaves their order unchanged.
            return _svcTuoiCay
                .Filter<C_TUOI_RUNG, TuoiCayDTOSelect>(x => x.TRANG_THAI == 1)
                .OrderBy(x => true).ToList();
        }

        [HttpPost]
        public async Task<int> CreateTuoiCay(TuoiCayDTO _dtoTuoiCay)
        {
            // These stamps are set after binding has already decided ModelState, so they cannot
            // rescue a request that failed validation.
            _dtoTuoiCay.NGAY_TAO = DateTime.Now;
            _dtoTuoiCay.NGUOI_TAO = CurrentUser.UserId;
            if (!ModelState.IsValid)
            {
                var ex = ThrowValidateException(ModelState);
                throw ex;
            }
            // The DTO's Id is returned only after the awaited create finishes.
            await _svcTuoiCay.CreateAsync(CurrentUser.UserId, _dtoTuoiCay);
            return _dtoTuoiCay.Id;
        }
        [HttpPut]
        public async Task UpdateTuoiCay(int id, TuoiCayDTO _dtoTuoiCay)
        {
            if (!ModelState.IsValid)
            {
                var ex = ThrowValidateException(ModelState);
                throw ex;
            }
            // The route id and the DTO go to the service side by side, together with the current
            // UserId.
            await _svcTuoiCay.UpdateAsync(CurrentUser.UserId, id, _dtoTuoiCay);
        }

        [HttpGet]
        public bool CheckDublicate(string ma)
        {
            // Returns the service's answer for the code ma without change.
            return _svcTuoiCay.CheckDublicate(ma);          
        }
    }
}
