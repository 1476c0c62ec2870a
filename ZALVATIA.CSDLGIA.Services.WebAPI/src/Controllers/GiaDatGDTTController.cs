/*
 * Exposes HTTP endpoints for reading and changing D_DULIEU_BANGGIA_GDTTTT price records as
 * GiaDatGDTTDTO objects, and each action passes straight through to the injected
 * IServiceGiaDatGDTT. Listing and counting take search criteria posted in the body and turn them
 * into lambda filters. Lookups, inserts, updates and deletes forward an id or a DTO together with
 * the current user's id. The class-level CustomAuthorize attribute applies to every action here.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.CSDLGIA.Services.Base;
using ZALVATIA.CSDLGIA.Services.WebAPI.Authorization;
using ZALVATIA.CSDLGIA.Services.WebAPI.Base;
using ZALVATIA.CSDLGIA.Services.WebAPI.Models;
using ZALVATIA.Utils.Common;
using ZALVATIA.Utils.Repository;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Web.Http;
namespace ZALVATIA.CSDLGIA.Services.WebAPI.Controllers
{
    [CustomAuthorize()]
    public class GiaDatGDTTController : BaseController
    {
        private readonly IServiceGiaDatGDTT _svcGiaDatGDTT;
        private UnitOfWork _unitOfWork;
        public GiaDatGDTTController(IServiceGiaDatGDTT svcGiaDatGDTT, ZALVATIA.Utils.Repository.IRepository<int> repository)
        {
            this._svcGiaDatGDTT = svcGiaDatGDTT;
            this._unitOfWork = new UnitOfWork(repository);
        }
        [HttpPost]
        public async Task<PagingResult<GiaDatGDTTDTO>> GetAllGiaDatGDTT(PagingParams<ADVSearchGiaDatGDTT, D_DULIEU_BANGGIA_GDTTTT, GiaDatGDTTDTO> pagingParams)
        {
            // Converts the posted paging parameters into the service's DTO form and returns the
            // page that GetPaged builds.
            return _svcGiaDatGDTT.GetPaged(pagingParams.ToDtoPagingParams());
        }

        [HttpPost]
        public int GetTotalGiaDatGDTT(Predicate<ADVSearchGiaDatGDTT, GiaDatGDTTDTO> predicate)
        {
            // Each posted search criterion becomes one lambda expression, and all of them are
            // handed to Filter together with the matches counted.
            var filters = predicate.GetLambdaExpressions().ToList();
            return _svcGiaDatGDTT.Filter(filters.ToArray()).Count();
        }

        [HttpGet]
        public async Task<GiaDatGDTTDTO> GetGiaDatGDTTById(int id)
        {
            return await _svcGiaDatGDTT.FindAsync<GiaDatGDTTDTO>(x => x.Id == id);
        }


        [HttpGet]
        public async Task<IList<GiaDatGDTTDTOSelect>> GetAllGiaDatGDTT4Select()
        {
            try
            {
                // Only rows whose TRANGTHAI equals 1 are projected into the lightweight select
                // DTO.
                return _svcGiaDatGDTT.Filter<D_DULIEU_BANGGIA_GDTTTT, GiaDatGDTTDTOSelect>(x => x.TRANGTHAI == 1).OrderBy(x => true).ToList();
            }
            catch(Exception ex)
            {
                throw ex;
            }
        }

        [HttpPost]
        public async Task<int?> CreateGiaDatGDTT(GiaDatGDTTDTO _dtoGiaDatGDTT)
        {
            // ModelState was filled during binding, so setting these audit fields here does not
            // change whether validation passes.
            _dtoGiaDatGDTT.NGAY_TAO = DateTime.Now;
            _dtoGiaDatGDTT.NGUOI_TAO = CurrentUser.UserId;
            if (!ModelState.IsValid)
            {
                throw ThrowValidateException(ModelState);
            }
            await _svcGiaDatGDTT.CreateAsync(CurrentUser.UserId, _dtoGiaDatGDTT);
            // The returned id is read back from the DTO after CreateAsync finishes, so it is
            // whatever value the service leaves there.
            return _dtoGiaDatGDTT.Id;
        }

        [HttpPut]
        public async Task UpdateGiaDatGDTT(int id, GiaDatGDTTDTO _dtoGiaDatGDTT)
        {
            if (!ModelState.IsValid)
            {
                throw ThrowValidateException(ModelState);
            }
            try
            {
                await _svcGiaDatGDTT.UpdateAsync(CurrentUser.UserId, id, _dtoGiaDatGDTT);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            
        }

        [HttpDelete]
        public async Task DeleteGiaDatGDTT(int id)
        {
            await _svcGiaDatGDTT.DeleteAsync(CurrentUser.UserId, id);
        }

        [HttpDelete]
        public async Task DeletesGiaDatGDTT(string ids)
        {
            // Ids arrive as one comma-separated string and empty entries are dropped, so "4,,5"
            // deletes 4 and then 5. Each delete is awaited in turn, so if int.Parse throws on
            // "4,x", id 4 is already gone.
            var splitIds = ids.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var item in splitIds)
            {
                await _svcGiaDatGDTT.DeleteAsync(CurrentUser.UserId, int.Parse(item));
            }
        }
    }
}
