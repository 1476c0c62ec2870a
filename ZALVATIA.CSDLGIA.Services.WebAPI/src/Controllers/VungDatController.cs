/*
 * Provides HTTP endpoints for DAT_C_VUNG records, handing each request to IServiceVungDat. Lookups
 * build filters over VungDatDTO from the bound input, and changes pass CurrentUser.UserId so the
 * service receives the acting user. Nothing is kept between calls except the fields the
 * constructor sets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Web.Http;
using ZALVATIA.CSDLGIA.Services.WebAPI.Base;
using ZALVATIA.CSDLGIA.Services;
using ZALVATIA.CSDLGIA.Services.Base;
using ZALVATIA.Utils.Repository;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.CSDLGIA.Services.WebAPI.Authorization;
using ZALVATIA.CSDLGIA.Services.WebAPI.Models;


namespace ZALVATIA.CSDLGIA.Services.WebAPI.Controllers
{
    [CustomAuthorize]
    public class VungDatController : BaseController
    {
        private readonly IServiceVungDat _svcVungDat;
		private UnitOfWork _unitOfWork;
        /// <summary>
        /// The given repository is wrapped in a new UnitOfWork, and the service reference is kept
        /// as passed.
        /// </summary>
        public VungDatController(IServiceVungDat svcVungDat, IRepository<int> repository)
        {
            _svcVungDat = svcVungDat;
			_unitOfWork = new UnitOfWork(repository);
        }

        [HttpPost]
        public async System.Threading.Tasks.Task<PagingResult<VungDatDTO>> GetAllVungDat(PagingParams<ADVSearchVungDat, DAT_C_VUNG, VungDatDTO> pagingParams)
        {
            // The result of GetPaged is returned directly, after ToDtoPagingParams reshapes the
            // request.
            return _svcVungDat.GetPaged(pagingParams.ToDtoPagingParams());
        }

        [HttpPost]
        public int GetTotalVungDat(Predicate<ADVSearchVungDat, VungDatDTO> predicate)
        {
            // The search input turns into DTO expressions for Filter; the response is just the
            // number of matching rows.
            List<Expression<Func<VungDatDTO, bool>>> query = predicate.GetLambdaExpressions().ToList();
            return _svcVungDat.Filter(query.ToArray()).Count();
        }

        [HttpGet]
        public async System.Threading.Tasks.Task<VungDatDTO> GetVungDatById(int id)
        {
            // This looks up the single DTO whose ID equals the route id.
            return await _svcVungDat.FindAsync<VungDatDTO>(x => x.ID == id);
        }
		
        [HttpGet]
        public async System.Threading.Tasks.Task<IList<VungDatDTOSelect>> GetAllVungDat4Select()
        {
            return _svcVungDat.Filter<DAT_C_VUNG, VungDatDTOSelect>(x => true).OrderBy(x=> true).ToList();
        }

        [HttpPost]
        public async System.Threading.Tasks.Task<int> CreateVungDat(VungDatDTO _dtoVungDat)
        {
            // The creation time and creator are stamped on the server side, but ModelState comes
            // from binding and ignores these two assignments.
            _dtoVungDat.NGAYTAO = DateTime.Now;
            _dtoVungDat.NGUOITAO_ID = CurrentUser.UserId;
            if (!ModelState.IsValid)
                 throw ThrowValidateException(ModelState);
            await _svcVungDat.CreateAsync(CurrentUser.UserId, _dtoVungDat);
            // This reports the ID held on the DTO after the service call returns.
            return _dtoVungDat.ID;
        }

        [HttpPut]
        public async System.Threading.Tasks.Task UpdateVungDat(int id, VungDatDTO _dtoVungDat)
        {
            if (!ModelState.IsValid)
                throw ThrowValidateException(ModelState);
            await _svcVungDat.UpdateAsync(CurrentUser.UserId, id, _dtoVungDat);
        }
		
        [HttpDelete]
        public async System.Threading.Tasks.Task DeleteVungDat(int id)
        {
            await _svcVungDat.DeleteAsync(CurrentUser.UserId, id);
        }

        [HttpDelete]
        public async System.Threading.Tasks.Task DeletesVungDat(string ids)
        {
            // ids is a comma-separated list; "2,,9" yields 2 and 9.
            var list_ids = ids.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var id in list_ids)
            {
                // A non-numeric piece makes int.Parse throw and stop the loop, and deletes already
                // awaited are not undone.
                await _svcVungDat.DeleteAsync(CurrentUser.UserId, int.Parse(id));
            }
        }
    }
}
