/*
 * Serves HTTP actions over C_CU_LY records by delegating each request to the injected
 * IServiceCuLy. Reads cover paging, counting, lookup by CU_LY_ID, a selection list and a code
 * check. Create, update and delete pass CurrentUser.UserId to the service, and create and update
 * reject an invalid ModelState before any service call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Http;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.CSDLGIA.Services.Base;
using ZALVATIA.CSDLGIA.Services.WebAPI.Authorization;
using ZALVATIA.CSDLGIA.Services.WebAPI.Base;
using ZALVATIA.CSDLGIA.Services.WebAPI.Models;
using ZALVATIA.TSNNTT.Data.Context;
using ZALVATIA.Utils.Common;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Base;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Controllers
{
    [CustomAuthorize(new Permission[] { })]
    public class CuLyController : BaseController
    {
        private readonly IServiceCuLy _svcCuLy;
        private UnitOfWork _unitOfWork;
        public CuLyController(IServiceCuLy svcCuLy, IRepository<int> repository)
        {
            _svcCuLy = svcCuLy;
            _unitOfWork = new UnitOfWork(repository);
        }

        [HttpPost]
        public async Task<PagingResult<CuLyDTO>> GetAllCuLy(PagingParams<ADVSearchCuLy, C_CU_LY, CuLyDTO> pagingParams)
        {
            // ToDtoPagingParams converts the client's search and paging arguments into DTO-level
            // parameters before the service runs the paged query.
            PagingResult<CuLyDTO> paging = await _svcCuLy.GetPagedAsync(pagingParams.ToDtoPagingParams<CuLyDTO>());
            return paging;
        }

        [HttpPost]
        public int GetTotalCuLy(Predicate<ADVSearchCuLy, CuLyDTO> predicate)
        {
            int result = 0;
            var list = predicate.GetLambdaExpressions().ToList();
            // Each expression from the predicate goes to Filter, and the size of the filtered
            // result is returned; an empty predicate list gives Filter no conditions.
            result = _svcCuLy.Filter<CuLyDTO>(list.ToArray()).Count();
            return result;
        }

        [HttpGet]
        public async Task<CuLyDTO> GetCuLyById(int id)
        {
            CuLyDTO result = await _svcCuLy.FindAsync<CuLyDTO>(x => x.CU_LY_ID == id);
            return result;
        }

        [HttpGet]
        public async Task<IList<CuLyDTOSelect>> GetAllCuLy4Select()
        {
            // The selection list has no filter (x => true), and its constant OrderBy key does not
            // sort by any column.
            IList<CuLyDTOSelect> lstCuLy = _svcCuLy.Filter<C_CU_LY, CuLyDTOSelect>(x => true).OrderBy(x => true).ToList();
            return lstCuLy;
        }

        [HttpPost]
        public async Task<int> CreateCuLy(CuLyDTO _dtoCuLy)
        {
            if (!ModelState.IsValid)
            {
                throw ThrowValidateException(ModelState);
            }
            // NGAY_TAO and NGUOI_TAO are set only after validation has passed, and they replace
            // whatever the request carried.
            _dtoCuLy.NGAY_TAO = DateTime.Now;
            _dtoCuLy.NGUOI_TAO = CurrentUser.UserId;
            var objResult = await _svcCuLy.CreateAsync(CurrentUser.UserId, _dtoCuLy);
            // Returns the id from the passed DTO; it holds the new key only if CreateAsync fills
            // it in.
            return _dtoCuLy.CU_LY_ID;
        }

        [HttpPut]
        public async Task UpdateCuLy(int id,CuLyDTO _dtoCuLy)
        {
            if (!ModelState.IsValid)
            {
                throw ThrowValidateException(ModelState);
            }
            await _svcCuLy.UpdateAsync(CurrentUser.UserId, id, _dtoCuLy);
        }

        [HttpDelete]
        public async Task DeleteCuLy(int id)
        {
            await _svcCuLy.DeleteAsync<int>(CurrentUser.UserId, id);
        }

        [HttpDelete]
        public async Task DeletesCuLy(string ids)
        {
            // The comma-separated ids are deleted one at a time, in the order given. A value
            // int.Parse cannot read throws, and ids handled before it stay deleted.
            string[] arrIds = ids.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string id in arrIds)
            {
                await _svcCuLy.DeleteAsync<int>(CurrentUser.UserId, int.Parse(id));
            }
        }
        [HttpGet]
        public bool CheckDublicate(string ma)
        {
            // Passes the code ma straight to the service and returns its answer unchanged.
            return _svcCuLy.CheckDublicate(ma);
        }
    }
}
