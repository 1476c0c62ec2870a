/*
 * Exposes authorized Web API endpoints for C_NHAN_HIEU records. Each endpoint hands its work to
 * the injected IServiceNhanHieu: paging, counting, lookup by string Id, create, update, delete,
 * bulk delete and a code-duplicate check. Search inputs are turned into service parameters first,
 * through ToDtoPagingParams or lambda expressions. Every write passes CurrentUser.UserId to the
 * service, and create also stamps the audit fields on the DTO before saving.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Http;
using System.Web.Http.ModelBinding;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.CSDLGIA.Services.Base;
using ZALVATIA.CSDLGIA.Services.WebAPI.Authorization;
using ZALVATIA.CSDLGIA.Services.WebAPI.Base;
using ZALVATIA.CSDLGIA.Services.WebAPI.Models;
using ZALVATIA.TSNNTT.Data.Context;
using ZALVATIA.Utils.Repository;
using System.Threading.Tasks;
using System.Collections.Generic;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Controllers
{
    /// <summary>
    /// CustomAuthorize applies to every action in the class; only GetAllNhanHieu4Select also
    /// carries AllowAnonymous.
    /// </summary>
    [CustomAuthorize()]
    public class NhanHieuController : BaseController
    {
        private readonly IServiceNhanHieu _svcNhanHieu;
        private UnitOfWork _unitOfWork;
                
        public NhanHieuController(IServiceNhanHieu svcNhanHieu, IRepository<int> repository)
        {
            _svcNhanHieu = svcNhanHieu;
            // Each controller instance wraps the injected repository in a UnitOfWork of its own.
            _unitOfWork = new UnitOfWork(repository);            
        }

        [HttpPost]
        public async Task<PagingResult<NhanHieuDTO>> GetAllNhanHieu(PagingParams<ADVSearchNhanHieu, C_NHAN_HIEU, NhanHieuDTO> pagingParams)
        {
            try
            {
                // ToDtoPagingParams converts the entity-typed paging and search parameters into
                // the DTO form the service takes; the paged result goes back unchanged.
                var result = _svcNhanHieu.GetPaged(pagingParams.ToDtoPagingParams());
                return result;
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }

        [HttpPost]
        public int GetTotalNhanHieu(Predicate<ADVSearchNhanHieu, NhanHieuDTO> predicate)
        {
            // The advanced-search predicate becomes a list of lambda expressions, which are all
            // passed together to Filter; the count is the number of records matching them.
            var listLambda = predicate.GetLambdaExpressions().ToList();
            return _svcNhanHieu.Filter(listLambda.ToArray()).Count();
        }

        [HttpGet]
        public async Task<NhanHieuDTO> GetNhanHieuById(string id)
        {
            // The lookup key is a string here, as in the delete endpoints.
            return await _svcNhanHieu.FindAsync<NhanHieuDTO>(x => x.Id == id);
        }

        [HttpGet]
         [AllowAnonymous]
        public async Task<IList<NhanHieuDTOSelect>> GetAllNhanHieu4Select()
        {
            // Only rows with TRANG_THAI equal to 1 are listed, projected to the lighter select
            // DTO; ToList runs the query before returning.
            return _svcNhanHieu.Filter<C_NHAN_HIEU, NhanHieuDTOSelect>(x => x.TRANG_THAI == 1).OrderBy(x => true).ToList();
        }

        #region Thêm mới 1 phần tử

        [HttpPost]
        public async Task<string> CreateNhanHieu(NhanHieuDTO _dtoNhanHieu)
        {
            // An invalid model throws the exception built from ModelState before anything is
            // written.
            if (!ModelState.IsValid) throw ThrowValidateException(ModelState);

            // The server sets the creation time and creator, overriding whatever the client sent
            // in these fields.
            _dtoNhanHieu.NGAY_TAO = DateTime.Now;
            _dtoNhanHieu.NGUOI_TAO = CurrentUser.UserId;
            await _svcNhanHieu.CreateAsync(CurrentUser.UserId, _dtoNhanHieu);
            // The returned value is the DTO's Id as it stands after CreateAsync completes.
            return _dtoNhanHieu.Id;
        }

        #endregion

        #region Cập nhật 1 phần tử

        [HttpPut]
        public async Task UpdateNhanHieu(string id, NhanHieuDTO _dtoNhanHieu)
        {
            if (!ModelState.IsValid) throw ThrowValidateException(ModelState);

            try
            {
                // The id from the request and the DTO body are passed separately, so the service
                // receives both.
                await _svcNhanHieu.UpdateAsync(CurrentUser.UserId, id, _dtoNhanHieu);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        #endregion

        #region Xóa mềm 1 phần tử

        [HttpDelete]
        public async Task DeleteNhanHieu(string id)
        {
            await _svcNhanHieu.DeleteAsync(CurrentUser.UserId, id);
        }

        #endregion

        #region Xóa mềm các phần tử
        [HttpDelete]
        public async Task DeletesNhanHieu(string ids)
        {
            // Splitting "a,,b," gives "a" and "b", because empty entries are dropped; an empty
            // string deletes nothing, and a null ids throws before any delete.
            var arrayIDs = ids.Split(new[] { "," }, StringSplitOptions.RemoveEmptyEntries);

            // Deletes run one at a time. An id that fails to delete stops the loop, but ids
            // already processed stay deleted.
            foreach (var objId in arrayIDs)
            {
                await _svcNhanHieu.DeleteAsync(CurrentUser.UserId, objId);
            }
        }

        #endregion


        #region CheckDublicate
        [HttpGet]
        public bool CheckDublicate(string ma)
        {
            // Returns the service's answer on whether code ma already exists.
            return _svcNhanHieu.CheckDublicate(ma);
        }
        #endregion

    }
}
