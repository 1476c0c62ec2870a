/*
 * Provides HTTP endpoints for C_LOAI_TAI_SAN records through ILoaiTaiSanService: paged listing,
 * counting, lookup by integer id, an active-record select list, create, update, delete and a check
 * on a code. Search models are converted into service paging parameters or lambda expressions.
 * Writes pass CurrentUser.UserId to the service, and create also stamps the creation time and user
 * on the DTO. Only the select-list action allows anonymous callers.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.CSDLGIA.Services.Base;
using ZALVATIA.CSDLGIA.Services.WebAPI.Authorization;
using ZALVATIA.CSDLGIA.Services.WebAPI.Base;
using ZALVATIA.CSDLGIA.Services.WebAPI.Models;
using ZALVATIA.TSNNTT.Data.Context;
using ZALVATIA.Utils.Repository;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Http;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Controllers
{
    [CustomAuthorize]
    public class LoaiTaiSanController : BaseController
    {
        private readonly ILoaiTaiSanService _svcLoaiTaiSan;
        private UnitOfWork _unitOfWork;

        public LoaiTaiSanController(ILoaiTaiSanService svcLoaiTaiSan, IRepository<int> repository)
        {
            _svcLoaiTaiSan = svcLoaiTaiSan;
            _unitOfWork = new UnitOfWork(repository);
        }

        /// <summary>
        /// Lay danh sach LoaiTaiSan 
        /// </summary>
        /// <param name="pagingParams">Paging Params</param>
        /// <returns>Paging Result</returns>
        [HttpPost]
        public async Task<PagingResult<LoaiTaiSanDTO>> GetAllLoaiTaiSan(PagingParams<LoaiTaiSanAdvanceSearch, C_LOAI_TAI_SAN, LoaiTaiSanDTO> pagingParams)
        {
            // ToDtoPagingParams converts the request model, and the synchronous GetPaged result is
            // returned as the page.
            return _svcLoaiTaiSan.GetPaged(pagingParams.ToDtoPagingParams());
        }

        /// <summary>
        /// Dem so Loai tai san
        /// </summary>
        /// <param name="predicate">Predicate</param>
        /// <returns>Total</returns>
        [HttpPost]
        public int GetTotalLoaiHangHoa(Predicate<LoaiTaiSanAdvanceSearch, LoaiTaiSanDTO> predicate)
        {
            // All search conditions are applied together through Filter, and Count gives the
            // number of matching records.
            var lstpredicate = predicate.GetLambdaExpressions().ToList();
            return _svcLoaiTaiSan.Filter<LoaiTaiSanDTO>(lstpredicate.ToArray()).Count();
        }

        [HttpGet]
        public async Task<LoaiTaiSanDTO> GetLoaiTaiSanById(int id)
        {
            return await _svcLoaiTaiSan.FindAsync<LoaiTaiSanDTO>(x => x.LOAI_TAI_SAN_ID == id);
        }

        [AllowAnonymous]
        [HttpGet]
        public async Task<IList<LoaiTaiSanDTOSelect>> GetAllLoaiTaiSanSelect()
        {
            // Only rows with TRANG_THAI equal to 1 are projected to LoaiTaiSanDTOSelect and loaded
            // with the synchronous ToList.
            return
                _svcLoaiTaiSan.Filter<C_LOAI_TAI_SAN, LoaiTaiSanDTOSelect>(x => x.TRANG_THAI == 1)
                    .OrderBy(x => true)
                    .ToList();
        }

        [HttpPost]
        public async Task<int> CreateLoaiTaiSan(LoaiTaiSanDTO hhdv)
        {
            // The DTO is stamped with server local time and the current user before CreateAsync,
            // and the id returned is read after it completes.
            hhdv.NGAY_TAO = DateTime.Now;
            hhdv.NGUOI_TAO = CurrentUser.UserId;
            await _svcLoaiTaiSan.CreateAsync(CurrentUser.UserId, hhdv);
            return hhdv.LOAI_TAI_SAN_ID;
        }

        [HttpPut]
        public async Task UpdateLoaiTaiSan(string id, LoaiTaiSanDTO hhdv)
        {
            try
            {
                // The record is chosen by hhdv.LOAI_TAI_SAN_ID from the body, not by the id
                // parameter.
                await _svcLoaiTaiSan.UpdateAsync(CurrentUser.UserId, hhdv.LOAI_TAI_SAN_ID, hhdv);
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }

        [HttpDelete]
        public async Task DeleteLoaiTaiSan(int Id)
        {
            await _svcLoaiTaiSan.DeleteAsync(CurrentUser.UserId, Id);
        }

        [HttpGet]
        public bool CheckDublicate(string ma)
        {
            // The service judges whether the code ma already exists, and its boolean answer is
            // passed straight back.
            return _svcLoaiTaiSan.CheckDublicate(ma);
        }
    }
}
