/*
 * Serves the C_THOIGIAN_SUDUNG records over Web API with these actions: paged search, count,
 * lookup by THOIGIAN_SUDUNG_ID, a list for select boxes, create, update, single and bulk delete,
 * and a duplicate-code check. Every action forwards to IServiceThoiGianSuDung. Create and update
 * reject invalid ModelState first. Create then stamps the creation date and creator. Writes pass
 * the calling user's id from CurrentUser. CustomAuthorize applies to the class, but the select
 * list is marked AllowAnonymous.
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
    public class ThoiGianSuDungController : BaseController
    {

        /// <summary>
        /// Service used by every action; it is assigned only in the constructor.
        /// </summary>
        private readonly IServiceThoiGianSuDung _svcThoiGianSuDung;
        private UnitOfWork _unitOfWork;

        public ThoiGianSuDungController(IServiceThoiGianSuDung svcThoiGianSuDung, IRepository<int> repository)
        {
            _svcThoiGianSuDung = svcThoiGianSuDung;
            // Creates a UnitOfWork around the injected repository, one per controller instance.
            _unitOfWork = new UnitOfWork(repository);
        }

        /// <summary>
        /// Tim kiem danh sach ThoiGianSuDung phan trang
        /// </summary>
        /// <param name="pagingParams"></param>
        /// <returns></returns>
        [HttpPost]
        public async Task<PagingResult<ThoiGianSuDungDTO>> GetAllThoiGianSuDung(PagingParams<ADVSearchThoiGianSuDung, C_THOIGIAN_SUDUNG, ThoiGianSuDungDTO> pagingParams)
        {
            // Converts the incoming paging parameters to the DTO form and returns the page from
            // GetPaged as is.
            return _svcThoiGianSuDung.GetPaged<ThoiGianSuDungDTO>(pagingParams.ToDtoPagingParams());
        }

        /// <summary>
        /// Cau lenh dem danh muc theo trang thai
        /// </summary>
        /// <param name="predicate"></param>
        /// <returns></returns>
        [HttpPost]
        public int GetTotalThoiGianSuDung(Predicate<ADVSearchThoiGianSuDung, ThoiGianSuDungDTO> predicate)
        {
            var predicates = predicate.GetLambdaExpressions().ToList();
            // The lambdas built from the search criteria are applied together through Filter.
            // Count gives how many rows match across all pages.
            return _svcThoiGianSuDung.Filter(predicates.ToArray()).Count();
        }

        /// <summary>
        /// Lay ThoiGianSuDung theo ID
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [HttpGet]
        public async Task<ThoiGianSuDungDTO> GetThoiGianSuDungById(int id)
        {
            // This entity's key is THOIGIAN_SUDUNG_ID rather than an Id property, so the lookup
            // matches on that field.
            return await _svcThoiGianSuDung.FindAsync<ThoiGianSuDungDTO>(x => x.THOIGIAN_SUDUNG_ID == id);
        }

        /// <summary>
        /// hàm bind select2 ThoiGianSuDung
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        [AllowAnonymous]
        public async Task<IList<ThoiGianSuDungDTOSelect>> GetAllThoiGianSuDung4Select()
        {
            // The predicate x => true returns every row, with no status filter, and the action is
            // marked AllowAnonymous, unlike the other actions. The constant sort key ranks no item
            // above another.
            return _svcThoiGianSuDung.Filter<C_THOIGIAN_SUDUNG, ThoiGianSuDungDTOSelect>(x => true).OrderBy(x => true).ToList();
        }

        #region Action

        /// <summary>
        /// Tao moi ThoiGianSuDung
        /// </summary>
        /// <param name="_dtoThoiGianSuDung"></param>
        /// <returns></returns>
        [HttpPost]
        public async Task<int> CreateThoiGianSuDung(ThoiGianSuDungDTO _dtoThoiGianSuDung)
        {
            // Validation runs before the creation fields are stamped, so invalid input leaves the
            // DTO untouched.
            if (!ModelState.IsValid)
                throw ThrowValidateException(ModelState);
            // Creation date and creator are always taken from the server and the signed-in user,
            // overriding client values.
            _dtoThoiGianSuDung.NGAY_TAO = System.DateTime.Now;
            _dtoThoiGianSuDung.NGUOI_TAO = CurrentUser.UserId;
            
            await _svcThoiGianSuDung.CreateAsync(CurrentUser.UserId, _dtoThoiGianSuDung);
            // The value returned is the THOIGIAN_SUDUNG_ID on the DTO after CreateAsync, so it
            // reflects anything the service assigned.
            return _dtoThoiGianSuDung.THOIGIAN_SUDUNG_ID;
        }

        /// <summary>
        /// Cap nhat ThoiGianSuDung
        /// </summary>
        /// <param name="id"></param>
        /// <param name="_dtoThoiGianSuDung"></param>
        /// <returns></returns>
        [HttpPut]
        public async Task UpdateThoiGianSuDung(int id, ThoiGianSuDungDTO _dtoThoiGianSuDung)
        {
            if (!ModelState.IsValid)
                throw ThrowValidateException(ModelState);
            // Sends the id, the DTO and the current user's id to the service.
            await _svcThoiGianSuDung.UpdateAsync(CurrentUser.UserId, id, _dtoThoiGianSuDung);
        }

        /// <summary>
        /// Xóa ThoiGianSuDung
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [HttpDelete]
        public async Task DeleteThoiGianSuDung(int id)
        {
            // Removes one record, passing the current user's id to the service.
            await _svcThoiGianSuDung.DeleteAsync<int>(CurrentUser.UserId, id);
        }

        /// <summary>
        /// Xóa nhieu ThoiGianSuDung
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        [HttpDelete]
        public async Task DeletesThoiGianSuDung(string ids)
        {
            // Commas separate the ids, and empty pieces are dropped, so ",4,9" gives 4 and 9.
            var arrIds = ids.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var id in arrIds)
            {
                // Each id is deleted by its own awaited call. A piece that is not an integer makes
                // int.Parse throw, and later ids are skipped.
                await _svcThoiGianSuDung.DeleteAsync<int>(CurrentUser.UserId, int.Parse(id));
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
            // Whether the code ma already exists is decided by the service and returned directly.
            return _svcThoiGianSuDung.CheckDublicate(ma);
        }


        #endregion
    }
}
