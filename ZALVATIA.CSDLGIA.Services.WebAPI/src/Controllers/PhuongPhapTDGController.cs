/*
 * Provides endpoints for TDG_C_PHUONGPHAP records through IServicePhuongPhapTDG: paged search,
 * count, lookup by id, an active-only select list, create, update, a duplicate-code check and
 * single delete. Unlike the two controllers above, paging awaits GetPagedAsync, and create and
 * update call the service without checking ModelState. Delete signals success by returning 1. Only
 * the select list is open to anonymous callers.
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
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ZALVATIA.Utils.Service.Base;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Controllers
{
    [CustomAuthorize()]
    public class PhuongPhapTDGController : WebAPI.Base.BaseController
    {
        private readonly IServicePhuongPhapTDG _svcPhuongPhapTDG;
        private UnitOfWork _unitOfWork;

        public PhuongPhapTDGController(IServicePhuongPhapTDG svcPhuongPhapTDG, IRepository<int> repository)
        {
            _svcPhuongPhapTDG = svcPhuongPhapTDG;
            _unitOfWork = new UnitOfWork(repository);
        }

        #region PhuongPhapTDG

        [HttpPost]
        public async Task<PagingResult<PhuongPhapTDGDTO>> GetAllPhuongPhapTDG(PagingParams<ADVSearchPhuongPhapTDG, TDG_C_PHUONGPHAP, PhuongPhapTDGDTO> pagingParams)
        {
            // Awaits the asynchronous paging variant of the service call.
            return await _svcPhuongPhapTDG.GetPagedAsync(pagingParams.ToDtoPagingParams());
        }

        [HttpPost]
        public int GetTotalPhuongPhapTDG(Predicate<ADVSearchPhuongPhapTDG, PhuongPhapTDGDTO> predicate)
        {
            var filters = predicate.GetLambdaExpressions().ToList();

            // Returns the number of rows Filter yields for the predicate's lambda expressions.
            return _svcPhuongPhapTDG.Filter(filters.ToArray()).Count();
        }

        [HttpGet]
        public async Task<PhuongPhapTDGDTO> GetPhuongPhapTDGById(int id)
        {
            return await _svcPhuongPhapTDG.FindAsync<PhuongPhapTDGDTO>(x => x.Id == id);
        }

        [HttpGet, AllowAnonymous]
        public async Task<System.Collections.Generic.IList<PhuongPhapTDGDTOSelect>> GetAllPhuongPhapTDG4Select()
        {
            // Only rows with TRANG_THAI equal to 1 are returned. The constant OrderBy key adds no
            // ordering of its own.
            return _svcPhuongPhapTDG.Filter<TDG_C_PHUONGPHAP, PhuongPhapTDGDTOSelect>(x => x.TRANG_THAI == 1).OrderBy(x => true).ToList();
        }



        [HttpPost]
        public async Task<int> CreatePhuongPhapTDG(PhuongPhapTDGDTO _dtoPhuongPhapTDG)
        {

            // Creation time and creator are set on the server before the DTO reaches the service.
            _dtoPhuongPhapTDG.NGAY_TAO = DateTime.Now;
            _dtoPhuongPhapTDG.NGUOI_TAO = CurrentUser.UserId;

            // The bound DTO goes straight to CreateAsync with no ModelState check, and the
            // returned Id is read from the DTO afterwards.
            await _svcPhuongPhapTDG.CreateAsync(CurrentUser.UserId, _dtoPhuongPhapTDG);

            return _dtoPhuongPhapTDG.Id;

        }

        [HttpPut]
        public async Task UpdatePhuongPhapTDG(int id, PhuongPhapTDGDTO _dtoPhuongPhapTDG)
        {
            // The route id is passed separately from the body to UpdateAsync, again with no
            // ModelState check.
            await _svcPhuongPhapTDG.UpdateAsync(CurrentUser.UserId, id, _dtoPhuongPhapTDG);
        }

        [HttpGet]
        public bool CheckDublicate(string ma)
        {
            return _svcPhuongPhapTDG.CheckDublicate(ma);
        }

        [HttpDelete]
        public async Task<int> DeletePhuongPhapTDG(int Id)
        {
            try
            {
                // The generic DeleteAsync is given the entity type and key type explicitly. The
                // value 1 is returned only after the delete completes, and any exception is
                // rethrown, so no other value is ever returned.
                await _svcPhuongPhapTDG.DeleteAsync<TDG_C_PHUONGPHAP, int>(CurrentUser.UserId, Id);
                return 1;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion
    }
}
