/*
 * Exposes Web API endpoints for TDG_C_DONVI_YEUCAU records and passes each request to
 * IServiceDonViYeuCauTDG. The endpoints cover paged and counted searches built from client-sent
 * search parameters, lookup by id, a list of active entries for selection, create, update, single
 * and comma-list delete, and a check for duplicate codes. The class-level CustomAuthorize covers
 * the actions except the two marked AllowAnonymous, which are the paged search and the select
 * list. Writes pass CurrentUser.UserId to the service, and create stamps the creation time and
 * creator on the DTO before validating it.
 */
using ZALVATIA.CSDLGIA.Services.WebAPI.Authorization;
using ZALVATIA.CSDLGIA.Services.WebAPI.Base;
using System.Web.Http;
using System.Threading.Tasks;
using ZALVATIA.Utils.Common;
using ZALVATIA.Utils.Repository;
using ZALVATIA.TSNNTT.Data.Context;
using ZALVATIA.CSDLGIA.Services.Base;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.CSDLGIA.Services.WebAPI.Models;
using ZALVATIA.CSDLGIA.Data.Context;
using System.Net.Http;
using System;
using System.Data.Entity;
using System.Linq;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Controllers
{
    [CustomAuthorize()]
    public class DonViYeuCauTDGController : WebAPI.Base.BaseController
    {
        private readonly IServiceDonViYeuCauTDG _svcDonViYeuCauTDG;
        private UnitOfWork _unitOfWork;

        public DonViYeuCauTDGController(IServiceDonViYeuCauTDG svcDonViYeuCauTDG, IRepository<int> repository)
        {
            _svcDonViYeuCauTDG = svcDonViYeuCauTDG;
            _unitOfWork = new UnitOfWork(repository);
        }

        #region DonViYeuCauTDG

        [HttpPost, AllowAnonymous]
        public async Task<PagingResult<DonViYeuCauTDGDTO>> GetAllDonViYeuCauTDG(PagingParams<ADVSearchDonViYeuCauTDG, TDG_C_DONVI_YEUCAU, DonViYeuCauTDGDTO> pagingParams)
        {

            try
            {
                // ToDtoPagingParams converts the entity-typed paging parameters into the form
                // GetPaged takes. The service's result is returned directly, without an await.
                return _svcDonViYeuCauTDG.GetPaged(pagingParams.ToDtoPagingParams());
            }
            catch (Exception ex) {
                throw ex;
            }
        }

        [HttpPost]
        public int GetTotalDonViYeuCauTDG(Predicate<ADVSearchDonViYeuCauTDG, DonViYeuCauTDGDTO> predicate)
        {
            // Each condition in the predicate becomes one lambda expression. They are all handed
            // to Filter as an array, and the endpoint returns the number of rows Filter yields for
            // them.
            var filters = predicate.GetLambdaExpressions().ToList();

            return _svcDonViYeuCauTDG.Filter(filters.ToArray()).Count();
        }

        [HttpGet]
        public async Task<DonViYeuCauTDGDTO> GetDonViYeuCauTDGById(int id)
        {
            return await _svcDonViYeuCauTDG.FindAsync<DonViYeuCauTDGDTO>(x => x.Id == id);
        }

        [HttpGet, AllowAnonymous]
        public async Task<System.Collections.Generic.IList<DonViYeuCauTDGDTOSelect>> GetAllDonViYeuCauTDG4Select()
        {
            // Only rows whose TRANGTHAI equals 1 are listed. OrderBy on the constant true gives
            // every row the same key, so it adds no ordering of its own.
            return _svcDonViYeuCauTDG.Filter<TDG_C_DONVI_YEUCAU, DonViYeuCauTDGDTOSelect>(x => x.TRANGTHAI == 1).OrderBy(x => true).ToList();
        }



        [HttpPost]
        public async Task<int> CreateDonViYeuCauTDG(DonViYeuCauTDGDTO _dtoDonViYeuCauTDG)
        {
            var listCheck = await Repository.GetDbContext<CSDLGIA2Entities>().TDG_C_DONVI_YEUCAU.Select(x => x.MA_DONVI_YEUCAU).ToListAsync();

            // Creation time and creator come from the server clock and the signed-in user,
            // replacing any values the client sent.
            _dtoDonViYeuCauTDG.NGAYTAO = DateTime.Now;
            _dtoDonViYeuCauTDG.NGUOITAO_ID = CurrentUser.UserId;

            // ModelState holds the result of binding the request body. A failure becomes the
            // exception built by ThrowValidateException, so CreateAsync is not reached.
            if (!ModelState.IsValid)
            {
                throw ThrowValidateException(ModelState);
            }

            try
            {
                await _svcDonViYeuCauTDG.CreateAsync(CurrentUser.UserId, _dtoDonViYeuCauTDG);
            }
            catch (Exception ex)
            {
                throw ex;
            }


            // The Id is read from the DTO after CreateAsync, so it is whatever value the service
            // left on that object.
            return _dtoDonViYeuCauTDG.Id;
        }

        [HttpPut]
        public async Task UpdateDonViYeuCauTDG(int id, DonViYeuCauTDGDTO _dtoDonViYeuCauTDG)
        {
            var listCheck = await Repository.GetDbContext<CSDLGIA2Entities>().TDG_C_DONVI_YEUCAU.Select(x => x.MA_DONVI_YEUCAU).ToListAsync();

            if (!ModelState.IsValid)
            {
                throw ThrowValidateException(ModelState);
            }

            // The record to change is named by the id parameter, which is passed separately from
            // the body DTO.
            await _svcDonViYeuCauTDG.UpdateAsync(CurrentUser.UserId, id, _dtoDonViYeuCauTDG);
        }

        [HttpDelete]
        public async Task DeleteDonViYeuCauTDG(int id)
        {
            await _svcDonViYeuCauTDG.DeleteAsync(CurrentUser.UserId, id);
        }

        [HttpDelete]
        public async Task DeletesDonViYeuCauTDG(string ids)
        {
            // For ids such as "3,7,,12", RemoveEmptyEntries drops the empty piece, leaving 3, 7
            // and 12 to be deleted one after another. A non-numeric piece makes int.Parse throw,
            // and deletions awaited before it have already run.
            var idlst = ids.Split(new string[] { ",", }, StringSplitOptions.RemoveEmptyEntries);

            foreach (var item in idlst)
            {
                await _svcDonViYeuCauTDG.DeleteAsync(CurrentUser.UserId, int.Parse(item));
            }
        }
        [HttpGet]
        public bool CheckDublicate(string ma)
        {
            // Returns the service's answer for the code ma unchanged.
            return _svcDonViYeuCauTDG.CheckDublicate(ma);
        }


        #endregion
    }
}
