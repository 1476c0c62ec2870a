/*
 * Exposes HTTP endpoints for execution methods keyed by integer ids. Paging, counting, lookup,
 * select lists, duplicate checks, creation, update and deletion are passed straight to the
 * injected service, with the current user supplied on writes. Creation stamps the creation time
 * and creator before checking model state. It then returns the Id read from the DTO after the
 * service call. Bulk delete splits a comma-separated id list and deletes the entries one at a
 * time.
 */
using DryIoc;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.CSDLGIA.Services.Base;
using ZALVATIA.CSDLGIA.Services.WebAPI.Authorization;
using ZALVATIA.CSDLGIA.Services.WebAPI.Base;
using ZALVATIA.CSDLGIA.Services.WebAPI.Models;
using ZALVATIA.TSNNTT.Data.Context;
using ZALVATIA.Utils.Repository;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Http;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Controllers
{
    [CustomAuthorize()]
    public class PhuongThucThucHienController : BaseController
    {
        private readonly IServicePhuongThucThucHien _svcPhuongThucThucHien;
        private UnitOfWork _unitOfWork;

        public PhuongThucThucHienController(IServicePhuongThucThucHien svcPhuongThucThucHien, IRepository<int> repository)
        {
            _svcPhuongThucThucHien = svcPhuongThucThucHien;
            _unitOfWork = new UnitOfWork(repository);
        }


        [HttpPost]

        public async Task<PagingResult<PhuongThucThucHienDTO>> GetAllPhuongThucThucHien(PagingParams<AdvanceSearchPhuongThucThucHien, C_PHUONGTHUC_THUCHIEN, PhuongThucThucHienDTO> pagingParams)
        {
            // Converts the incoming paging parameters into the DTO form the service pages over; no
            // per-item work is added here.
            return _svcPhuongThucThucHien.GetPaged<PhuongThucThucHienDTO>(pagingParams.ToDtoPagingParams<PhuongThucThucHienDTO>());
        }

        [HttpPost]

        public int GetTotalPhuongThucThucHien(Predicate<AdvanceSearchPhuongThucThucHien, PhuongThucThucHienDTO> predicate)
        {
            var predicates = predicate.GetLambdaExpressions().ToList();
            // Counts the rows that match the expressions built from the predicate, without paging,
            // for use alongside the paged call.
            return _svcPhuongThucThucHien.Filter<PhuongThucThucHienDTO>(predicates.ToArray()).Count();
        }

        [HttpGet]

        public async Task<PhuongThucThucHienDTO> GetPhuongThucThucHienById(int id)
        {
            // Looks the record up by its integer Id; what comes back when nothing matches is
            // decided by the service.
            return await _svcPhuongThucThucHien.FindAsync<PhuongThucThucHienDTO>(x => x.Id == id);
        }

        [HttpGet]

        public async Task<System.Collections.Generic.IList<PhuongThucThucHienDTOSelect>> GetAllPhuongThucThucHien4Select()
        {
            // Only records with TRANG_THAI 1 are offered for selection.
            return _svcPhuongThucThucHien.Filter<C_PHUONGTHUC_THUCHIEN, PhuongThucThucHienDTOSelect>(x => x.TRANG_THAI == 1).OrderBy(x => true).ToList();
        }


        [HttpPost]
        public async Task<int> CreatePhuongThucThucHien(PhuongThucThucHienDTO _dtoPhuongThucThucHien)
        {
            // These stamps do not affect the ModelState check below, which reflects the body as it
            // was bound.
            _dtoPhuongThucThucHien.NGAY_TAO = DateTime.Now;
            _dtoPhuongThucThucHien.NGUOI_TAO = CurrentUser.UserId;
            if (!ModelState.IsValid)
            {
                throw ThrowValidateException(ModelState);
            }

            try
            {
                await _svcPhuongThucThucHien.CreateAsync<PhuongThucThucHienDTO>(CurrentUser.UserId, _dtoPhuongThucThucHien);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            // Id is read only after CreateAsync has run, and nothing in this method assigns it, so
            // the value returned is whatever the DTO holds once the service is done.
            return _dtoPhuongThucThucHien.Id;

        }


        [HttpPut]
        public async Task UpdatePhuongThucThucHien(int id, PhuongThucThucHienDTO _dtoPhuongThucThucHien)
        {
            if (!ModelState.IsValid)
            {
                throw ThrowValidateException(ModelState);
            }

            try
            {
                // Both the route id and the DTO are passed on; which of them identifies the record
                // is left to the service.
                await _svcPhuongThucThucHien.UpdateAsync<PhuongThucThucHienDTO>(CurrentUser.UserId, id, _dtoPhuongThucThucHien);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        [HttpDelete]

        public async Task DeletePhuongThucThucHien(int id)
        {
            await _svcPhuongThucThucHien.DeleteAsync<int>(CurrentUser.UserId, id);
        }

        [HttpDelete]
        public async Task DeletesPhuongThucThucHien(string ids)
        {
            // Empty entries are dropped, so "1,,2" deletes 1 and 2; an entry that is not an
            // integer makes int.Parse throw after the earlier ids were already deleted.
            string[] idss = ids.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string id in idss)
            {
                // Each id is deleted in a separate call, in list order.
                await _svcPhuongThucThucHien.DeleteAsync<int>(CurrentUser.UserId, int.Parse(id));
            }
        }
        /// <summary>
        /// Kiểm tra xem ma phương thức đã tồn tại chưa
        /// </summary>
        [HttpGet]
        public bool CheckDublicate(string ma)
        {
            return _svcPhuongThucThucHien.CheckDublicate(ma);
        }
    }
}
