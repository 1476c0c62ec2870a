/*
 * Serves authorized HTTP endpoints over C_LOAI_CONG_TRINH records through IServiceLoaiCongTrinh,
 * exchanging them as LoaiCongTrinhDTO. Listing works in two steps: client search models become DTO
 * expressions, which are then either paged by GetPaged or counted through Filter. Writes pass
 * through ModelState validation first, and each service write call receives the current user's id.
 * A create also stamps the creation time and creator on the DTO and then returns the DTO's Id.
 * Anonymous callers can reach only the active-record select list.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.CSDLGIA.Services.Base;
using ZALVATIA.CSDLGIA.Services.WebAPI.Authorization;
using ZALVATIA.CSDLGIA.Services.WebAPI.Base;
using ZALVATIA.CSDLGIA.Services.WebAPI.Models;
using ZALVATIA.TSNNTT.Data.Context;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Base;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Http;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Controllers
{
    [CustomAuthorize]
    public class LoaiCongTrinhController : BaseController
    {
        /// <summary>
        /// This service is the single path to the data for every action.
        /// </summary>
        private readonly IServiceLoaiCongTrinh _svcLoaiCongTrinh;
        private UnitOfWork _unitOfWork;

        #region Constructor
        /// <summary>
        /// The injected repository is wrapped in a UnitOfWork that is created per controller
        /// instance.
        /// </summary>
        public LoaiCongTrinhController(IServiceLoaiCongTrinh svcLoaiCongTrinh, IRepository<Int32> repository)
        {
            this._svcLoaiCongTrinh = svcLoaiCongTrinh;
            _unitOfWork = new UnitOfWork(repository);
        }
        #endregion

        #region Method
        [HttpPost]
        public async Task<PagingResult<LoaiCongTrinhDTO>> GetAllLoaiCongTrinh(PagingParams<ADVSearchLoaiCongTrinh, C_LOAI_CONG_TRINH, LoaiCongTrinhDTO> pagingParams)
        {
            try
            {
                // The client's paging parameters are converted to DTO form so that GetPaged can
                // apply filter, sort and page size.
                var result = _svcLoaiCongTrinh.GetPaged<LoaiCongTrinhDTO>(pagingParams.ToDtoPagingParams());
                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        [HttpPost]
        public Int32 GetTotalLoaiCongTrinh(Predicate<ADVSearchLoaiCongTrinh, LoaiCongTrinhDTO> predicate)
        {
            // The client predicate expands into lambda expressions, and all of them are handed to
            // Filter as an array, so the count covers only the rows that pass the whole set.
            var dtoPredicates = predicate.GetLambdaExpressions();
            Int32 total = _svcLoaiCongTrinh.Filter<LoaiCongTrinhDTO>(dtoPredicates.ToList().ToArray()).Count();
            return total;
        }
        [HttpGet]
        public async Task<LoaiCongTrinhDTO> GetLoaiCongTrinhById(Int32 id)
        {
            // The lookup matches the requested id against the DTO Id property.
            var result = await _svcLoaiCongTrinh.FindAsync<LoaiCongTrinhDTO>(p => p.Id == id);
            return result;
        }
        [HttpGet]
        [AllowAnonymous]
        public async Task<System.Collections.Generic.IList<LoaiCongTrinhDTOSelect>> GetAllLoaiCongTrinh4Select()
        {
            // Only active entries, those with TRANG_THAI equal to 1, are returned, mapped from the
            // entity straight to LoaiCongTrinhDTOSelect.
            var result = _svcLoaiCongTrinh.Filter<C_LOAI_CONG_TRINH, LoaiCongTrinhDTOSelect>(p => p.TRANG_THAI == 1).OrderBy(x => true).ToList();
            return result;
        }
        [HttpPost]
        public async Task<Int32> CreateLoaiCongTrinh(LoaiCongTrinhDTO _dtoLoaiCongTrinh)
        {
            // Validation errors are turned into an exception before anything is modified.
            if (!ModelState.IsValid)
            {
                throw ThrowValidateException(ModelState);
            }

            // Server-side stamping means that a client cannot choose the creation time or the
            // creator.
            _dtoLoaiCongTrinh.NGAY_TAO = DateTime.Now;
            _dtoLoaiCongTrinh.NGUOI_TAO = CurrentUser.UserId;

            await _svcLoaiCongTrinh.CreateAsync(CurrentUser.UserId, _dtoLoaiCongTrinh);

            // The value returned is the DTO's Id as it stands after CreateAsync completes.
            return _dtoLoaiCongTrinh.Id;
        }
        [HttpPut]
        public async Task UpdateLoaiCongTrinh(Int32 id, LoaiCongTrinhDTO _dtoLoaiCongTrinh)
        {
            // The model is validated before the service receives the update.
            if (!ModelState.IsValid)
            {
                throw ThrowValidateException(ModelState);
            }
            try
            {
                await _svcLoaiCongTrinh.UpdateAsync(CurrentUser.UserId, id, _dtoLoaiCongTrinh);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        [HttpDelete]
        public async Task DeleteLoaiCongTrinh(Int32 id)
        {
            // The record is deleted by its Int32 key, and the acting user's id is passed along.
            await _svcLoaiCongTrinh.DeleteAsync<Int32>(CurrentUser.UserId, id);
        }
        [HttpGet]
        public bool CheckDublicate(string ma)
        {
            // Whether the code ma is already used is decided by the service.
            return _svcLoaiCongTrinh.CheckDublicate(ma);
        }
        #endregion
    }
}
