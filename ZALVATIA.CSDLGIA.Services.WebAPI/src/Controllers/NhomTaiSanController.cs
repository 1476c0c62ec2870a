/*
 * Exposes authorized Web API endpoints for C_NHOM_TAI_SAN records, keyed by the integer
 * NHOM_TAI_SAN_ID. Each endpoint delegates to the injected IServiceNhomTaiSan: paging through
 * converted paging parameters, counting through lambda predicates, lookup, create, update, delete
 * and bulk delete. Every write passes CurrentUser.UserId to the service, and create first stamps
 * the creation time and creator on the DTO. The select list returns every row, with no status
 * filter.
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
    /// CustomAuthorize covers every action here; none opts out with AllowAnonymous.
    /// </summary>
    [CustomAuthorize()]
    public class NhomTaiSanController : BaseController
   {
        private readonly IServiceNhomTaiSan _svcNhomTaiSan;
        private UnitOfWork _unitOfWork;

        public NhomTaiSanController(IServiceNhomTaiSan svcNhomTaiSan, IRepository<int> repository)
        {
            _svcNhomTaiSan = svcNhomTaiSan;
            // The injected repository is wrapped in a UnitOfWork owned by this controller
            // instance.
            _unitOfWork = new UnitOfWork(repository);
        }

        [HttpPost]
        public async Task<PagingResult<NhomTaiSanDTO>> GetAllNhomTaiSan(PagingParams<ADVSearchNhomTaiSan, C_NHOM_TAI_SAN, NhomTaiSanDTO> pagingParams)
        {
            try
            {
                // Entity-typed paging and search parameters are converted to DTO paging
                // parameters, and the service's paged result is returned as is.
                var result = _svcNhomTaiSan.GetPaged(pagingParams.ToDtoPagingParams());
                return result;
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }

        [HttpPost]
        public int GetTotalNhomTaiSan(Predicate<ADVSearchNhomTaiSan, NhomTaiSanDTO> predicate)
        {
            // Each advanced-search condition becomes a lambda expression; Filter applies them all,
            // and Count gives the number of matching records.
            var listLambda = predicate.GetLambdaExpressions().ToList();
            return _svcNhomTaiSan.Filter(listLambda.ToArray()).Count();
        }

        [HttpGet]
        public async Task<NhomTaiSanDTO> GetNhomTaiSanById(int id)
        {
            // The lookup matches on NHOM_TAI_SAN_ID and returns whatever FindAsync yields when no
            // row matches.
            return await _svcNhomTaiSan.FindAsync<NhomTaiSanDTO>(x => x.NHOM_TAI_SAN_ID == id);
        }

        [HttpGet]
        public async Task<IList<NhomTaiSanDTOSelect>> GetAllNhomTaiSan4Select()
        {
            // The x => true filter selects every row, including inactive ones, mapped to the
            // select DTO.
            return _svcNhomTaiSan.Filter<C_NHOM_TAI_SAN, NhomTaiSanDTOSelect>(x => true).OrderBy(x => true).ToList();
        }

        #region Thêm mới 1 phần tử

        [HttpPost]
        public async Task<int> CreateNhomTaiSan(NhomTaiSanDTO _dtoNhomTaiSan)
        {
            // An invalid model stops the request with a validation exception built from
            // ModelState, before any write.
            if (!ModelState.IsValid) throw ThrowValidateException(ModelState);

            // The audit fields come from the server clock and the signed-in user, replacing any
            // client values.
            _dtoNhomTaiSan.NGAY_TAO = DateTime.Now;
            _dtoNhomTaiSan.NGUOI_TAO = CurrentUser.UserId;
            await _svcNhomTaiSan.CreateAsync(CurrentUser.UserId, _dtoNhomTaiSan);
            // Returns NHOM_TAI_SAN_ID as it stands on the DTO after CreateAsync.
            return _dtoNhomTaiSan.NHOM_TAI_SAN_ID;
        }

        #endregion

        #region Cập nhật 1 phần tử

        [HttpPut]
        public async Task UpdateNhomTaiSan(int id, NhomTaiSanDTO _dtoNhomTaiSan)
        {
            if (!ModelState.IsValid) throw ThrowValidateException(ModelState);

            await _svcNhomTaiSan.UpdateAsync(CurrentUser.UserId, id, _dtoNhomTaiSan);
        }

        #endregion

        #region Xóa mềm 1 phần tử

        [HttpDelete]
        public async Task DeleteNhomTaiSan(int id)
        {
            await _svcNhomTaiSan.DeleteAsync(CurrentUser.UserId, id);
        }

        #endregion

        #region Xóa mềm các phần tử
        [HttpDelete]
        public async Task DeletesNhomTaiSan(string ids)
        {
            // For "1, 2,,3", the empty entry is dropped, and int.Parse accepts the surrounding
            // spaces, so ids 1, 2 and 3 are deleted.
            var arrayIDs = ids.Split(new[] { "," }, StringSplitOptions.RemoveEmptyEntries);

            // Deletes run one after another; a non-numeric entry such as "x" in "1,x" throws
            // FormatException after 1 has already been deleted.
            foreach (var objId in arrayIDs)
            {
                await _svcNhomTaiSan.DeleteAsync(CurrentUser.UserId, int.Parse(objId));
            }
        }

        #endregion


        #region CheckDublicate
        [HttpGet]
        public bool CheckDublicate(string ma)
        {
            // Delegates the check on whether code ma already exists to the service.
            return _svcNhomTaiSan.CheckDublicate(ma);
        }
        #endregion

    }
}
