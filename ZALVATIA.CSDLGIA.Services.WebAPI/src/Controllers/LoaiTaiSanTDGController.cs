/*
 * Serves create, read, update, delete and listing endpoints for the C_LOAI_TAI_SAN_TDG entity and
 * forwards each call to IServiceLoaiTaiSanTDG. It adds no fixed filter of its own. The paged list
 * and the count use only the client's search predicates, and the select list asks for every row.
 * Create stamps the creation time and the current user before saving, and every write passes
 * CurrentUser.UserId to the service.
 */
using ZALVATIA.Utils.Repository;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.CSDLGIA.Services.Base;
using ZALVATIA.CSDLGIA.Services.WebAPI.Base;
using ZALVATIA.CSDLGIA.Services.WebAPI.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Http;
using ZALVATIA.CSDLGIA.Services.WebAPI.Authorization;
namespace ZALVATIA.CSDLGIA.Services.WebAPI.Controllers
{
    [CustomAuthorize()]
    public class LoaiTaiSanTDGController : BaseController
    {
        private readonly IServiceLoaiTaiSanTDG _svcLoaiTaiSanTDG;
        private UnitOfWork _unitOfWork;

        public LoaiTaiSanTDGController(IServiceLoaiTaiSanTDG svcLoaiTaiSanTDG, IRepository<int> repository)
        {
            _svcLoaiTaiSanTDG = svcLoaiTaiSanTDG;
            _unitOfWork = new UnitOfWork(repository);
        }

        [HttpPost]
        public async Task<PagingResult<LoaiTaiSanTDGDTO>> GetAllLoaiTaiSanTDG(PagingParams<ADVSearchLoaiTaiSanTDG, C_LOAI_TAI_SAN_TDG, LoaiTaiSanTDGDTO> pagingParams)
        {
            // No extra predicate is passed to ToDtoPagingParams, so the page covers whatever the
            // client's search selects.
            return _svcLoaiTaiSanTDG.GetPaged(pagingParams.ToDtoPagingParams());
        }

        [HttpPost]
        public int GetTotalLoaiTaiSanTDG(Predicate<ADVSearchLoaiTaiSanTDG, LoaiTaiSanTDGDTO> predicate)
        {
            // Only the client's predicates are used here, which matches the unfiltered paged list.
            var filters = predicate.GetLambdaExpressions().ToList();
            return _svcLoaiTaiSanTDG.Filter(filters.ToArray()).Count();
        }

        [HttpGet]
        public async Task<LoaiTaiSanTDGDTO> GetLoaiTaiSanTDGById( int id)
        {
            return await _svcLoaiTaiSanTDG.FindAsync<LoaiTaiSanTDGDTO>(x => x.TDG_LOAI_TAI_SAN_ID == id);
        }

        [HttpGet]
        public async Task<IList<LoaiTaiSanTDGDTOSelect>> GetAllLoaiTaiSanTDG4Select()
        {
            // x => true selects every row whatever its status, and OrderBy(x => true) keeps the
            // order in which the service returned them.
            return _svcLoaiTaiSanTDG.Filter<C_LOAI_TAI_SAN_TDG, LoaiTaiSanTDGDTOSelect>(x => true).OrderBy(x => true).ToList();
        }

        [HttpPost]
        public async Task<int> CreateLoaiTaiSanTDG(LoaiTaiSanTDGDTO _dtoLoaiTaiSanTDG)
        {
            // An invalid model throws the exception from ThrowValidateException before the DTO is
            // changed or saved.
            if (!ModelState.IsValid)
            {
                throw ThrowValidateException(ModelState);
            }
            // The creation time comes from the server's local clock and the creator from the
            // signed-in user, replacing any values the client supplied.
            _dtoLoaiTaiSanTDG.NGAY_TAO = DateTime.Now;
            _dtoLoaiTaiSanTDG.NGUOI_TAO = CurrentUser.UserId;
            await _svcLoaiTaiSanTDG.CreateAsync(CurrentUser.UserId, _dtoLoaiTaiSanTDG);
            // The id is read from the DTO after CreateAsync completes, so it reflects any value
            // the service wrote back into it.
            return _dtoLoaiTaiSanTDG.TDG_LOAI_TAI_SAN_ID;
        }

        [HttpPut]
        public async Task UpdateLoaiTaiSanTDG(int id, LoaiTaiSanTDGDTO _dtoLoaiTaiSanTDG)
        {
            if (!ModelState.IsValid)
            {
                throw ThrowValidateException(ModelState);
            }
            // Update forces no fields and leaves NGAY_TAO and NGUOI_TAO alone, so the DTO goes to
            // the service as received.
            await _svcLoaiTaiSanTDG.UpdateAsync(CurrentUser.UserId, id, _dtoLoaiTaiSanTDG);
        }

        [HttpDelete]
        public async Task DeleteLoaiTaiSanTDG( int id)
        {
            await _svcLoaiTaiSanTDG.DeleteAsync(CurrentUser.UserId, id);
        }

        [HttpDelete]
        public async Task DeletesLoaiTaiSanTDG(string ids)
        {
            // Blank parts between commas are skipped, so "5,,9" deletes 5 and then 9, one at a
            // time. If int.Parse rejects a part, the exception ends the loop after the earlier ids
            // were already passed to DeleteAsync.
            string[] idlst = ids.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var id in idlst)
            {
                await _svcLoaiTaiSanTDG.DeleteAsync(CurrentUser.UserId, int.Parse(id));
            }
        }

         [HttpGet]
         public bool CheckDublicate(string ma)
        {
           // The service's answer for the given code is returned unchanged.
           return  _svcLoaiTaiSanTDG.CheckDublicate(ma);
       }
    
    }
}
