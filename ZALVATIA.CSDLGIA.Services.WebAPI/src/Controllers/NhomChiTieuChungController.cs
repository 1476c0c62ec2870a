/*
 * Exposes HTTP endpoints over C_NHOM_CHITIEU records through the injected
 * IServiceNhomChiTieuChung, using NhomChiTieuChungDTO for full records and
 * NhomChiTieuChungDTOSelect for the selection list. Listing and counting rely on criteria objects
 * that produce filter expressions. Each write hands CurrentUser.UserId to the service. The bulk
 * delete splits a comma-separated string and deletes each id in sequence.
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
    public class NhomChiTieuChungController : BaseController
    {
        private readonly IServiceNhomChiTieuChung _svcNhomChiTieuChung;
        private UnitOfWork _unitOfWork;

        #region PUBLIC FUNCTION

        /// <summary>
        /// The service and repository are injected, and the repository is wrapped in a new
        /// UnitOfWork.
        /// </summary>
        public NhomChiTieuChungController(IServiceNhomChiTieuChung svcNhomChiTieuChung,
                                           IRepository<int> repository)
        {
            _svcNhomChiTieuChung = svcNhomChiTieuChung;
            _unitOfWork = new UnitOfWork(repository);
        }

        [HttpPost]
        public async Task<PagingResult<NhomChiTieuChungDTO>> GetAllNhomChiTieuChung(PagingParams<ADVSearchNhomChiTieuChung, C_NHOM_CHITIEU, NhomChiTieuChungDTO> pagingParams)
        {
            // The paging parameters, typed on the entity C_NHOM_CHITIEU, are converted by
            // ToDtoPagingParams before the service runs the paged query.
            return await _svcNhomChiTieuChung.GetPagedAsync<NhomChiTieuChungDTO>(pagingParams.ToDtoPagingParams());
        }
        
        [HttpPost]
        public int GetTotalNhomChiTieuChung(Predicate<ADVSearchNhomChiTieuChung, NhomChiTieuChungDTO> predicate)
        {
            // GetLambdaExpressions yields one expression per criterion; Filter applies the array
            // of them and Count returns how many rows remain.
            List<System.Linq.Expressions.Expression<Func<NhomChiTieuChungDTO, bool>>> filters = predicate.GetLambdaExpressions().ToList();
            return _svcNhomChiTieuChung.Filter(filters.ToArray()).Count();
        }

        [HttpGet]
        public async Task<NhomChiTieuChungDTO> GetNhomChiTieuChungById(int id)
        {
            // The record is looked up by an equality test on ID.
            NhomChiTieuChungDTO _dtoNhomChiTieuChungDTO = await _svcNhomChiTieuChung.FindAsync<NhomChiTieuChungDTO>(x => x.ID == id);

            return _dtoNhomChiTieuChungDTO;
        }

        [HttpGet]
        public async Task<IList<NhomChiTieuChungDTOSelect>> GetAllNhomChiTieuChung4Select()
        {
            return (_svcNhomChiTieuChung.Filter<C_NHOM_CHITIEU, NhomChiTieuChungDTOSelect>(x => true)
                                        .OrderBy(x => true)).ToList();
        }

        [HttpPost]
        public async Task<int> CreateNhomChiTieuChung(NhomChiTieuChungDTO _dtoNhomChiTieuChung)
        {
            // These are set before the validity check, but ModelState reflects only the bound
            // request body, so the assignments do not alter validation.
            _dtoNhomChiTieuChung.NGAYTAO = DateTime.Now;
            _dtoNhomChiTieuChung.NGUOITAO_ID = CurrentUser.UserId;

            if (!ModelState.IsValid)
            {
                throw ThrowValidateException(ModelState);
            }

            await _svcNhomChiTieuChung.CreateAsync(CurrentUser.UserId, _dtoNhomChiTieuChung);

            // Returns the ID the DTO carries after the awaited CreateAsync.
            return _dtoNhomChiTieuChung.ID;
        }

        [HttpPut]
        public async Task UpdateNhomChiTieuChung(int id, NhomChiTieuChungDTO _dtoNhomChiTieuChung)
        {
            if (!ModelState.IsValid)
            {
                throw ThrowValidateException(ModelState);
            }

            // The id from the route and the body DTO reach the service as separate arguments.
            await _svcNhomChiTieuChung.UpdateAsync(CurrentUser.UserId, id, _dtoNhomChiTieuChung);
        }

        [HttpDelete]
        public async Task DeleteNhomChiTieuChung(int id)
        {
            await _svcNhomChiTieuChung.DeleteAsync<int>(CurrentUser.UserId, id);
        }

        [HttpDelete]
        public async Task DeletesNhomChiTieuChung(string ids)
        {
            // Blank entries are skipped, so "12,,15," yields "12" and "15"; a null string throws
            // before anything is deleted.
            string[] arrIds = ids.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);

            foreach (var item in arrIds)
            {
                // int.Parse allows leading or trailing spaces but throws on non-numeric text, and
                // ids already processed stay deleted when that happens.
                await _svcNhomChiTieuChung.DeleteAsync<int>(CurrentUser.UserId, int.Parse(item));
            }
        }
        #endregion


    }
}
