/*
 * Serves create, read, update, delete and listing endpoints for C_LOAI_DOTHI rows that have CAP 1
 * and LOAI 0, and hands each call to the injected IServiceLoaiDoThi. The paged list, the count and
 * the select list all filter on that CAP and LOAI pair. Create and update write CAP 1 and LOAI 0
 * into the DTO, so rows handled here stay inside that slice. Each write passes CurrentUser.UserId
 * to the service.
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
    public class DoThiController : BaseController
    {
        private readonly IServiceLoaiDoThi _svcDoThi;
        private UnitOfWork _unitOfWork;

        public DoThiController(IServiceLoaiDoThi svcDoThi, IRepository<int> repository)
        {
            _svcDoThi = svcDoThi;
            _unitOfWork = new UnitOfWork(repository);
        }

        [HttpPost]
        public async Task<PagingResult<LoaiDoThiDTO>> GetAllDoThi(PagingParams<ADVSearchDoThi, C_LOAI_DOTHI, LoaiDoThiDTO> pagingParams)
        {
            // The fixed CAP 1, LOAI 0 predicate is handed to ToDtoPagingParams along with the
            // client's paging parameters, and GetTotalDoThi adds the same predicate, so a page can
            // be paired with that count.
            return _svcDoThi.GetPaged(pagingParams.ToDtoPagingParams(x => x.CAP == 1 && x.LOAI == 0));
        }

        [HttpPost]
        public int GetTotalDoThi(Predicate<ADVSearchDoThi, LoaiDoThiDTO> predicate)
        {
            var filters = predicate.GetLambdaExpressions().ToList();
            // The count applies the same CAP and LOAI filter as the paged list.
            filters.Add(x => x.CAP == 1 && x.LOAI == 0);
            return _svcDoThi.Filter(filters.ToArray()).Count();
        }

        [HttpGet]
        public async Task<LoaiDoThiDTO> GetDoThiById( int id)
        {
            return await _svcDoThi.FindAsync<LoaiDoThiDTO>(x => x.LOAI_DOTHI_ID == id);
        }
        /// <summary>
        /// Unlike the other actions in this controller, this select list carries AllowAnonymous.
        /// </summary>
        [AllowAnonymous]
        [HttpGet]
        public async Task<IList<LoaiDoThiDTOSelect>> GetAllDoThi4Select()
        {
            // Only CAP 1 rows with LOAI 0 and TRANG_THAI 1 are returned, so commune types are
            // excluded.
            return _svcDoThi.Filter<C_LOAI_DOTHI, LoaiDoThiDTOSelect>(x => x.CAP == 1 && x.LOAI == 0 && x.TRANG_THAI==1).OrderBy(x => true).ToList();
        }

        [HttpPost]
        public async Task<int?> CreateDoThi(LoaiDoThiDTO _dtoDoThi)
        {
            // An invalid model ends the call with the exception built by ThrowValidateException,
            // before any field is set or the service is called.
            if (!ModelState.IsValid)
            {
                throw ThrowValidateException(ModelState);
            }
            // The creation time comes from the server's local clock and the creator from the
            // signed-in user, replacing any values the client sent.
            _dtoDoThi.NGAY_TAO = DateTime.Now;
            _dtoDoThi.NGUOI_TAO = CurrentUser.UserId;
            _dtoDoThi.LOAI = 0;
            _dtoDoThi.CAP = 1;
            await _svcDoThi.CreateAsync(CurrentUser.UserId, _dtoDoThi);
            // The id is read back from the same DTO after CreateAsync finishes, so it holds
            // whatever value the service left there. The int? return type allows null.
            return _dtoDoThi.LOAI_DOTHI_ID;
        }

        [HttpPut]
        public async Task UpdateDoThi(int id, LoaiDoThiDTO _dtoDoThi)
        {
            if (!ModelState.IsValid)
            {
                throw ThrowValidateException(ModelState);
            }
            // LOAI and CAP are reset on update as well, so an update cannot move the row out of
            // the CAP 1, LOAI 0 slice. NGAY_TAO and NGUOI_TAO are not touched here.
            _dtoDoThi.LOAI = 0;
            _dtoDoThi.CAP = 1;
            await _svcDoThi.UpdateAsync(CurrentUser.UserId, id, _dtoDoThi);
        }

        [HttpDelete]
        public async Task DeleteDoThi( int id)
        {
            await _svcDoThi.DeleteAsync(CurrentUser.UserId, id);
        }

        [HttpDelete]
        public async Task DeletesDoThi(string ids)
        {
            // ids is a comma-separated list, and RemoveEmptyEntries drops blanks, so "3,,7"
            // deletes 3 and then 7 in order. A part that int.Parse rejects throws and stops the
            // loop, after the earlier ids have already been passed to DeleteAsync.
            string[] idlst = ids.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var id in idlst)
            {
                await _svcDoThi.DeleteAsync(CurrentUser.UserId, int.Parse(id));
            }
        }

         [HttpGet]
         public bool CheckDublicate(string ma)
        {
           // The code string goes to the service unchanged, and the answer comes entirely from the
           // service's CheckDublicate.
           return  _svcDoThi.CheckDublicate(ma);
       }
    
    }
}
