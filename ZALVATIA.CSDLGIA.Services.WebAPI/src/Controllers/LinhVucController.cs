/*
 * Provides authorized HTTP endpoints to list, count, fetch, create, update and delete C_LINH_VUC
 * records, and to check their codes for duplicates, all through IServiceLinhVuc and exposed as
 * LinhVucDTO. Paging and counting receive client-built search parameters and turn them into DTO
 * filter expressions before the service runs them. Create, update and delete pass the signed-in
 * user's id to the service. The select-list action is the only one open to anonymous callers.
 */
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
using System.Linq;
using System.Threading.Tasks;
using System.Web.Http;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Controllers
{
    [CustomAuthorize]
    public class LinhVucController : BaseController
    {
        /// <summary>
        /// Every action delegates its data work to this service.
        /// </summary>
        private readonly IServiceLinhVuc _svcLinhVuc;
        private UnitOfWork _unitOfWork;

        #region Constructor
        /// <summary>
        /// Each controller instance wraps the injected repository in its own UnitOfWork.
        /// </summary>
        public LinhVucController(IServiceLinhVuc svcLinhVuc, IRepository<Int32> repository)
        {
            this._svcLinhVuc = svcLinhVuc;
            _unitOfWork = new UnitOfWork(repository);
        }
        #endregion

        #region Method
        [HttpPost]
        public async Task<PagingResult<LinhVucDTO>> GetAllLinhVuc(PagingParams<ADVSearchLinhVuc, C_LINH_VUC, LinhVucDTO> pagingParams)
        {
            try
            {
                // ToDtoPagingParams converts the client's search, paging and sort settings into
                // the form that the service's GetPaged consumes.
                var result = _svcLinhVuc.GetPaged<LinhVucDTO>(pagingParams.ToDtoPagingParams());
                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        [HttpPost]
        public Int32 GetTotalLinhVuc(Predicate<ADVSearchLinhVuc, LinhVucDTO> predicate)
        {
            // Each expression produced from the client predicate becomes one filter argument to
            // Filter, and Count returns how many rows satisfy them.
            var dtoPredicates = predicate.GetLambdaExpressions();
            Int32 total = _svcLinhVuc.Filter<LinhVucDTO>(dtoPredicates.ToList().ToArray()).Count();
            return total;
        }
        [HttpGet]
        public async Task<LinhVucDTO> GetLinhVucById(Int32 id)
        {
            // The lookup matches on the DTO Id property rather than on an entity column.
            var result = await _svcLinhVuc.FindAsync<LinhVucDTO>(p => p.Id == id);
            return result;
        }
        [HttpGet]
        [AllowAnonymous]
        public async Task<System.Collections.Generic.IList<LinhVucDTOSelect>> GetAllLinhVuc4Select()
        {
            // Only records whose TRANG_THAI equals 1 are listed, projected from the entity
            // directly to the slim select DTO.
            var result = _svcLinhVuc.Filter<C_LINH_VUC, LinhVucDTOSelect>(p => p.TRANG_THAI == 1).OrderBy(x => true).ToList();
            return result;
        }
        [HttpPost]
        public async Task<Int32> CreateLinhVuc(LinhVucDTO _dtoLinhVuc)
        {
            // An invalid model raises an exception built from ModelState before any field is
            // stamped or saved.
            if (!ModelState.IsValid)
            {
                throw ThrowValidateException(ModelState);
            }

            // Creation time and creator are set on the server, which replaces whatever the client
            // sent in these fields.
            _dtoLinhVuc.NGAY_TAO = DateTime.Now;
            _dtoLinhVuc.NGUOI_TAO = CurrentUser.UserId;

            await _svcLinhVuc.CreateAsync(CurrentUser.UserId, _dtoLinhVuc);

            // The caller receives the Id read from the DTO after CreateAsync has run.
            return _dtoLinhVuc.Id;
        }
        [HttpPut]
        public async Task UpdateLinhVuc(Int32 id, LinhVucDTO _dtoLinhVuc)
        {
            if (!ModelState.IsValid)
            {
                throw ThrowValidateException(ModelState);
            }
            try
            {
                // The record to change is identified by the id argument, and the DTO supplies the
                // new values.
                await _svcLinhVuc.UpdateAsync(CurrentUser.UserId, id, _dtoLinhVuc);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        [HttpDelete]
        public async Task DeleteLinhVuc(Int32 id)
        {
            await _svcLinhVuc.DeleteAsync<Int32>(CurrentUser.UserId, id);
        }
        [HttpGet]
        public bool CheckDublicate(string ma)
        {
            // The service performs the duplicate check for the given code.
            return _svcLinhVuc.CheckDublicate(ma);
        }
        #endregion
    }
}
