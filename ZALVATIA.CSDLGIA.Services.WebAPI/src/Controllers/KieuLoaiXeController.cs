/*
 * Serves the C_KIEULOAIXE_PHI records over Web API with these actions: paged search, count, lookup
 * by ID, create, update, single delete and comma-separated bulk delete. Every action forwards to
 * the injected IServiceKieuLoaiXe. Writes first check ModelState and pass the calling user's id
 * from CurrentUser. Create also stamps the creation date and creator before saving. Exceptions
 * from the service are not caught here, so they reach the caller unchanged.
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

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Controllers
{
    [CustomAuthorize]
    public class KieuLoaiXeController : BaseController
    {

        /// <summary>
        /// Service behind every action here; it is set once in the constructor.
        /// </summary>
        private readonly IServiceKieuLoaiXe _svcKieuLoaiXe;
        private UnitOfWork _unitOfWork;

        public KieuLoaiXeController(IServiceKieuLoaiXe svcKieuLoaiXe, IRepository<int> repository)
        {
            _svcKieuLoaiXe = svcKieuLoaiXe;
            // The injected repository is wrapped in a UnitOfWork for this controller instance.
            _unitOfWork = new UnitOfWork(repository);
        }

        /// <summary>
        /// Tim kiem danh sach KieuLoaiXe phan trang
        /// </summary>
        /// <param name="pagingParams"></param>
        /// <returns></returns>
        [HttpPost]
        public async Task<PagingResult<KieuLoaiXeDTO>> GetAllKieuLoaiXe(PagingParams<ADVSearchKieuLoaiXe, C_KIEULOAIXE_PHI, KieuLoaiXeDTO> pagingParams)
        {
            // The bound paging request is converted to DTO paging parameters, and GetPaged's
            // result is returned directly.
            return _svcKieuLoaiXe.GetPaged<KieuLoaiXeDTO>(pagingParams.ToDtoPagingParams());
        }

        /// <summary>
        /// Cau lenh dem danh muc theo trang thai
        /// </summary>
        /// <param name="predicate"></param>
        /// <returns></returns>
        [HttpPost]
        public int GetTotalKieuLoaiXe(Predicate<ADVSearchKieuLoaiXe, KieuLoaiXeDTO> predicate)
        {
            var predicates = predicate.GetLambdaExpressions().ToList();
            // All lambda expressions built from the search object go to Filter together as an
            // array, and Count returns the total number of matching rows.
            return _svcKieuLoaiXe.Filter(predicates.ToArray()).Count();
        }

        /// <summary>
        /// Lay KieuLoaiXe theo ID
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [HttpGet]
        public async Task<KieuLoaiXeDTO> GetKieuLoaiXeById(int id)
        {
            // The key property on this DTO is ID, in upper case, and the lookup matches on it.
            return await _svcKieuLoaiXe.FindAsync<KieuLoaiXeDTO>(x => x.ID == id);
        }
        #region Action

        /// <summary>
        /// Tao moi KieuLoaiXe
        /// </summary>
        /// <param name="_dtoKieuLoaiXe"></param>
        /// <returns></returns>
        [HttpPost]
        public async Task<int> CreateKieuLoaiXe(KieuLoaiXeDTO _dtoKieuLoaiXe)
        {
            // NGAYTAO and NGUOITAO_ID are filled on the server and replace client values, before
            // the ModelState check.
            _dtoKieuLoaiXe.NGAYTAO = System.DateTime.Now;
            _dtoKieuLoaiXe.NGUOITAO_ID = CurrentUser.UserId;
            // An exception built from the ModelState errors is thrown, so the service is not
            // called with invalid data.
            if (!ModelState.IsValid)
                throw ThrowValidateException(ModelState);
            await _svcKieuLoaiXe.CreateAsync(CurrentUser.UserId,_dtoKieuLoaiXe);
            // Returns the ID held by the DTO once CreateAsync has finished, including any value
            // the service set on it.
            return _dtoKieuLoaiXe.ID;
        }

        /// <summary>
        /// Cap nhat KieuLoaiXe
        /// </summary>
        /// <param name="id"></param>
        /// <param name="_dtoKieuLoaiXe"></param>
        /// <returns></returns>
        [HttpPut]
        public async Task UpdateKieuLoaiXe(int id, KieuLoaiXeDTO _dtoKieuLoaiXe)
        {
            if (!ModelState.IsValid)
                throw ThrowValidateException(ModelState);
            // Forwards the id and the DTO as separate arguments along with the current user's id.
            // Any exception from the service propagates to the caller.
            await _svcKieuLoaiXe.UpdateAsync(CurrentUser.UserId,id, _dtoKieuLoaiXe);
        }

        /// <summary>
        /// Xóa KieuLoaiXe
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [HttpDelete]
        public async Task DeleteKieuLoaiXe(int id)
        {
            await _svcKieuLoaiXe.DeleteAsync<int>(CurrentUser.UserId, id);
        }

        /// <summary>
        /// Xóa nhieu KieuLoaiXe
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        [HttpDelete]
        public async Task DeletesKieuLoaiXe(string ids)
        {
            // Empty entries are removed, so "7,,8" yields the ids 7 and 8.
            var arrIds = ids.Split(new string[] { ","}, StringSplitOptions.RemoveEmptyEntries);
            foreach (var id in arrIds)
            {
                // Deletes run in sequence. If an entry is not a number, int.Parse throws and the
                // remaining ids are not processed, while earlier ones have already been sent to
                // DeleteAsync.
                await _svcKieuLoaiXe.DeleteAsync<int>(CurrentUser.UserId, int.Parse(id));
            }
        }
        #endregion
    }
}
