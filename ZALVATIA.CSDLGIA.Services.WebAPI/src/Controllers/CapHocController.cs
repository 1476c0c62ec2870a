/*
 * Exposes HTTP endpoints for C_CAP_HOC records and hands every read and write to IServiceCapHoc.
 * Listing and counting requests arrive as PagingParams or Predicate models built around
 * ADVSearchCapHoc. They are converted into service paging parameters or lambda expressions before
 * reaching the service. Create, update and delete pass CurrentUser.UserId to the service along
 * with the record, and create and update first reject requests whose model state is invalid.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.CSDLGIA.Services.Base;
using ZALVATIA.CSDLGIA.Services.WebAPI.Authorization;
using ZALVATIA.CSDLGIA.Services.WebAPI.Base;
using ZALVATIA.CSDLGIA.Services.WebAPI.Models;
using ZALVATIA.TSNNTT.Data.Context;
using ZALVATIA.Utils.Repository;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Http;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Controllers
{
    /// <summary>
    /// Every action in this class falls under CustomAuthorize; only GetAllCapHoc4Select also
    /// carries AllowAnonymous.
    /// </summary>
    [CustomAuthorize]
    public class CapHocController : BaseController
    {
        private readonly IServiceCapHoc _svcCapHoc;
        private UnitOfWork _unitOfWork;

        public CapHocController(IServiceCapHoc svcCapHoc, IRepository<int> repository)
        {
            _svcCapHoc = svcCapHoc;
            _unitOfWork = new UnitOfWork(repository);
        }

        /// <summary>
        /// Lay danh sach Cap Hoc
        /// </summary>
        /// <param name="pagingParams">Paging Params</param>
        /// <returns>Paging Result</returns>
        [HttpPost]
        public async Task<PagingResult<CapHocDTO>> GetAllCapHoc(PagingParams<ADVSearchCapHoc, C_CAP_HOC, CapHocDTO> pagingParams)
        {
            // ToDtoPagingParams turns the request model into the form GetPaged takes, and the
            // service's page result is returned unchanged.
            return _svcCapHoc.GetPaged(pagingParams.ToDtoPagingParams());
        }

        /// <summary>
        /// Dem so Cap Hoc
        /// </summary>
        /// <param name="predicate">Predicate</param>
        /// <returns>Total</returns>
        [HttpPost]
        public int GetTotalCapHoc(Predicate<ADVSearchCapHoc, CapHocDTO> predicate)
        {
            // Each search condition becomes one lambda expression; Filter receives them together
            // as an array, and Count gives the number of matching records.
            var lstpredicate = predicate.GetLambdaExpressions().ToList();
            return _svcCapHoc.Filter<CapHocDTO>(lstpredicate.ToArray()).Count();
        }

        [HttpGet]
        public async Task<CapHocDTO> GetCapHocById(int id)
        {
            return await _svcCapHoc.FindAsync<CapHocDTO>(x => x.CAP_HOC_ID == id);
        }

        [AllowAnonymous]
        [HttpGet]
        public async Task<IList<CapHocDTOSelect>> GetAllCapHoc4Select()
        {
            // Only rows with TRANG_THAI true are projected to CapHocDTOSelect; the constant
            // OrderBy key gives all rows the same rank, so row order is left to the source.
            return
                _svcCapHoc.Filter<C_CAP_HOC, CapHocDTOSelect>(x=>x.TRANG_THAI==true).OrderBy(x => true)
                    .ToList();
        }

        [HttpPost]
        public async Task<int> CreateCapHoc(CapHocDTO _dtoCapHoc)
        {
            if (!ModelState.IsValid)
            {
                throw ThrowValidateException(ModelState);
            }
            await _svcCapHoc.CreateAsync(CurrentUser.UserId, _dtoCapHoc);
            // This is read after CreateAsync completes, so the id returned is whatever the DTO
            // holds once the service is done with it.
            return _dtoCapHoc.CAP_HOC_ID;
        }

        [HttpPut]
        public async Task UpdateCapHoc(int id, CapHocDTO _dtoCapHoc)
        {
            if (!ModelState.IsValid)
            {
                throw ThrowValidateException(ModelState);
            }
            await _svcCapHoc.UpdateAsync(CurrentUser.UserId, id, _dtoCapHoc);
        }

        [HttpDelete]
        public async Task DeleteCapHoc(int id)
        {
            await _svcCapHoc.DeleteAsync(CurrentUser.UserId, id);
        }

        [HttpDelete]
        public async Task DeletesCapHoc(string ids)
        {
            // Empty entries are dropped, so "3,,7," deletes 3 and then 7. Deletions run one at a
            // time, so a non-numeric entry makes int.Parse throw only after the earlier ids are
            // already deleted.
            var idArr = ids.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var item in idArr)
            {
                await _svcCapHoc.DeleteAsync(CurrentUser.UserId, int.Parse(item));
            }
        }
    }
}
