/*
 * Serves HTTP endpoints that page, count, fetch, list, create, update and delete KHUVUC_DD_HC
 * records through the injected IServiceKhuVucHanhChinh, exchanging them as KhuVucHanhChinhDTO or
 * KhuVucHanhChinhDTOSelect. Each action does little beyond shaping its input and handing it to the
 * service, and every write passes CurrentUser.UserId along with the data. Creation stamps the
 * creation time and creator on the DTO and turns a zero parent id into null before the validation
 * result is checked. The bulk delete walks a comma-separated id list and issues one awaited delete
 * per id.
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
    /// CustomAuthorize on the class applies to every action below.
    /// </summary>
    [CustomAuthorize]
    public class KhuVucHanhChinhController : BaseController
    {
        private readonly IServiceKhuVucHanhChinh _svcKhuVucHanhChinh;
		private ZALVATIA.CSDLGIA.Services.Base.UnitOfWork _unitOfWork;

		public KhuVucHanhChinhController(IServiceKhuVucHanhChinh svcKhuVucHanhChinh, IRepository<int> repository)
        {
            _svcKhuVucHanhChinh = svcKhuVucHanhChinh;
			// Wraps the injected IRepository<int> in a UnitOfWork kept for the controller's
			// lifetime.
			_unitOfWork = new ZALVATIA.CSDLGIA.Services.Base.UnitOfWork(repository);
        }
		#region Functions
        [HttpPost]
        public async Task<PagingResult<KhuVucHanhChinhDTO>> GetAllKhuVucHanhChinh(
                                PagingParams<ADVSearchKhuVucHanhChinh, Context.KHUVUC_DD_HC, KhuVucHanhChinhDTO> pagingParams)
        {
            // Converts the request's paging parameters into the DTO form GetPaged takes; the
            // paging work itself is left to GetPaged.
            return _svcKhuVucHanhChinh.GetPaged<KhuVucHanhChinhDTO>(pagingParams.ToDtoPagingParams());
        }

        [HttpPost]
        public int GetTotalKhuVucHanhChinh(Predicate<ADVSearchKhuVucHanhChinh, KhuVucHanhChinhDTO> predicate)
        {
            // Each lambda built from the predicate goes to Filter as one expression, and the
            // result is counted, so this returns how many records match rather than a page of
            // them.
            var filters = predicate.GetLambdaExpressions().ToList();
            return _svcKhuVucHanhChinh.Filter<KhuVucHanhChinhDTO>(filters.ToArray()).Count();
        }

        [HttpGet]
        public async Task<KhuVucHanhChinhDTO> GetKhuVucHanhChinhById(int id)
        {
            // Looks up by ID equality; what comes back when no record matches is decided by
            // FindAsync.
            return await _svcKhuVucHanhChinh.FindAsync<KhuVucHanhChinhDTO>(x => x.ID == id);
        }

        [HttpGet]
        public async Task<IList<KhuVucHanhChinhDTOSelect>> GetAllKhuVucHanhChinh4Select()
        {
            // The always-true predicate selects every record, which is projected to the select DTO
            // and materialized into a list.
            return _svcKhuVucHanhChinh.Filter<Context.KHUVUC_DD_HC, KhuVucHanhChinhDTOSelect>(
                                                x => true)
                                .OrderBy(x => true)
                                .ToList();
        }


        [HttpPost]
        public async Task<int> CreateKhuVucHanhChinh(KhuVucHanhChinhDTO _dtoKhuVucHanhChinh)
        {
            // Creation time comes from the server's local clock and the creator from the signed-in
            // user, so any values the client sent for these fields are overwritten.
            _dtoKhuVucHanhChinh.NGAYTAO = DateTime.Now;
            _dtoKhuVucHanhChinh.NGUOITAO_ID = CurrentUser.UserId;
            // A parent id of 0 is stored as null, so a client sending 0 creates an area with no
            // parent.
            if (_dtoKhuVucHanhChinh.KHUVUC_DD_ID_CHA == 0) _dtoKhuVucHanhChinh.KHUVUC_DD_ID_CHA = null;            
            // ModelState holds the validation done during binding, so the values just assigned do
            // not change whether this check passes.
            if (!ModelState.IsValid)
            {
                throw ThrowValidateException(ModelState);
            }
            // Each catch below rethrows, so a failing CreateAsync still reaches the caller as the
            // same exception object.
            try
            {
                await _svcKhuVucHanhChinh.CreateAsync(CurrentUser.UserId, _dtoKhuVucHanhChinh);
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException)
            {                
                throw;
            }
            catch(System.Data.Entity.Infrastructure.DbUpdateException ex)
            {
                throw ex;
            }
            catch(Exception ex)
            {
                throw ex;
            }
            // The id is read back from the DTO after CreateAsync, so the caller gets whatever
            // value CreateAsync left in ID.
            return _dtoKhuVucHanhChinh.ID;
        }

        [HttpPut]
        public async Task UpdateKhuVucHanhChinh(int id, KhuVucHanhChinhDTO _dtoKhuVucHanhChinh)
        {
            if (!ModelState.IsValid)
            {
                throw ThrowValidateException(ModelState);
            }
            // The record to change is chosen by the separate id argument, passed alongside the DTO
            // and the current user.
            await _svcKhuVucHanhChinh.UpdateAsync(CurrentUser.UserId, id, _dtoKhuVucHanhChinh);
        }

        [HttpDelete]
        public async Task DeleteKhuVucHanhChinh(int id)
        {
            await _svcKhuVucHanhChinh.DeleteAsync(CurrentUser.UserId, id);
        }

        [HttpDelete]
        public async Task DeletesKhuVucHanhChinh(string ids)
        {
            // RemoveEmptyEntries drops blank pieces, so "3,,5," yields the ids 3 and 5.
            var arrIds = ids.Split(new[] { "," }, StringSplitOptions.RemoveEmptyEntries);
            foreach(var item in arrIds)
            {
                // int.Parse throws on a non-numeric piece such as "x"; deletes already awaited for
                // earlier ids are not undone here, since each runs before the next piece is
                // parsed.
                await _svcKhuVucHanhChinh.DeleteAsync(CurrentUser.UserId, int.Parse(item));
            }
        }

		#endregion
    }
}
