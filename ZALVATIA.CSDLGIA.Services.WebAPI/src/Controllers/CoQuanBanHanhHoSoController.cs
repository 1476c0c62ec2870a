/*
 * Serves HTTP endpoints for HOSO_C_COQUAN_BANHANH records by passing each request to the injected
 * IServiceCoQuanBanHanhHoSo and returning what it gives back. Queries turn bound search or paging
 * input into expressions over CoQuanBanHanhHoSoDTO. Writes pass CurrentUser.UserId, taken from
 * BaseController, along with the id or DTO. Actions share no state beyond the constructor's
 * fields, so any call order works.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Web.Http;
using ZALVATIA.CSDLGIA.Services.WebAPI.Base;
using ZALVATIA.CSDLGIA.Services;
using ZALVATIA.CSDLGIA.Services.Base;
using ZALVATIA.Utils.Repository;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.CSDLGIA.Services.WebAPI.Authorization;
using ZALVATIA.CSDLGIA.Services.WebAPI.Models;


namespace ZALVATIA.CSDLGIA.Services.WebAPI.Controllers
{
    [CustomAuthorize]
    public class CoQuanBanHanhHoSoController : BaseController
    {
        private readonly IServiceCoQuanBanHanhHoSo _svcCoQuanBanHanhHoSo;
		private UnitOfWork _unitOfWork;
        /// <summary>
        /// The service is stored as given, and the repository is wrapped in a new UnitOfWork for
        /// each controller instance.
        /// </summary>
        public CoQuanBanHanhHoSoController(IServiceCoQuanBanHanhHoSo svcCoQuanBanHanhHoSo, IRepository<int> repository)
        {
            _svcCoQuanBanHanhHoSo = svcCoQuanBanHanhHoSo;
			_unitOfWork = new UnitOfWork(repository);
        }

        [HttpPost]
        public async System.Threading.Tasks.Task<PagingResult<CoQuanBanHanhHoSoDTO>> GetAllCoQuanBanHanhHoSo(PagingParams<ADVSearchCoQuanBanHanhHoSo, HOSO_C_COQUAN_BANHANH, CoQuanBanHanhHoSoDTO> pagingParams)
        {
            // ToDtoPagingParams converts the bound params into the form GetPaged accepts, and the
            // paged result goes back unchanged.
            return _svcCoQuanBanHanhHoSo.GetPaged(pagingParams.ToDtoPagingParams());
        }

        [HttpPost]
        public int GetTotalCoQuanBanHanhHoSo(Predicate<ADVSearchCoQuanBanHanhHoSo, CoQuanBanHanhHoSoDTO> predicate)
        {
            // The predicate's search fields become DTO lambdas, which are handed to Filter as an
            // array; only the number of matches is returned, not the rows.
            List<Expression<Func<CoQuanBanHanhHoSoDTO, bool>>> query = predicate.GetLambdaExpressions().ToList();
            return _svcCoQuanBanHanhHoSo.Filter(query.ToArray()).Count();
        }

        [HttpGet]
        public async System.Threading.Tasks.Task<CoQuanBanHanhHoSoDTO> GetCoQuanBanHanhHoSoById(int id)
        {
            return await _svcCoQuanBanHanhHoSo.FindAsync<CoQuanBanHanhHoSoDTO>(x => x.ID == id);
        }
		
        [HttpGet]
        public async System.Threading.Tasks.Task<IList<CoQuanBanHanhHoSoDTOSelect>> GetAllCoQuanBanHanhHoSo4Select()
        {
            return _svcCoQuanBanHanhHoSo.Filter<HOSO_C_COQUAN_BANHANH, CoQuanBanHanhHoSoDTOSelect>(x => true).OrderBy(x=> true).ToList();
        }

        [HttpPost]
        public async System.Threading.Tasks.Task<int> CreateCoQuanBanHanhHoSo(CoQuanBanHanhHoSoDTO _dtoCoQuanBanHanhHoSo)
        {
            // Audit fields are set before the validity check, but ModelState was filled during
            // binding, so these assignments cannot change its outcome.
            _dtoCoQuanBanHanhHoSo.NGAYTAO = DateTime.Now;
            _dtoCoQuanBanHanhHoSo.NGUOITAO_ID = CurrentUser.UserId;
            if (!ModelState.IsValid)
                 throw ThrowValidateException(ModelState);
            await _svcCoQuanBanHanhHoSo.CreateAsync(CurrentUser.UserId, _dtoCoQuanBanHanhHoSo);
            // The id is read after CreateAsync finishes, so the caller gets whatever ID the DTO
            // holds at that point.
            return _dtoCoQuanBanHanhHoSo.ID;
        }

        [HttpPut]
        public async System.Threading.Tasks.Task UpdateCoQuanBanHanhHoSo(int id, CoQuanBanHanhHoSoDTO _dtoCoQuanBanHanhHoSo)
        {
            if (!ModelState.IsValid)
                throw ThrowValidateException(ModelState);
            // The service receives the route id as the key; it is never compared with the DTO's
            // own ID here.
            await _svcCoQuanBanHanhHoSo.UpdateAsync(CurrentUser.UserId, id, _dtoCoQuanBanHanhHoSo);
        }
		
        [HttpDelete]
        public async System.Threading.Tasks.Task DeleteCoQuanBanHanhHoSo(int id)
        {
            await _svcCoQuanBanHanhHoSo.DeleteAsync(CurrentUser.UserId, id);
        }

        [HttpDelete]
        public async System.Threading.Tasks.Task DeletesCoQuanBanHanhHoSo(string ids)
        {
            // Empty pieces are dropped, so "3,,5," deletes 3 and then 5, while a null ids throws
            // before any delete.
            var list_ids = ids.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var id in list_ids)
            {
                // Deletes are awaited one at a time, and int.Parse throws on a piece like "x";
                // that ends the loop, and earlier deletes stay done.
                await _svcCoQuanBanHanhHoSo.DeleteAsync(CurrentUser.UserId, int.Parse(id));
            }
        }
    }
}
