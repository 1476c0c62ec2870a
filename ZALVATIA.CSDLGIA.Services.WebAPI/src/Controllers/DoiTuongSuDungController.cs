/*
 * Serves HTTP actions over C_DOITUONG_SUDUNG records, delegating each request to the injected
 * IServiceDoiTuongSuDung. Reads page, count, fetch one row by DOITUONG_SUDUNG_ID, or list active
 * rows for selection, and the selection list alone is marked AllowAnonymous. Create and update
 * reject an invalid ModelState before calling the service. Writes pass CurrentUser.UserId as the
 * acting user.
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
    public class DoiTuongSuDungController : BaseController
    {
        private readonly IServiceDoiTuongSuDung _svcDoiTuongSuDung;
        private UnitOfWork _unitOfWork;
        // A new UnitOfWork around the injected repository is created for every controller
        // instance.
        public DoiTuongSuDungController(IServiceDoiTuongSuDung svcDoiTuongSuDung, IRepository<int> repository)
        {
            _svcDoiTuongSuDung = svcDoiTuongSuDung;
            _unitOfWork = new UnitOfWork(repository);
        }

        [HttpPost]
        public async Task<PagingResult<DoiTuongSuDungDTO>> GetAllDoiTuongSuDung(PagingParams<DoiTuongSuDungAdvanceSearch, C_DOITUONG_SUDUNG, DoiTuongSuDungDTO> pagingParams)
        {
            // The client's advanced search and paging settings are converted with
            // ToDtoPagingParams and passed to the service's paged query unchanged.
            PagingResult<DoiTuongSuDungDTO> paging = await _svcDoiTuongSuDung.GetPagedAsync(pagingParams.ToDtoPagingParams<DoiTuongSuDungDTO>());
            return paging;
        }
        [HttpPost]
        public int GetTotalDoiTuongSuDung(Predicate<DoiTuongSuDungAdvanceSearch, DoiTuongSuDungDTO> predicate)
        {
            int result = 0;
            var list = predicate.GetLambdaExpressions().ToList();
            // Builds the predicate's lambda expressions, filters with all of them and returns the
            // count of the matching DTOs.
            result = _svcDoiTuongSuDung.Filter<DoiTuongSuDungDTO>(list.ToArray()).Count();
            return result;
        }
        [HttpGet]
        public async Task<DoiTuongSuDungDTO> GetDoiTuongSuDungById(int id)
        {
            DoiTuongSuDungDTO result = await _svcDoiTuongSuDung.FindAsync<DoiTuongSuDungDTO>(x => x.DOITUONG_SUDUNG_ID == id);
            return result;
        }
        [HttpGet]
        [AllowAnonymous]
        public async Task<IList<DoiTuongSuDungDTOSelect>> GetAllDoiTuongSuDung4Select()
        {
            // Only rows with TRANG_THAI equal to 1 appear in the selection list; the OrderBy on
            // the constant true sorts by no field.
            IList<DoiTuongSuDungDTOSelect> lstDoiTuongSuDung = _svcDoiTuongSuDung.Filter<C_DOITUONG_SUDUNG, DoiTuongSuDungDTOSelect>(x => x.TRANG_THAI == 1).OrderBy(x => true).ToList();
            return lstDoiTuongSuDung;
        }

        [HttpPost]
        public async Task<int> CreateDoiTuongSuDung(DoiTuongSuDungDTO _dtoDoiTuongSuDung)
        {
            if (!ModelState.IsValid)
            {
                throw ThrowValidateException(ModelState);
            }
            // The DTO goes to CreateAsync as received, with no creation date or creator set in
            // this controller.
            var objResult = await _svcDoiTuongSuDung.CreateAsync(CurrentUser.UserId, _dtoDoiTuongSuDung);
            // The id is taken from the DTO, not from objResult, so it is the new key only if
            // CreateAsync writes it back into that object.
            return _dtoDoiTuongSuDung.DOITUONG_SUDUNG_ID;
        }

        [HttpPut]
        public async Task UpdateDoiTuongSuDung(int id,DoiTuongSuDungDTO _dtoDoiTuongSuDung)
        {
            if (!ModelState.IsValid)
            {
                throw ThrowValidateException(ModelState);
            }
            await _svcDoiTuongSuDung.UpdateAsync(CurrentUser.UserId, id, _dtoDoiTuongSuDung);
        }

        [HttpDelete]
        public async Task DeleteDoiTuongSuDung(int id)
        {
            await _svcDoiTuongSuDung.DeleteAsync<int>(CurrentUser.UserId, id);
        }

        [HttpDelete]
        public async Task DeletesDoiTuongSuDung(string ids)
        {
            // For ids such as "4,,9", the empty entry is dropped and 4 then 9 are deleted. A
            // non-numeric entry makes int.Parse throw, and the ids before it remain deleted.
            string[] arrIds = ids.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string id in arrIds)
            {
                await _svcDoiTuongSuDung.DeleteAsync<int>(CurrentUser.UserId, int.Parse(id));
            }
        }
    }
}
