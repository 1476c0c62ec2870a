/*
 * Provides the same endpoint set for C_LOAI_GIA records, backed by IServiceLoaiGiaChung and
 * returning LoaiGiaChungDTO or LoaiGiaChungDTOSelect. Paged lists and counts come from
 * client-supplied search parameters converted to expressions. Create, update and delete calls all
 * pass the current user's id to the service. Create and update throw through
 * ThrowValidateException when binding recorded model errors.
 */
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.CSDLGIA.Services.WebAPI.Authorization;
using ZALVATIA.CSDLGIA.Services.WebAPI.Base;
using ZALVATIA.CSDLGIA.Services.WebAPI.Models;
using ZALVATIA.CSDLGIA.Services;
using ZALVATIA.Utils.Repository;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using System.Web.Http;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Services.Base;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Controllers
{
    [CustomAuthorize()]
    public class LoaiGiaChungController : BaseController
    {
        private readonly IServiceLoaiGiaChung _svcLoaiGiaChung;
        private UnitOfWork _unitOfWork;

        #region PUBLIC FUNCTION

        /// <summary>
        /// A fresh UnitOfWork is built here around the injected repository, alongside the service
        /// that every action uses.
        /// </summary>
        public LoaiGiaChungController(IServiceLoaiGiaChung svcLoaiGiaChung,
                                           IRepository<int> repository)
        {
            _svcLoaiGiaChung = svcLoaiGiaChung;
            _unitOfWork = new UnitOfWork(repository);
        }

        [HttpPost]
        public async Task<PagingResult<LoaiGiaChungDTO>> GetAllLoaiGiaChung(PagingParams<ADVSearchLoaiGiaChung, C_LOAI_GIA, LoaiGiaChungDTO> pagingParams)
        {
            // The bound paging parameters are converted to the service's DTO form; the page comes
            // back from GetPagedAsync unchanged.
            return await _svcLoaiGiaChung.GetPagedAsync<LoaiGiaChungDTO>(pagingParams.ToDtoPagingParams());
        }
        
        [HttpPost]
        public int GetTotalLoaiGiaChung(Predicate<ADVSearchLoaiGiaChung, LoaiGiaChungDTO> predicate)
        {
            // The criteria produce a list of lambdas that Filter receives as an array; Count then
            // gives the number of matching rows.
            List<System.Linq.Expressions.Expression<Func<LoaiGiaChungDTO, bool>>> filters = predicate.GetLambdaExpressions().ToList();
            return _svcLoaiGiaChung.Filter(filters.ToArray()).Count();
        }

        [HttpGet]
        public async Task<LoaiGiaChungDTO> GetLoaiGiaChungById(int id)
        {
            LoaiGiaChungDTO _dtoLoaiGiaChungDTO = await _svcLoaiGiaChung.FindAsync<LoaiGiaChungDTO>(x => x.ID == id);

            return _dtoLoaiGiaChungDTO;
        }

        [HttpGet]
        public async Task<IList<LoaiGiaChungDTOSelect>> GetAllLoaiGiaChung4Select()
        {
            return (_svcLoaiGiaChung.Filter<C_LOAI_GIA, LoaiGiaChungDTOSelect>(x => true)
                                        .OrderBy(x => true)).ToList();
        }

        [HttpPost]
        public async Task<int> CreateLoaiGiaChung(LoaiGiaChungDTO _dtoLoaiGiaChung)
        {
            // The creation time and creator are set on the server and overwrite any values sent in
            // the body.
            _dtoLoaiGiaChung.NGAYTAO = DateTime.Now;
            _dtoLoaiGiaChung.NGUOITAO_ID = CurrentUser.UserId;

            if (!ModelState.IsValid)
            {
                throw ThrowValidateException(ModelState);
            }

            await _svcLoaiGiaChung.CreateAsync(CurrentUser.UserId, _dtoLoaiGiaChung);

            // The result is the DTO's ID as it stands after CreateAsync returns.
            return _dtoLoaiGiaChung.ID;
        }

        [HttpPut]
        public async Task UpdateLoaiGiaChung(int id, LoaiGiaChungDTO _dtoLoaiGiaChung)
        {
            if (!ModelState.IsValid)
            {
                throw ThrowValidateException(ModelState);
            }

            // The route id and the body go to the service separately; this method does not compare
            // the id with the DTO's own ID.
            await _svcLoaiGiaChung.UpdateAsync(CurrentUser.UserId, id, _dtoLoaiGiaChung);
        }

        [HttpDelete]
        public async Task DeleteLoaiGiaChung(int id)
        {
            await _svcLoaiGiaChung.DeleteAsync<int>(CurrentUser.UserId, id);
        }

        [HttpDelete]
        public async Task DeletesLoaiGiaChung(string ids)
        {
            // With RemoveEmptyEntries, "5,,9" gives two ids; a null ids throws before any delete
            // runs.
            string[] arrIds = ids.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);

            foreach (var item in arrIds)
            {
                // Deletes are awaited one after another, so a bad entry such as "a" stops the loop
                // after the earlier ids have been removed.
                await _svcLoaiGiaChung.DeleteAsync<int>(CurrentUser.UserId, int.Parse(item));
            }
        }
        #endregion


    }
}
