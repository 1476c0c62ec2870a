/*
 * Serves HTTP endpoints for listing, counting, reading, creating, updating and deleting
 * C_LOAI_CHITIEU records, each forwarding to the injected IServiceLoaiChiTieuChung. Search
 * endpoints turn client-built criteria into expressions the service applies. Writes pass
 * CurrentUser.UserId so the service knows the acting user. Bulk delete walks a comma-separated id
 * list and removes records one at a time, in list order.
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
    public class LoaiChiTieuChungController : BaseController
    {
        private readonly IServiceLoaiChiTieuChung _svcLoaiChiTieuChung;
        private UnitOfWork _unitOfWork;

        #region PUBLIC FUNCTION

        /// <summary>
        /// Both dependencies are injected; the repository is wrapped in a new UnitOfWork for each
        /// controller instance.
        /// </summary>
        public LoaiChiTieuChungController(IServiceLoaiChiTieuChung svcLoaiChiTieuChung,
                                           IRepository<int> repository)
        {
            _svcLoaiChiTieuChung = svcLoaiChiTieuChung;
            _unitOfWork = new UnitOfWork(repository);
        }

        [HttpPost]
        public async Task<PagingResult<LoaiChiTieuChungDTO>> GetAllLoaiChiTieuChung(PagingParams<ADVSearchLoaiChiTieuChung, C_LOAI_CHITIEU, LoaiChiTieuChungDTO> pagingParams)
        {
            // ToDtoPagingParams converts the bound parameters, keyed on the entity C_LOAI_CHITIEU,
            // into the form GetPagedAsync expects.
            return await _svcLoaiChiTieuChung.GetPagedAsync<LoaiChiTieuChungDTO>(pagingParams.ToDtoPagingParams());
        }
        
        [HttpPost]
        public int GetTotalLoaiChiTieuChung(Predicate<ADVSearchLoaiChiTieuChung, LoaiChiTieuChungDTO> predicate)
        {
            // Each search criterion becomes one lambda, and all of them go to Filter together, so
            // the count covers only rows matching every expression Filter applies.
            List<System.Linq.Expressions.Expression<Func<LoaiChiTieuChungDTO, bool>>> filters = predicate.GetLambdaExpressions().ToList();
            return _svcLoaiChiTieuChung.Filter(filters.ToArray()).Count();
        }

        [HttpGet]
        public async Task<LoaiChiTieuChungDTO> GetLoaiChiTieuChungById(int id)
        {
            LoaiChiTieuChungDTO _dtoLoaiChiTieuChungDTO = await _svcLoaiChiTieuChung.FindAsync<LoaiChiTieuChungDTO>(x => x.ID == id);

            return _dtoLoaiChiTieuChungDTO;
        }

        [HttpGet]
        public async Task<IList<LoaiChiTieuChungDTOSelect>> GetAllLoaiChiTieuChung4Select()
        {
            return (_svcLoaiChiTieuChung.Filter<C_LOAI_CHITIEU, LoaiChiTieuChungDTOSelect>(x => true)
                                        .OrderBy(x => true)).ToList();
        }

        [HttpPost]
        public async Task<int> CreateLoaiChiTieuChung(LoaiChiTieuChungDTO _dtoLoaiChiTieuChung)
        {
            // These values are stamped before the validity check, but ModelState was filled during
            // binding, so they neither cause nor clear validation errors.
            _dtoLoaiChiTieuChung.NGAYTAO = DateTime.Now;
            _dtoLoaiChiTieuChung.NGUOITAO_ID = CurrentUser.UserId;

            if (!ModelState.IsValid)
            {
                throw ThrowValidateException(ModelState);
            }

            await _svcLoaiChiTieuChung.CreateAsync(CurrentUser.UserId, _dtoLoaiChiTieuChung);

            // This ID is read back after the awaited create, so the caller gets whatever the DTO
            // holds once CreateAsync finishes.
            return _dtoLoaiChiTieuChung.ID;
        }

        [HttpPut]
        public async Task UpdateLoaiChiTieuChung(int id, LoaiChiTieuChungDTO _dtoLoaiChiTieuChung)
        {
            if (!ModelState.IsValid)
            {
                throw ThrowValidateException(ModelState);
            }

            await _svcLoaiChiTieuChung.UpdateAsync(CurrentUser.UserId, id, _dtoLoaiChiTieuChung);
        }

        [HttpDelete]
        public async Task DeleteLoaiChiTieuChung(int id)
        {
            await _svcLoaiChiTieuChung.DeleteAsync<int>(CurrentUser.UserId, id);
        }

        [HttpDelete]
        public async Task DeletesLoaiChiTieuChung(string ids)
        {
            // Empty pieces are dropped, so "3,,7," yields "3" and "7".
            string[] arrIds = ids.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);

            foreach (var item in arrIds)
            {
                // int.Parse accepts surrounding spaces, as in " 7", but throws FormatException on
                // text such as "x"; by then the ids earlier in the list are already deleted.
                await _svcLoaiChiTieuChung.DeleteAsync<int>(CurrentUser.UserId, int.Parse(item));
            }
        }
        #endregion
    }
}
