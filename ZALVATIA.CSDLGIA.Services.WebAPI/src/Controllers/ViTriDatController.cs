/*
 * Serves the C_VI_TRI records over Web API with these actions: paged search, count, lookup by Id,
 * a list for select boxes, create, update, single and bulk delete, and a duplicate-code check.
 * Everything goes through IViTriDatService. Create and update differ from a plain forward: after
 * the main write succeeds they call CreateCH_COT with the same DTO, the user id and a mode flag, 1
 * for create and 2 for update. Writes reject invalid ModelState first, and CustomAuthorize covers
 * every action except the select list.
 */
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
using System;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Controllers
{
    [CustomAuthorize]
    public class ViTriDatController : BaseController
    {

        /// <summary>
        /// Service for all reads and writes of this controller, including the follow-up
        /// CreateCH_COT call.
        /// </summary>
        private readonly IViTriDatService _svcViTriDat;
        private UnitOfWork _unitOfWork;

        public ViTriDatController(IViTriDatService svcViTriDat, IRepository<int> repository)
        {
            _svcViTriDat = svcViTriDat;
            // Wraps the injected repository in a UnitOfWork kept for this controller instance.
            _unitOfWork = new UnitOfWork(repository);
        }

        /// <summary>
        /// Tim kiem danh sach ViTriDat phan trang
        /// </summary>
        /// <param name="pagingParams"></param>
        /// <returns></returns>
        [HttpPost]
        public async Task<PagingResult<ViTriDatDTO>> GetAllViTriDat(PagingParams<ADVSearchViTriDat, C_VI_TRI, ViTriDatDTO> pagingParams)
        {
            // The bound paging request becomes DTO paging parameters, and GetPaged's page is
            // returned directly.
            return _svcViTriDat.GetPaged<ViTriDatDTO>(pagingParams.ToDtoPagingParams());
        }

        /// <summary>
        /// Cau lenh dem danh muc theo trang thai
        /// </summary>
        /// <param name="predicate"></param>
        /// <returns></returns>
        [HttpPost]
        public int GetTotalViTriDat(Predicate<ADVSearchViTriDat, ViTriDatDTO> predicate)
        {
            var predicates = predicate.GetLambdaExpressions().ToList();
            // Applies all lambdas built from the search criteria through Filter and returns the
            // full count of matches.
            return _svcViTriDat.Filter(predicates.ToArray()).Count();
        }

        /// <summary>
        /// Lay ViTriDat theo ID
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [HttpGet]
        public async Task<ViTriDatDTO> GetViTriDatById(int id)
        {
            // Finds the record whose Id equals the given id and maps it to ViTriDatDTO.
            return await _svcViTriDat.FindAsync<ViTriDatDTO>(x => x.Id == id);
        }

        /// <summary>
        /// hàm bind select2 ViTriDat
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        [AllowAnonymous]
        public async Task<IList<ViTriDatDTOSelect>> GetAllViTriDat4Select()
        {
            // Returns only records with TRANGTHAI equal to 1, without requiring sign-in because of
            // AllowAnonymous. The constant sort key ranks no item above another.
            return _svcViTriDat.Filter<C_VI_TRI, ViTriDatDTOSelect>(x => x.TRANGTHAI == 1).OrderBy(x => true).ToList();
        }

        #region Action

        /// <summary>
        /// Tao moi ViTriDat
        /// </summary>
        /// <param name="_dtoViTriDat"></param>
        /// <returns></returns>
        [HttpPost]
        public async Task<int> CreateViTriDat(ViTriDatDTO _dtoViTriDat)
        {
            // The user id is read once and reused for the creator stamp and for CreateCH_COT.
            int userId = CurrentUser.UserId;
            _dtoViTriDat.NGAY_TAO = System.DateTime.Now;
            _dtoViTriDat.NGUOI_TAO = userId;
            // A flag value of 1 tells CreateCH_COT that it is handling a new record.
            // UpdateViTriDat passes 2.
            int isCreate = 1;
            // Creation fields have already been set, and an exception built from the ModelState
            // errors stops the request before any write.
            if (!ModelState.IsValid) throw ThrowValidateException(ModelState);
            try
            {
                // CreateCH_COT runs only after CreateAsync finishes without throwing, and it
                // receives the same DTO after CreateAsync has run.
                await _svcViTriDat.CreateAsync(CurrentUser.UserId,_dtoViTriDat);
                _svcViTriDat.CreateCH_COT(_dtoViTriDat,userId,isCreate);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            // Returns the Id on the DTO once both calls have finished.
            return _dtoViTriDat.Id;
        }

        /// <summary>
        /// Cap nhat ViTriDat
        /// </summary>
        /// <param name="id"></param>
        /// <param name="_dtoViTriDat"></param>
        /// <returns></returns>
        [HttpPut]
        public async Task UpdateViTriDat(int id, ViTriDatDTO _dtoViTriDat)
        {
            int userId = CurrentUser.UserId;
            // A flag value of 2 marks this CreateCH_COT call as coming from an update, as opposed
            // to 1 in CreateViTriDat.
            int isCreate = 2;
            if (!ModelState.IsValid)
                throw ThrowValidateException(ModelState);
            try
            {
                await _svcViTriDat.UpdateAsync(CurrentUser.UserId,id, _dtoViTriDat);
                // Runs synchronously after UpdateAsync has completed, with the DTO as the client
                // sent it.
                _svcViTriDat.CreateCH_COT(_dtoViTriDat, userId, isCreate);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            
        }

        /// <summary>
        /// Xóa ViTriDat
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [HttpDelete]
        public async Task DeleteViTriDat(int id)
        {
            // Deletes one record by id, with the current user's id passed along.
            await _svcViTriDat.DeleteAsync<int>(CurrentUser.UserId, id);
        }

        /// <summary>
        /// Xóa nhieu ViTriDat
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        [HttpDelete]
        public async Task DeletesViTriDat(string ids)
        {
            // Splits the list on commas and discards empty pieces, so "2,,6" gives the ids 2 and
            // 6.
            var arrIds = ids.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var id in arrIds)
            {
                // Ids are deleted one at a time. An entry that int.Parse cannot read throws, after
                // the earlier ids have already been deleted.
                await _svcViTriDat.DeleteAsync<int>(CurrentUser.UserId, int.Parse(id));
            }
        }

        /// <summary>
        /// kiểm tra trùng mã
        /// </summary>
        /// <param name="ma"></param>
        /// <returns></returns>
        [HttpGet]
        public bool CheckDublicate(string ma)
        {
            // Returns whatever the service reports about whether the code ma is already used.
            return _svcViTriDat.CheckDublicate(ma);
        }

        #endregion
    }
}
