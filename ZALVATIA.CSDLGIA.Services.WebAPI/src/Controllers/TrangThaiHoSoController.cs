/*
 * Provides HTTP endpoints for HOSO_C_TRANGTHAI records by forwarding each request to the injected
 * IServiceTrangThaiHoSo, using TrangThaiHoSoDTO for full records and TrangThaiHoSoDTOSelect for
 * lists. Reads cover paging, counting, lookup by id and a full list; writes cover create, update,
 * single delete and comma-separated bulk delete. Every write hands CurrentUser.UserId to the
 * service, and a create fills in creation time and creator on the DTO before the service stores
 * it.
 */
namespace ZALVATIA.CSDLGIA.Services.WebAPI.Controllers
{
    using System;
    using System.Data.Entity;
    using System.Linq.Dynamic;
    using System.Net.Http;
    using System.Web.Http;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Threading.Tasks;
    using ZALVATIA.Utils.Repository;
    using ZALVATIA.CSDLGIA.Data.Dto;
    using ZALVATIA.CSDLGIA.Services.WebAPI.Models;
    using Context = ZALVATIA.CSDLGIA.Data.Context;
    using CommonContext = ZALVATIA.TSNNTT.Data.Context;
    using ZALVATIA.CSDLGIA.Services.WebAPI.Authorization;
    using ZALVATIA.CSDLGIA.Services.WebAPI.Base;
	using ZALVATIA.Utils.Service.Base;

    /// <summary>
    /// The class-level CustomAuthorize attribute covers each action in this controller.
    /// </summary>
    [CustomAuthorize]
    public class TrangThaiHoSoController : BaseController
    {
        private readonly IServiceTrangThaiHoSo _svcTrangThaiHoSo;
		private ZALVATIA.CSDLGIA.Services.Base.UnitOfWork _unitOfWork;

		public TrangThaiHoSoController(IServiceTrangThaiHoSo svcTrangThaiHoSo, IRepository<int> repository)
        {
            _svcTrangThaiHoSo = svcTrangThaiHoSo;
			// Keeps a UnitOfWork built around the injected repository for as long as the
			// controller lives.
			_unitOfWork = new ZALVATIA.CSDLGIA.Services.Base.UnitOfWork(repository);
        }
		#region Functions
        [HttpPost]
        public async Task<PagingResult<TrangThaiHoSoDTO>> GetAllTrangThaiHoSo(
                                PagingParams<ADVSearchTrangThaiHoSo, Context.HOSO_C_TRANGTHAI, TrangThaiHoSoDTO> pagingParams)
        {
            // ToDtoPagingParams reshapes the request before GetPaged produces the page result.
            return _svcTrangThaiHoSo.GetPaged<TrangThaiHoSoDTO>(pagingParams.ToDtoPagingParams());
        }

        [HttpPost]
        public int GetTotalTrangThaiHoSo(Predicate<ADVSearchTrangThaiHoSo, TrangThaiHoSoDTO> predicate)
        {
            var filters = predicate.GetLambdaExpressions().ToList();
            // The lambdas from GetLambdaExpressions are all passed to Filter, and Count gives the
            // number of matching records.
            return _svcTrangThaiHoSo.Filter<TrangThaiHoSoDTO>(filters.ToArray()).Count();
        }

        [HttpGet]
        public async Task<TrangThaiHoSoDTO> GetTrangThaiHoSoById(int id)
        {
            // Matches on ID alone; the no-match result is whatever FindAsync yields.
            return await _svcTrangThaiHoSo.FindAsync<TrangThaiHoSoDTO>(x => x.ID == id);
        }

        [HttpGet]
        public async Task<IList<TrangThaiHoSoDTOSelect>> GetAllTrangThaiHoSo4Select()
        {
            // An always-true filter returns every status, projected to the select DTO and
            // collected into a list.
            return _svcTrangThaiHoSo.Filter<Context.HOSO_C_TRANGTHAI, TrangThaiHoSoDTOSelect>(
                                                x => true)
                                .OrderBy(x => true)
                                .ToList();
        }


        [HttpPost]
        public async Task<int> CreateTrangThaiHoSo(TrangThaiHoSoDTO _dtoTrangThaiHoSo)
        {
            // The server's local time and the signed-in user's id overwrite these two fields
            // whatever the client supplied.
            _dtoTrangThaiHoSo.NGAYTAO = DateTime.Now;
            _dtoTrangThaiHoSo.NGUOITAO_ID = CurrentUser.UserId;
            // Validation was computed when the request was bound, so the fields set above do not
            // affect this result.
            if (!ModelState.IsValid)
            {
                throw ThrowValidateException(ModelState);
            }

            await _svcTrangThaiHoSo.CreateAsync(CurrentUser.UserId, _dtoTrangThaiHoSo);

            // Answers with the DTO's ID after CreateAsync, i.e. the value CreateAsync left there.
            return _dtoTrangThaiHoSo.ID;
        }

        [HttpPut]
        public async Task UpdateTrangThaiHoSo(int id, TrangThaiHoSoDTO _dtoTrangThaiHoSo)
        {
            if (!ModelState.IsValid)
            {
                throw ThrowValidateException(ModelState);
            }
            // UpdateAsync gets the id separately from the DTO, and that id selects the record.
            await _svcTrangThaiHoSo.UpdateAsync(CurrentUser.UserId, id, _dtoTrangThaiHoSo);
        }

        [HttpDelete]
        public async Task DeleteTrangThaiHoSo(int id)
        {
            await _svcTrangThaiHoSo.DeleteAsync(CurrentUser.UserId, id);
        }

        [HttpDelete]
        public async Task DeletesTrangThaiHoSo(string ids)
        {
            // Splitting with RemoveEmptyEntries turns "1,,2" into the two ids 1 and 2.
            var arrIds = ids.Split(new[] { "," }, StringSplitOptions.RemoveEmptyEntries);
            foreach(var item in arrIds)
            {
                // Each id is parsed and deleted in turn, so a bad piece such as "a" throws after
                // the ids before it have already been deleted.
                await _svcTrangThaiHoSo.DeleteAsync(CurrentUser.UserId, int.Parse(item));
            }
        }

		#endregion
    }
}
