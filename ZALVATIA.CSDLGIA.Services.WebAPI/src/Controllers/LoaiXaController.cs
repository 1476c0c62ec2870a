/*
 * Serves create, read, update, delete and listing endpoints for C_LOAI_DOTHI rows with CAP 1 and
 * LOAI 1, through IServiceLoaiXa. DoThiController works on the same entity type with LOAI 0, so
 * among CAP 1 rows the LOAI value decides which of the two controllers lists a row. The paged
 * list, the count and the select list filter on CAP 1 and LOAI 1. Create and update write those
 * values into the DTO before it reaches the service, and each write passes CurrentUser.UserId.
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
    public class LoaiXaController : BaseController
    {
        private readonly IServiceLoaiXa _svcLoaiXa;
        private UnitOfWork _unitOfWork;

        public LoaiXaController(IServiceLoaiXa svcLoaiXa, IRepository<int> repository)
        {
            _svcLoaiXa = svcLoaiXa;
            _unitOfWork = new UnitOfWork(repository);
        }

        [HttpPost]
        public async Task<PagingResult<LoaiXaDTO>> GetAllLoaiXa(PagingParams<ADVSearchLoaiXa, C_LOAI_DOTHI, LoaiXaDTO> pagingParams)
        {
            // The fixed CAP 1, LOAI 1 predicate goes to ToDtoPagingParams together with the
            // client's paging parameters.
            return _svcLoaiXa.GetPaged(pagingParams.ToDtoPagingParams(x => x.CAP == 1 && x.LOAI == 1));
        }

        [HttpPost]
        public int GetTotalLoaiXa(Predicate<ADVSearchLoaiXa, LoaiXaDTO> predicate)
        {
            // The same CAP and LOAI filter as the paged list is added here, so the total matches
            // the paged list.
            var filters = predicate.GetLambdaExpressions().ToList();
            filters.Add(x => x.CAP == 1 && x.LOAI == 1);
            return _svcLoaiXa.Filter(filters.ToArray()).Count();
        }

        [HttpGet]
        public async Task<LoaiXaDTO> GetLoaiXaById( int id)
        {
            // The row is looked up by LOAI_XA_ID, and what comes back when nothing matches is left
            // to FindAsync.
            return await _svcLoaiXa.FindAsync<LoaiXaDTO>(x => x.LOAI_XA_ID == id);
        }

        [HttpGet]
        public async Task<IList<LoaiXaDTOSelect>> GetAllLoaiXa4Select()
        {
            // This list is limited to CAP 1 and LOAI 1, so it returns commune-type rows only.
            // OrderBy(x => true) leaves the order as it is.
            var ids = _svcLoaiXa.Filter(x => x.CAP == 1 && x.LOAI == 1).Select(x => x.LOAI_DOTHI_ID);
            // The select list is built in two steps. First, ids holds the LOAI_DOTHI_ID of each
            // CAP 1, LOAI 1 row. Then this query keeps the DTOs whose id is in that set. ids is a
            // deferred LINQ query, evaluated when this outer query runs. Unlike the DoThi select
            // list, no TRANG_THAI condition is applied.
            return _svcLoaiXa.Filter<C_LOAI_DOTHI, LoaiXaDTOSelect>(x => ids.Contains(x.id)).OrderBy(x => true).ToList();
        }

        [HttpPost]
        public async Task<int> CreateLoaiXa(LoaiXaDTO _dtoLoaiXa)
        {
            // An invalid model throws through ThrowValidateException before any field is set.
            if (!ModelState.IsValid)
            {
                throw ThrowValidateException(ModelState);
            }
            // The creation time comes from the server's local time and the creator from the
            // signed-in user. CAP and LOAI are then fixed to 1 and 1, so the new row lands in this
            // catalogue.
            _dtoLoaiXa.NGAY_TAO = DateTime.Now;
            _dtoLoaiXa.NGUOI_TAO = CurrentUser.UserId;
            _dtoLoaiXa.CAP = 1;
            _dtoLoaiXa.LOAI = 1;
            await _svcLoaiXa.CreateAsync(CurrentUser.UserId, _dtoLoaiXa);
            // The id is read from the DTO after CreateAsync returns, so it is whatever value the
            // service left in LOAI_XA_ID.
            return _dtoLoaiXa.LOAI_XA_ID;
        }

        [HttpPut]
        public async Task UpdateLoaiXa(int id, LoaiXaDTO _dtoLoaiXa)
        {
            if (!ModelState.IsValid)
            {
                throw ThrowValidateException(ModelState);
            }
            // CAP and LOAI are forced on update too, so the row stays in this catalogue.
            _dtoLoaiXa.CAP = 1;
            _dtoLoaiXa.LOAI = 1;
            await _svcLoaiXa.UpdateAsync(CurrentUser.UserId, id, _dtoLoaiXa);
        }

        [HttpDelete]
        public async Task DeleteLoaiXa( int id)
        {
            await _svcLoaiXa.DeleteAsync(CurrentUser.UserId, id);
        }

        [HttpDelete]
        public async Task DeletesLoaiXa(string ids)
        {
            // Empty parts are dropped, so "2,,8" deletes 2 and then 8, one await at a time. A part
            // that int.Parse rejects throws and ends the loop, with the earlier ids already handed
            // to DeleteAsync.
            string[] idlst = ids.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var id in idlst)
            {
                await _svcLoaiXa.DeleteAsync(CurrentUser.UserId, int.Parse(id));
            }
        }

         [HttpGet]
         public bool CheckDublicate(string ma)
        {
           // The code is checked by the service's CheckDublicate, and its result is returned as
           // is.
           return  _svcLoaiXa.CheckDublicate(ma);
       }
    
    }
}
