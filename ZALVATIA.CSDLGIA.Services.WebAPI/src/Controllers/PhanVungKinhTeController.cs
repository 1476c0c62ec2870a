/*
 * Exposes authorized Web API endpoints for C_PHANVUNG_KINHTE records, keyed by the integer
 * PHANVUNG_KINHTE_ID. Each endpoint delegates to the injected IServicePhanVungKinhTe: paged
 * listing, predicate counting, lookup, create, update, single and bulk delete, and a
 * code-duplicate check. Every write passes CurrentUser.UserId to the service, and create stamps
 * the creation time and creator on the DTO first. The select list can be read without signing in
 * and includes only rows whose TRANG_THAI is 1.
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
using Newtonsoft.Json;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Controllers
{
    /// <summary>
    /// Every action needs CustomAuthorize except GetAllPhanVungKinhTe4Select, which also carries
    /// AllowAnonymous.
    /// </summary>
    [CustomAuthorize()]
    public class PhanVungKinhTeController : BaseController
   {
        private readonly IServicePhanVungKinhTe _svcPhanVungKinhTe;
        private UnitOfWork _unitOfWork;

        public PhanVungKinhTeController(IServicePhanVungKinhTe svcPhanVungKinhTe, IRepository<int> repository)
        {
            _svcPhanVungKinhTe = svcPhanVungKinhTe;
            // The injected repository is wrapped in a UnitOfWork created for this controller
            // instance.
            _unitOfWork = new UnitOfWork(repository);
        }

        [HttpPost]
        public async Task<PagingResult<PhanVungKinhTeDTO>> GetAllPhanVungKinhTe(PagingParams<ADVSearchPhanVungKinhTe, C_PHANVUNG_KINHTE, PhanVungKinhTeDTO> pagingParams)
        {
            // The paging parameters are converted to their DTO form, and any exception from
            // GetPaged reaches the caller unwrapped.
            return _svcPhanVungKinhTe.GetPaged(pagingParams.ToDtoPagingParams());
        }

        [HttpPost]
        public int GetTotalPhanVungKinhTe(Predicate<ADVSearchPhanVungKinhTe, PhanVungKinhTeDTO> predicate)
        {
            // The search predicate yields lambda expressions; Filter applies them together, and
            // Count returns how many records match.
            var listLambda = predicate.GetLambdaExpressions().ToList();
            return _svcPhanVungKinhTe.Filter(listLambda.ToArray()).Count();
        }

        [HttpGet]
        public async Task<PhanVungKinhTeDTO> GetPhanVungKinhTeById(int id)
        {
            // Looks the record up by PHANVUNG_KINHTE_ID through FindAsync.
            return await _svcPhanVungKinhTe.FindAsync<PhanVungKinhTeDTO>(x => x.PHANVUNG_KINHTE_ID == id);
        }

        [HttpGet]
         [AllowAnonymous]
        public async Task<IList<PhanVungKinhTeDTOSelect>> GetAllPhanVungKinhTe4Select()
        {
            // Only rows with TRANG_THAI equal to 1 are projected to the select DTO and
            // materialised with ToList.
            return _svcPhanVungKinhTe.Filter<C_PHANVUNG_KINHTE, PhanVungKinhTeDTOSelect>(x => x.TRANG_THAI == 1).OrderBy(x => true).ToList();
        }

        #region Thêm mới 1 phần tử

        [HttpPost]
        public async Task<int?> CreatePhanVungKinhTe(PhanVungKinhTeDTO _dtoPhanVungKinhTe)
        {
            // Validation failures in ModelState raise an exception before the DTO is touched or
            // saved.
            if (!ModelState.IsValid) throw ThrowValidateException(ModelState);

            // The creation timestamp and creator come from the server, overriding client input.
            _dtoPhanVungKinhTe.NGAY_TAO = DateTime.Now;
            _dtoPhanVungKinhTe.NGUOI_TAO = CurrentUser.UserId;
            await _svcPhanVungKinhTe.CreateAsync(CurrentUser.UserId, _dtoPhanVungKinhTe);
            // The return type is int?, so the caller receives PHANVUNG_KINHTE_ID exactly as the
            // DTO holds it after CreateAsync, which may be null.
            return _dtoPhanVungKinhTe.PHANVUNG_KINHTE_ID;
        }

        #endregion

        #region Cập nhật 1 phần tử

        [HttpPut]
        public async Task UpdatePhanVungKinhTe(int id, PhanVungKinhTeDTO _dtoPhanVungKinhTe)
        {
            if (!ModelState.IsValid) throw ThrowValidateException(ModelState);

            // The route id and the body DTO go to UpdateAsync as separate arguments.
            await _svcPhanVungKinhTe.UpdateAsync(CurrentUser.UserId, id, _dtoPhanVungKinhTe);
        }

        #endregion

        #region Xóa mềm 1 phần tử

        [HttpDelete]
        public async Task DeletePhanVungKinhTe(int id)
        {
            await _svcPhanVungKinhTe.DeleteAsync(CurrentUser.UserId, id);
        }

        #endregion

        #region Xóa mềm các phần tử
        [HttpDelete]
        public async Task DeletesPhanVungKinhTe(string ids)
        {
            // Splitting ",5,,7" gives "5" and "7"; empty entries are removed before parsing.
            var arrayIDs = ids.Split(new[] { "," }, StringSplitOptions.RemoveEmptyEntries);

            // Each id is parsed and deleted in turn, so a bad entry throws during parsing and
            // leaves every earlier id already deleted.
            foreach (var objId in arrayIDs)
            {
                await _svcPhanVungKinhTe.DeleteAsync(CurrentUser.UserId, int.Parse(objId));
            }
        }

        #endregion


        #region CheckDublicate
        [HttpGet]
        public bool CheckDublicate(string ma)
        {
            // Returns the service's result on whether code ma is already in use.
            return _svcPhanVungKinhTe.CheckDublicate(ma);
        }
        #endregion

    }
}
