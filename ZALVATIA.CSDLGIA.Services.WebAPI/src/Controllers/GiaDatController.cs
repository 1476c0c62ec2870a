/*
 * Serves the C_GIA_DAT records over Web API with these actions: paged search, a count of matching
 * rows, lookup by id, a list for select boxes, create, update, single and comma-separated bulk
 * delete, and a check for duplicate codes. Each action passes its work to the injected
 * IServiceGiaDat. The controller itself only stamps the creation fields, rejects invalid
 * ModelState before a create or update, and passes the calling user's id from CurrentUser to every
 * write. The class-level CustomAuthorize covers all actions.
 */
using System;
using System.Threading.Tasks;
using System.Web.Http;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.CSDLGIA.Services.WebAPI.Authorization;
using ZALVATIA.CSDLGIA.Services.WebAPI.Base;
using ZALVATIA.CSDLGIA.Services.WebAPI.Models;
using ZALVATIA.CSDLGIA.Services.Base;
using ZALVATIA.Utils.Repository;
using ZALVATIA.CSDLGIA.Data.Context;
using System.Linq;
using System.Collections.Generic;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Controllers
{
    [CustomAuthorize]
    public class GiaDatController : BaseController
    {

        /// <summary>
        /// Service that performs every read and write of this controller; it is assigned once in
        /// the constructor.
        /// </summary>
        private readonly IServiceGiaDat _svcGiaDat;
        private UnitOfWork _unitOfWork;

        public GiaDatController(IServiceGiaDat svcGiaDat, IRepository<int> repository)
        {
            _svcGiaDat = svcGiaDat;
            // Wraps the injected repository in a UnitOfWork held for the life of this controller
            // instance.
            _unitOfWork = new UnitOfWork(repository);
        }

        /// <summary>
        /// Tim kiem danh sach GiaDat phan trang
        /// </summary>
        /// <param name="pagingParams"></param>
        /// <returns></returns>
        [HttpPost]
        public async Task<PagingResult<GiaDatDTO>> GetAllGiaDat(PagingParams<AdvanceSearchGiaDat, C_GIA_DAT, GiaDatDTO> pagingParams)
        {
            // Converts the bound request into the DTO-level paging parameters that GetPaged takes,
            // and returns that page without awaiting anything.
            return _svcGiaDat.GetPaged<GiaDatDTO>(pagingParams.ToDtoPagingParams());
        }

        /// <summary>
        /// Cau lenh dem danh muc theo trang thai
        /// </summary>
        /// <param name="predicate"></param>
        /// <returns></returns>
        [HttpPost]
        public int GetTotalGiaDat(Predicate<AdvanceSearchGiaDat, GiaDatDTO> predicate)
        {
            // The search object is turned into a list of lambda expressions and handed to Filter
            // as an array, so every condition applies. Count then gives the number of all matching
            // rows, not the size of one page.
            var predicates = predicate.GetLambdaExpressions().ToList();
            return _svcGiaDat.Filter(predicates.ToArray()).Count();
        }

        /// <summary>
        /// Lay GiaDat theo ID
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [HttpGet]
        public async Task<GiaDatDTO> GetGiaDatById(int id)
        {
            // Matches on the Id property and maps the found record to GiaDatDTO.
            return await _svcGiaDat.FindAsync<GiaDatDTO>(x => x.Id == id);
        }

        /// <summary>
        /// hàm bind select2 GiaDat
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        public async Task<IList<GiaDatDTOSelect>> GetAllGiaDat4Select()
        {
            // Offers only records whose TRANG_THAI equals 1. The sort key is a constant, so no
            // record is ranked above another. ToList materialises the projected GiaDatDTOSelect
            // items.
            return _svcGiaDat.Filter<C_GIA_DAT, GiaDatDTOSelect>(x => x.TRANG_THAI == 1).OrderBy(x => true).ToList();
        }
        #region Action

        /// <summary>
        /// Tao moi GiaDat
        /// </summary>
        /// <param name="_dtoGiaDat"></param>
        /// <returns></returns>
        [HttpPost]
        public async Task<int> CreateGiaDat(GiaDatDTO _dtoGiaDat)
        {
            // Creation date and creator come from the server clock and the signed-in user and
            // overwrite any values the client sent. ModelState was computed during binding, so
            // setting them here does not change the validity check below.
            _dtoGiaDat.NGAY_TAO = System.DateTime.Now;
            _dtoGiaDat.NGUOI_TAO = CurrentUser.UserId;
            // ThrowValidateException returns an exception built from the ModelState errors, and it
            // is thrown here, so invalid input never reaches the service.
            if (!ModelState.IsValid)
                throw ThrowValidateException(ModelState);
            try
            {
                await _svcGiaDat.CreateAsync(CurrentUser.UserId,_dtoGiaDat);
            }
            catch(System.Exception ex)
            {
                throw ex;
            }
            // The id is read from the DTO after CreateAsync completes, so it reflects any value
            // the service wrote back into it.
            return _dtoGiaDat.Id;
        }

        /// <summary>
        /// Cap nhat GiaDat
        /// </summary>
        /// <param name="id"></param>
        /// <param name="_dtoGiaDat"></param>
        /// <returns></returns>
        [HttpPut]
        public async Task UpdateGiaDat(int id, GiaDatDTO _dtoGiaDat)
        {
            if (!ModelState.IsValid)
                throw ThrowValidateException(ModelState);
            try
            {
                // The id and the body DTO are passed separately, together with the current user's
                // id.
                await _svcGiaDat.UpdateAsync(CurrentUser.UserId,id, _dtoGiaDat);
            }
            catch(System.Exception ex)
            {
                throw ex;
            }
            
        }

        /// <summary>
        /// Xóa GiaDat
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [HttpDelete]
        public async Task DeleteGiaDat(int id)
        {
            await _svcGiaDat.DeleteAsync<int>(CurrentUser.UserId, id);
        }

        /// <summary>
        /// Xóa nhieu GiaDat
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        [HttpDelete]
        public async Task DeletesGiaDat(string ids)
        {
            // Splits on commas and drops empty entries, so "3,,5," yields the two ids 3 and 5.
            var arrIds = ids.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var id in arrIds)
            {
                // Ids are parsed and deleted one awaited call at a time. A non-numeric entry makes
                // int.Parse throw after the earlier ids have already been passed to DeleteAsync.
                await _svcGiaDat.DeleteAsync<int>(CurrentUser.UserId, int.Parse(id));
            }
        }

        /// <summary>
        /// Returns the service's answer for whether the code ma is already taken, unchanged.
        /// </summary>
        [HttpGet]
        public bool CheckDublicate(string ma)
        {
            return _svcGiaDat.CheckDublicate(ma);
        }


        #endregion
    }
}
