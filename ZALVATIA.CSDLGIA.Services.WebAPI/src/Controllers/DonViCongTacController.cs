/*
 * Serves CRUD and lookup endpoints for C_DONVI_CONGTAC work-unit records, behind CustomAuthorize.
 * Each action hands its work to the injected IServiceDonViCongTac. The controller itself only
 * reshapes paging and filter input, stamps creation fields, checks model state and splits id
 * lists. Write actions pass CurrentUser.UserId from the base controller to the service.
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
using System.Linq;
using System.Threading.Tasks;
using System.Web.Http;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Controllers
{
    [CustomAuthorize]
    public class DonViCongTacController : BaseController
    {
        private readonly IServiceDonViCongTac _svcDonViCongTac;
        private UnitOfWork _unitOfWork;
        public DonViCongTacController(IServiceDonViCongTac svcDonViCongTac, IRepository<int> repository)
        {
            this._svcDonViCongTac = svcDonViCongTac;
            _unitOfWork = new UnitOfWork(repository);
        }
        [HttpPost]
        public async Task<PagingResult<DonViCongTacDTO>> GetAllDonViCongTac(PagingParams<ADVSearchDonViCongTac, C_DONVI_CONGTAC, DonViCongTacDTO> pagingParams)
        {
            // The paging request is converted with ToDtoPagingParams before the service pages it,
            // and the service's result is returned unchanged.
            var dsDonVi = _svcDonViCongTac.GetPaged(pagingParams.ToDtoPagingParams());

            return dsDonVi;
        }
        [HttpPost]
        public int GetTotalDonViCongTac(Predicate<ADVSearchDonViCongTac, DonViCongTacDTO> predicate)
        {
            // The predicate's lambda expressions are collected into an array and given to Filter,
            // and the number of matching records is returned.
            return _svcDonViCongTac.Filter(predicate.GetLambdaExpressions().ToList().ToArray()).Count();
        }
        [HttpGet]
        public async Task<DonViCongTacDTO> GetDonViCongTacById(int id)
        {
            var DonViCongTacDTO = await _svcDonViCongTac.FindAsync<DonViCongTacDTO>(x => x.Id == id);
            return DonViCongTacDTO;
        }
        [HttpGet]
        public async Task<IList<DonViCongTacDTOSelect>> GetAllDonViCongTac4Select()
        {
            try
            {
                // Only records with TRANGTHAI equal to 1 are returned, projected to the select
                // DTO. ToList runs the query inside the try block.
                var dsDonViCongTac = _svcDonViCongTac.Filter<C_DONVI_CONGTAC, DonViCongTacDTOSelect>(x=>x.TRANGTHAI==1).OrderBy(x => true).ToList();
                return dsDonViCongTac;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        [HttpPost]
        public async Task<int?> CreateDonViCongTac(DonViCongTacDTO _dtoDonViCongTac)
        {
            // The creation time and creator are set before validation, so any values the client
            // sent for them are overwritten.
            _dtoDonViCongTac.NGAYTAO = DateTime.Now;
            _dtoDonViCongTac.NGUOITAO_ID = CurrentUser.UserId;
            if (!ModelState.IsValid)
            {
                throw ThrowValidateException(ModelState);
            }
            await _svcDonViCongTac.CreateAsync(CurrentUser.UserId,_dtoDonViCongTac);
            // Returns whatever Id the DTO holds once CreateAsync has finished.
            return _dtoDonViCongTac.Id;
        }
        [HttpPut]
        public async Task UpdateDonViCongTac(int id , DonViCongTacDTO _dtoDonViCongTac)
        {
            if (!ModelState.IsValid)
            {
                throw ThrowValidateException(ModelState);
            }
            try
            {
                await _svcDonViCongTac.UpdateAsync(CurrentUser.UserId,id ,_dtoDonViCongTac);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        [HttpDelete]
        public async Task DeleteDonViCongTac(int id)
        {
            await _svcDonViCongTac.DeleteAsync(CurrentUser.UserId, id);
        }
        [HttpDelete]
        public async Task DeletesDonViCongTac(string ids)
        {
            // A list such as "3,,7" yields "3" and "7" because empty entries are dropped. The ids
            // are deleted one at a time, so if int.Parse throws on a non-numeric entry, the ids
            // before it are already deleted.
            var idsToDelete = ids.Split(new string[] { ",", }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var item in idsToDelete)
            {
                await _svcDonViCongTac.DeleteAsync(CurrentUser.UserId, int.Parse(item));
            }
        }
        [HttpGet]
        public bool CheckDublicate(string ma)
        {
            return _svcDonViCongTac.CheckDublicate(ma);
        }
    }
}
