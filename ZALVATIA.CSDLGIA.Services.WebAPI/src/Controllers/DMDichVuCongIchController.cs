/*
 * Serves HTTP endpoints for C_DICHVU_CONGICH records through the injected IDMDichVuCongIchService.
 * The endpoints cover paged listing, counting by a client-built predicate, lookup by id, selection
 * lists of active records, create, update, delete and a code duplicate check. Listing and counting
 * turn the client's paging or predicate object into DTO-level expressions before the service sees
 * them. Writes pass CurrentUser.UserId to the service. The class-level CustomAuthorize covers
 * every action except the two marked AllowAnonymous.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.CSDLGIA.Services.Base;
using ZALVATIA.CSDLGIA.Services.WebAPI.Authorization;
using ZALVATIA.CSDLGIA.Services.WebAPI.Base;
using ZALVATIA.CSDLGIA.Services.WebAPI.Models;
using ZALVATIA.Utils.Repository;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Web.Http;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Controllers
{
    [CustomAuthorize()]
    public class DMDichVuCongIchController : BaseController
    {
        private readonly IDMDichVuCongIchService _svcDMDichVuCongIch;
        private UnitOfWork _unitOfWork;

        public DMDichVuCongIchController(IDMDichVuCongIchService svcC_LOAI_DICHVU,
                                        IRepository<int> repository)
        {
            _svcDMDichVuCongIch = svcC_LOAI_DICHVU;
            _unitOfWork = new UnitOfWork(repository);
        }

        #region Init
        [HttpPost]
        public async Task<PagingResult<DMDichVuCongIchDTO>> GetAllDMDichVuCongIch(PagingParams<DMDichVuCongIchAdvanceSearch, C_DICHVU_CONGICH, DMDichVuCongIchDTO> pagingParams)
        {
            // ToDtoPagingParams converts the request's advanced-search and paging data into
            // parameters the service's GetPaged accepts. The result is computed without an await
            // and returned as the task's value.
            return _svcDMDichVuCongIch.GetPaged<DMDichVuCongIchDTO>(pagingParams.ToDtoPagingParams());
        }

        [HttpPost]
        public int GetTotalLoaiHangHoa(Predicate<DMDichVuCongIchAdvanceSearch, DMDichVuCongIchDTO> predicate)
        {
            // Each condition in the predicate becomes one lambda over DMDichVuCongIchDTO. Filter
            // receives them as an array, and Count runs on what Filter returns.
            List<Expression<Func<DMDichVuCongIchDTO, bool>>> lstExp = predicate.GetLambdaExpressions().ToList();
            return _svcDMDichVuCongIch.Filter<DMDichVuCongIchDTO>(lstExp.ToArray()).Count();
        }

        [HttpGet]
        public async Task<DMDichVuCongIchDTO> GetDMDichVuCongIchById(int id)
        {
            return await _svcDMDichVuCongIch.FindAsync<DMDichVuCongIchDTO>(x => x.Id == id);
        }

        [HttpGet]
        [AllowAnonymous]
        public async Task<IList<DMDichVuCongIchDTOSelect>> GetAllDMDichVuCongIchSelect()
        {
            // Only rows with TRANG_THAI == 1 are returned. The constant key in OrderBy sorts on no
            // column, so it imposes no meaningful order.
            var lstResult = _svcDMDichVuCongIch
                              .Filter<C_DICHVU_CONGICH, DMDichVuCongIchDTOSelect>(x => x.TRANG_THAI == 1)
                              .OrderBy(x => true)
                              .ToList();

            return lstResult;
        }

        [HttpGet]
        [AllowAnonymous]
        public async Task<IList<DMDichVuCongIchDTOSelect>> GetAllDMDichVuCongIch4Select()
        {
            // Builds exactly the same query and list as GetAllDMDichVuCongIchSelect.
            var lstResult = _svcDMDichVuCongIch
                              .Filter<C_DICHVU_CONGICH, DMDichVuCongIchDTOSelect>(x => x.TRANG_THAI == 1)
                              .OrderBy(x => true)
                              .ToList();

            return lstResult;
        }

        [HttpPost]
        public async Task<int> CreateDMDichVuCongIch(DMDichVuCongIchDTO hhdv)
        {
            // The creator and creation time are stamped on the DTO before the service call, so
            // they reach the stored record. NGAY_TAO uses the server's local clock.
            hhdv.NGUOI_TAO = CurrentUser.UserId;
            hhdv.NGAY_TAO = DateTime.Now;

            try
            {
                await _svcDMDichVuCongIch.CreateAsync<DMDichVuCongIchDTO>(CurrentUser.UserId, hhdv);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            // Returns the Id held by the same DTO object once CreateAsync has completed.
            return hhdv.Id;
        }

        [HttpPut]
        public async Task UpdateDMDichVuCongIch(string id, DMDichVuCongIchDTO hhdv)
        {
            // The record to update is identified by hhdv.Id.
            await _svcDMDichVuCongIch.UpdateAsync(CurrentUser.UserId, hhdv.Id, hhdv);
        }

        [HttpDelete]
        public async Task DeleteDMDichVuCongIch(int Id)
        {
            await _svcDMDichVuCongIch.DeleteAsync<int>(CurrentUser.UserId, Id);
        }

        [HttpGet]
        public bool CheckDublicate(string ma)
        {
            // The service decides whether the code ma already exists.
            return _svcDMDichVuCongIch.CheckDublicate(ma);
        }

        #endregion
    }
}
