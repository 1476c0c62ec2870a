/*
 * Serves HTTP actions over C_DANHMUC records, delegating each to the injected IServiceDanhMuc.
 * Unlike the sibling controllers, its paged query adds a fixed condition to the client's
 * parameters, and its selection list filters on COMPONENT_NAME through the cDanhMuc member. Writes
 * pass CurrentUser.UserId to the service as the acting user.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Http;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.CSDLGIA.Services.Base;
using ZALVATIA.CSDLGIA.Services.WebAPI.Authorization;
using ZALVATIA.CSDLGIA.Services.WebAPI.Base;
using ZALVATIA.CSDLGIA.Services.WebAPI.Models;
using ZALVATIA.TSNNTT.Data.Context;
using ZALVATIA.Utils.Common;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Base;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Controllers
{
    [CustomAuthorize(new Permission[] { })]
    public class DanhMucController : BaseController
    {
        private readonly IServiceDanhMuc _svcDanhMuc;
        private UnitOfWork _unitOfWork;
        public DanhMucController(IServiceDanhMuc svcDanhMuc, IRepository<int> repository)
        {
            _svcDanhMuc = svcDanhMuc;
            _unitOfWork = new UnitOfWork(repository);
        }

        [HttpPost]
        public async Task<PagingResult<DanhMucDTO>> GetAllDanhMuc(PagingParams<ADVSearchDanhMuc, C_DANHMUC, DanhMucDTO> pagingParams)
        {
            // Adds a fixed condition to the paging parameters. It keeps rows whose COMPONENT_ONLY
            // is anything but true (false, and null if the field is nullable) and whose TRANG_THAI
            // equals 1.
            PagingResult<DanhMucDTO> paging = await _svcDanhMuc.GetPagedAsync(pagingParams.ToDtoPagingParams<DanhMucDTO>(x => x.COMPONENT_ONLY != true && x.TRANG_THAI == 1));
            return paging;
        }

        [HttpPost]
        public int GetTotalDanhMuc(Predicate<ADVSearchDanhMuc, DanhMucDTO> predicate)
        {
            int result = 0;
            var list = predicate.GetLambdaExpressions().ToList();
            // The count is taken after applying every expression built from the predicate; the
            // fixed condition used by GetAllDanhMuc is not applied here.
            result = _svcDanhMuc.Filter<DanhMucDTO>(list.ToArray()).Count();
            return result;
        }

        [HttpGet]
        public async Task<DanhMucDTO> GetDanhMucById(int id)
        {
            DanhMucDTO result = await _svcDanhMuc.FindAsync<DanhMucDTO>(x => x.ID == id);
            return result;
        }

        [HttpGet]
        public async Task<IList<DanhMucDTOSelect>> GetAllDanhMuc4Select()
        {
            // Concatenating with "" turns a null COMPONENT_NAME into "", so one comparison drops
            // both null and empty names.
            IList<DanhMucDTOSelect> lstDanhMuc = _svcDanhMuc.Filter<C_DANHMUC, DanhMucDTOSelect>(x => x.cDanhMuc.COMPONENT_NAME +"" != "").OrderBy(x => true).ToList();
            return lstDanhMuc;
        }

        [HttpPost]
        public async Task<int> CreateDanhMuc(DanhMucDTO _dtoDanhMuc)
        {
            // These fields are set before the ModelState check, but that check reflects model
            // binding, which has already run, so the assignments do not change its result.
            _dtoDanhMuc.NGAYTAO = DateTime.Now;
            _dtoDanhMuc.NGUOITAO_ID = CurrentUser.UserId;
            if (!ModelState.IsValid)
            {
                throw ThrowValidateException(ModelState);
            }
            var objResult = await _svcDanhMuc.CreateAsync(CurrentUser.UserId, _dtoDanhMuc);
            // The returned ID comes from the passed DTO, so it is the new key only if CreateAsync
            // writes it back.
            return _dtoDanhMuc.ID;
        }

        [HttpPut]
        public async Task UpdateDanhMuc(int id,DanhMucDTO _dtoDanhMuc)
        {
            if (!ModelState.IsValid)
            {
                throw ThrowValidateException(ModelState);
            }
            await _svcDanhMuc.UpdateAsync(CurrentUser.UserId, id, _dtoDanhMuc);
        }

        [HttpDelete]
        public async Task DeleteDanhMuc(int id)
        {
            await _svcDanhMuc.DeleteAsync<int>(CurrentUser.UserId, id);
        }

        [HttpDelete]
        public async Task DeletesDanhMuc(string ids)
        {
            // Empty entries from doubled commas are skipped; each remaining id is parsed and
            // deleted in sequence, and a parse failure stops the loop with earlier deletions
            // already done.
            string[] arrIds = ids.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string id in arrIds)
            {
                await _svcDanhMuc.DeleteAsync<int>(CurrentUser.UserId, int.Parse(id));
            }
        }
    }
}
