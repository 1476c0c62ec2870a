/*
 * Serves HTTP endpoints for attached-file records, which are stored as HOSO_FILE_DINHKEM entities
 * and exchanged as HoSoFileDinhKemDTO objects. The endpoints cover paged listing, counting by a
 * search predicate, lookup by ID, a select list, creation, update, and single or comma-separated
 * batch deletion. Every action hands the work to the injected IServiceHoSoFileDinhKem. The
 * controller's own part is to stamp creation data, check model state and pass the current user's
 * ID to each write.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.CSDLGIA.Services;
using ZALVATIA.CSDLGIA.Services.Base;
using ZALVATIA.CSDLGIA.Services.WebAPI.Base;
using ZALVATIA.CSDLGIA.Services.WebAPI.Models;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Base;
using Microsoft.Owin.Security.OAuth;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Web.Http;
using Newtonsoft.Json;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Controllers
{
    [Authorization.CustomAuthorize]
    public class HoSoFileDinhKemController : BaseController
    {
        private readonly IServiceHoSoFileDinhKem _svcHoSoFileDinhKem;
        private UnitOfWork _unitOfWork;

        public HoSoFileDinhKemController(IServiceHoSoFileDinhKem svcHoSoFileDinhKem, IRepository<int> repository)
        {
            _svcHoSoFileDinhKem = svcHoSoFileDinhKem;
            _unitOfWork = new UnitOfWork(repository);

        }

        #region ---------------------- HoSoFileDinhKem ---------------------- 

        [HttpPost]
        public async Task<PagingResult<HoSoFileDinhKemDTO>> GetAllHoSoFileDinhKem(PagingParams<ADVSearchHoSoFileDinhKem, HOSO_FILE_DINHKEM, HoSoFileDinhKemDTO> pagingParams)
        {
            // The paging parameters are typed against the entity, so they are converted to DTO
            // paging parameters before the service builds the page.
            return _svcHoSoFileDinhKem.GetPaged<HoSoFileDinhKemDTO>(pagingParams.ToDtoPagingParams());
        }

        [HttpPost]
        public int GetTotalHoSoFileDinhKem(Predicate<ADVSearchHoSoFileDinhKem, HoSoFileDinhKemDTO> predicate)
        {
            // The search predicate becomes a list of lambda expressions, and the service's Filter
            // applies them all before counting, so the total covers the same criteria a search
            // would.
            var lstLambdaEx = predicate.GetLambdaExpressions().ToList();
            return _svcHoSoFileDinhKem.Filter(lstLambdaEx.ToArray()).Count();
        }

        [HttpGet]
        public async Task<HoSoFileDinhKemDTO> GetHoSoFileDinhKemById(int id)
        {
            return await _svcHoSoFileDinhKem.FindAsync<HoSoFileDinhKemDTO>(x => x.ID == id);
        }

        [HttpGet]
        public async Task<IList<HoSoFileDinhKemDTOSelect>> GetAllHoSoFileDinhKem4Select()
        {
            // The filter keeps every record, and the constant sort key imposes no particular
            // ordering on the result.
            return _svcHoSoFileDinhKem.Filter<HOSO_FILE_DINHKEM, HoSoFileDinhKemDTOSelect>(x => true).OrderBy(x => true).ToList();
        }

        [HttpPost]
        public async Task<int> CreateHoSoFileDinhKem(HoSoFileDinhKemDTO _dtoHoSoFileDinhKem)
        {
            // The creation time and creator are set on the server before validation, so any values
            // the client sends for them are overwritten.
            _dtoHoSoFileDinhKem.NGAYTAO = DateTime.Now;
            _dtoHoSoFileDinhKem.NGUOITAO_ID = CurrentUser.UserId;

            if (!ModelState.IsValid)
            {
                throw ThrowValidateException(ModelState);
            }
            await _svcHoSoFileDinhKem.CreateAsync(CurrentUser.UserId, _dtoHoSoFileDinhKem);
            // The returned ID is whatever the DTO holds after CreateAsync has run.
            return _dtoHoSoFileDinhKem.ID;
        }

        [HttpPut]
        public async Task UpdateHoSoFileDinhKem(int id, HoSoFileDinhKemDTO _dtoHoSoFileDinhKem)
        {
            // Only the DTO is validated here, and the route id is passed to the service separately
            // from it.
            if (!ModelState.IsValid)
            {
                throw ThrowValidateException(ModelState);
            }
            await _svcHoSoFileDinhKem.UpdateAsync(CurrentUser.UserId, id, _dtoHoSoFileDinhKem);
        }

        [HttpDelete]
        public async Task DeleteHoSoFileDinhKem(int id)
        {
            await _svcHoSoFileDinhKem.DeleteAsync<int>(CurrentUser.UserId, id);
        }

        [HttpDelete]
        public async Task DeletesHoSoFileDinhKem(string ids)
        {
            // Empty entries are dropped, so "3,,7" deletes 3 and then 7. Each ID is parsed and
            // deleted in turn, so a non-numeric entry throws at its turn after the earlier
            // deletions have already run.
            var lstId = ids.Split(new[] { "," }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var id in lstId)
            {
                await _svcHoSoFileDinhKem.DeleteAsync<int>(CurrentUser.UserId, int.Parse(id));
            }
        }
        #endregion
    }
}
