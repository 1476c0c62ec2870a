/*
 * Serves HTTP endpoints for C_LOAI_HANG_HOA_DK_KK records through ILoaiHangHoaDichVuService: paged
 * listing, counting, lookup by string Id, active-record select lists, create, update, delete and a
 * check on a code. Listing and counting turn incoming PagingParams or Predicate models into
 * service parameters or lambda expressions. Create stamps the creation time and creating user on
 * the DTO before the service stores it. Every write passes CurrentUser.UserId. The two select-list
 * actions allow anonymous callers, and the rest fall under the class-level CustomAuthorize.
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
    public class LoaiHangHoaDichVuController : BaseController
    {
        private readonly ILoaiHangHoaDichVuService _svcHangHoaDichVu;
        private UnitOfWork _unitOfWork;

        public LoaiHangHoaDichVuController(ILoaiHangHoaDichVuService svcC_LOAI_DICHVU, IRepository<int> repository)
        {
            _svcHangHoaDichVu = svcC_LOAI_DICHVU;
            _unitOfWork = new UnitOfWork(repository);
        }

        /// <summary>
        /// Lay danh sach Hang Hoa DV
        /// </summary>
        /// <param name="pagingParams">Paging Params</param>
        /// <returns>Paging Result</returns>
        [HttpPost]
        public async Task<PagingResult<LoaiHangHoaDichVuDTO>> GetAllLoaiHangHoaDichVu(PagingParams<LoaiHangHoaDichVuAdvanceSearch, C_LOAI_HANG_HOA_DK_KK, LoaiHangHoaDichVuDTO> pagingParams)
        {
            // The paging request is converted by ToDtoPagingParams, and the asynchronous paged
            // query is awaited before its result is returned.
            return await _svcHangHoaDichVu.GetPagedAsync(pagingParams.ToDtoPagingParams());
        }

        /// <summary>
        /// Dem so Loai hang hoa
        /// </summary>
        /// <param name="predicate">Predicate</param>
        /// <returns>Total</returns>
        [HttpPost]
        public int GetTotalLoaiHangHoa(Predicate<LoaiHangHoaDichVuAdvanceSearch, LoaiHangHoaDichVuDTO> predicate)
        {
            // Search conditions become lambda expressions that Filter applies together; Count
            // returns how many records match all of them.
            var lstpredicate = predicate.GetLambdaExpressions().ToList();
            return _svcHangHoaDichVu.Filter<LoaiHangHoaDichVuDTO>(lstpredicate.ToArray()).Count();
        }

        [HttpGet]
        public async Task<LoaiHangHoaDichVuDTO> GetLoaiHangHoaDichVuById(string id)
        {
            return await _svcHangHoaDichVu.FindAsync<LoaiHangHoaDichVuDTO>(x => x.Id == id);
        }

        [AllowAnonymous]
        [HttpGet]
        public async Task<IList<LoaiHangHoaDichVuDTOSelect>> GetAllLoaiHangHoaDichVuSelect()
        {
            // Status here is numeric, so only rows with TRANG_THAI equal to 1 are listed.
            // ToListAsync from System.Data.Entity runs the query asynchronously.
            return
                await _svcHangHoaDichVu.Filter<C_LOAI_HANG_HOA_DK_KK, LoaiHangHoaDichVuDTOSelect>(x => x.TRANG_THAI == 1)
                    .OrderBy(x => true)
                    .ToListAsync();
        }

        [AllowAnonymous]
        [HttpGet]
        public async Task<IList<LoaiHangHoaDichVuDTOSelect>> GetLoaiHangHoaDichVuSelectByLoaiDichVu(string dichVu)
        {
            // The allowed ids depend on dichVu. "NL" adds one code and "KCB" adds two. Any other
            // value, including null, leaves the list empty, so the query returns no rows.
            List<string> listDichVu = new List<string>();
            if (dichVu == "NL")
            {
                listDichVu.Add("0013");
            }
            if (dichVu =="KCB")
            {
                listDichVu.AddRange(new List<string>() {"0010","0016"});
            }
            // For dichVu "KCB" the list holds "0010" and "0016", and only active rows whose id
            // equals one of them are returned.
            return await _svcHangHoaDichVu.Filter<C_LOAI_HANG_HOA_DK_KK, LoaiHangHoaDichVuDTOSelect>(x => x.TRANG_THAI == 1 && listDichVu.Contains(x.id))
                    .OrderBy(x => true)
                    .ToListAsync();
        }

        [HttpPost]
        public async Task<string> CreateLoaiHangHoaDichVu(LoaiHangHoaDichVuDTO hhdv)
        {
            if (!ModelState.IsValid)
            {
                throw ThrowValidateException(ModelState);
            }
            // The stamps are set only after validation passes, using server local time, and the Id
            // returned is read after CreateAsync has finished.
            hhdv.NGAY_TAO = DateTime.Now;
            hhdv.NGUOI_TAO = CurrentUser.UserId;
            await _svcHangHoaDichVu.CreateAsync(CurrentUser.UserId, hhdv);
            return hhdv.Id;
        }

        [HttpPut]
        public async Task UpdateHangHoaDichVu(string id, LoaiHangHoaDichVuDTO hhdv)
        {
            // The record to update is chosen by hhdv.Id from the body; the id parameter is not
            // passed to the service.
            await _svcHangHoaDichVu.UpdateAsync(CurrentUser.UserId, hhdv.Id, hhdv);
        }

        [HttpDelete]
        public async Task DeleteHangHoaDichVu(string Id)
        {
            await _svcHangHoaDichVu.DeleteAsync(CurrentUser.UserId, Id);
        }

        [HttpGet]
        public bool CheckDublicate(string ma)
        {
            // The service decides whether the code ma is already taken, and its boolean answer is
            // returned unchanged.
            return _svcHangHoaDichVu.CheckDublicate(ma);
        }
    }
}
