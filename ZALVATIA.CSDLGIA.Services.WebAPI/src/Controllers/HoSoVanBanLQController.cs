/*
 * Serves HTTP endpoints for HOSO_VANBAN_LIENQUAN records through IServiceHoSoVanBanLQ. The
 * endpoints cover paged listing, a count by predicate, lookup by ID, a select list of every row,
 * and create, update, single delete and comma-separated bulk delete. Create and update check
 * ModelState before calling the service. If the model is invalid, they throw the exception built
 * by ThrowValidateException, and the service is never reached. Each write passes the current
 * user's id as its first argument.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.CSDLGIA.Services;
using ZALVATIA.CSDLGIA.Services.WebAPI.Authorization;
using ZALVATIA.CSDLGIA.Services.WebAPI.Base;
using ZALVATIA.CSDLGIA.Services.WebAPI.Models;
using ZALVATIA.TSNNTT.Data.Context;
using ZALVATIA.Utils.Repository;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web.Http;
using System.Data;
using System;
using ZALVATIA.Utils.Email;
using System.Web.UI;
using Newtonsoft.Json;
using System.Web;
using ZALVATIA.Utils.Service.Base;
using ZALVATIA.Utils.Common;
using Microsoft.AspNet.Identity;
using System.Security.Claims;
using ZALVATIA.CSDLGIA.Services.Base;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Controllers
{
    [CustomAuthorize(new Permission[] {

    })]
    public class HoSoVanBanLQController : BaseController
    {
        private readonly IServiceHoSoVanBanLQ _svcHoSoVanBanLQ;
        private UnitOfWork _unitOfWork;
        public HoSoVanBanLQController(IServiceHoSoVanBanLQ svcHoSoVanBanLQ, IRepository<int> repository)
        {
            _svcHoSoVanBanLQ = svcHoSoVanBanLQ;
            _unitOfWork = new UnitOfWork(repository);
        }
        /// <summary>
        /// Label : Hồ sơ văn bản liên quan (List)
        /// </summary>

        [HttpPost]
        public async Task<PagingResult<HoSoVanBanLQDTO>> GetAllHoSoVanBanLQ(PagingParams<ADVSearchHoSoVanBanLQ, HOSO_VANBAN_LIENQUAN, HoSoVanBanLQDTO> pagingParams)
        {
            // The paging parameters are converted by ToDtoPagingParams before the service pages
            // the query.
            return _svcHoSoVanBanLQ.GetPaged<HoSoVanBanLQDTO>(pagingParams.ToDtoPagingParams());
        }
        [HttpPost]
        public int GetTotalHoSoVanBanLQ(Predicate<ADVSearchHoSoVanBanLQ, HoSoVanBanLQDTO> predicate)
        {
            var filters = predicate.GetLambdaExpressions().ToList();
            // This counts the rows left after every lambda produced by the predicate is applied.
            return _svcHoSoVanBanLQ.Filter(filters.ToArray()).Count();
        }
        [HttpGet]
        public async Task<HoSoVanBanLQDTO> GetHoSoVanBanLQById(int id)
        {
            return await _svcHoSoVanBanLQ.FindAsync<HoSoVanBanLQDTO>(x => x.ID == id);
        }
        [HttpGet]
        public async Task<IList<HoSoVanBanLQDTOSelect>> GetAllHoSoVanBanLQ4Select()
        {
            // The filter x => true selects every row. The constant OrderBy key imposes no order.
            return _svcHoSoVanBanLQ.Filter<HOSO_VANBAN_LIENQUAN, HoSoVanBanLQDTOSelect>(x => true).OrderBy(x => true).ToList();
        }
        [HttpPost]
        public async Task<int> CreateHoSoVanBanLQ(HoSoVanBanLQDTO _dtoHoSoVanBanLQ)
        {
            if (!ModelState.IsValid)
            {
                throw ThrowValidateException(ModelState);
            }
            // The call is awaited before the ID is read, so the caller gets whatever ID the DTO
            // holds after CreateAsync completes.
            await _svcHoSoVanBanLQ.CreateAsync(CurrentUser.UserId, _dtoHoSoVanBanLQ);

            return _dtoHoSoVanBanLQ.ID;
        }
        [HttpPut]
        public async Task UpdateHoSoVanBanLQ(int id, HoSoVanBanLQDTO _dtoHoSoVanBanLQ)
        {
            if (!ModelState.IsValid)
            {
                throw ThrowValidateException(ModelState);
            }
            // The route id is passed separately from the body DTO and is not compared with the
            // DTO's own ID here.
            await _svcHoSoVanBanLQ.UpdateAsync(CurrentUser.UserId, id, _dtoHoSoVanBanLQ);
        }
        [HttpDelete]
        public async Task DeleteHoSoVanBanLQ(int id)
        {
            await _svcHoSoVanBanLQ.DeleteAsync(CurrentUser.UserId, id);
        }

        [HttpDelete]
        public async Task DeletesHoSoVanBanLQ(string ids)
        {
            // Each id is deleted in its own awaited call. If a later entry is not numeric,
            // int.Parse throws and the ids already deleted stay deleted.
            var rs = ids.Split(new[] { "," }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var item in rs)
            {

                await _svcHoSoVanBanLQ.DeleteAsync(CurrentUser.UserId, int.Parse(item));
            }
        }
    }
}
