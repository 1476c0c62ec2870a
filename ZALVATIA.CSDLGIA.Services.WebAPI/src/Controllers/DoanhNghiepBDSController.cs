/*
 * Exposes C_DOANHNGHIEP_BDS records over HTTP, with every action forwarding to
 * IServiceDoanhNghiepBDS. Search and paging requests become expressions over DoanhNghiepBDSDTO,
 * while create, update and delete also give the service the current user's id from BaseController.
 * The only state is the two fields set once in the constructor.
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
    public class DoanhNghiepBDSController : BaseController
    {
        private readonly IServiceDoanhNghiepBDS _svcDoanhNghiepBDS;
		private UnitOfWork _unitOfWork;
        /// <summary>
        /// Both arguments come from the caller, and the repository gets a new UnitOfWork of its
        /// own.
        /// </summary>
        public DoanhNghiepBDSController(IServiceDoanhNghiepBDS svcDoanhNghiepBDS, IRepository<int> repository)
        {
            _svcDoanhNghiepBDS = svcDoanhNghiepBDS;
			_unitOfWork = new UnitOfWork(repository);
        }

        [HttpPost]
        public async System.Threading.Tasks.Task<PagingResult<DoanhNghiepBDSDTO>> GetAllDoanhNghiepBDS(PagingParams<ADVSearchDoanhNghiepBDS, C_DOANHNGHIEP_BDS, DoanhNghiepBDSDTO> pagingParams)
        {
            // The paging params name the search type, entity and DTO, and they are converted
            // before GetPaged runs.
            return _svcDoanhNghiepBDS.GetPaged(pagingParams.ToDtoPagingParams());
        }

        [HttpPost]
        public int GetTotalDoanhNghiepBDS(Predicate<ADVSearchDoanhNghiepBDS, DoanhNghiepBDSDTO> predicate)
        {
            // The search predicate is expanded into DTO lambdas, and the count of rows Filter
            // yields for them is the whole response.
            List<Expression<Func<DoanhNghiepBDSDTO, bool>>> query = predicate.GetLambdaExpressions().ToList();
            return _svcDoanhNghiepBDS.Filter(query.ToArray()).Count();
        }

        [HttpGet]
        public async System.Threading.Tasks.Task<DoanhNghiepBDSDTO> GetDoanhNghiepBDSById(int id)
        {
            return await _svcDoanhNghiepBDS.FindAsync<DoanhNghiepBDSDTO>(x => x.ID == id);
        }
		
        [HttpGet]
        public async System.Threading.Tasks.Task<IList<DoanhNghiepBDSDTOSelect>> GetAllDoanhNghiepBDS4Select()
        {
            return _svcDoanhNghiepBDS.Filter<C_DOANHNGHIEP_BDS, DoanhNghiepBDSDTOSelect>(x => true).OrderBy(x=> true).ToList();
        }

        [HttpPost]
        public async System.Threading.Tasks.Task<int> CreateDoanhNghiepBDS(DoanhNghiepBDSDTO _dtoDoanhNghiepBDS)
        {
            // NGAYTAO takes the server's local time and NGUOITAO_ID the caller's id, overwriting
            // anything the client sent.
            _dtoDoanhNghiepBDS.NGAYTAO = DateTime.Now;
            _dtoDoanhNghiepBDS.NGUOITAO_ID = CurrentUser.UserId;
            // A failed binding or validation check throws here before the service is reached, so
            // nothing is written.
            if (!ModelState.IsValid)
                 throw ThrowValidateException(ModelState);
            await _svcDoanhNghiepBDS.CreateAsync(CurrentUser.UserId, _dtoDoanhNghiepBDS);
            // This returns the DTO's ID as it stands once CreateAsync has completed.
            return _dtoDoanhNghiepBDS.ID;
        }

        [HttpPut]
        public async System.Threading.Tasks.Task UpdateDoanhNghiepBDS(int id, DoanhNghiepBDSDTO _dtoDoanhNghiepBDS)
        {
            if (!ModelState.IsValid)
                throw ThrowValidateException(ModelState);
            // The key comes from the route id, and the body supplies the new values.
            await _svcDoanhNghiepBDS.UpdateAsync(CurrentUser.UserId, id, _dtoDoanhNghiepBDS);
        }
		
        [HttpDelete]
        public async System.Threading.Tasks.Task DeleteDoanhNghiepBDS(int id)
        {
            await _svcDoanhNghiepBDS.DeleteAsync(CurrentUser.UserId, id);
        }

        [HttpDelete]
        public async System.Threading.Tasks.Task DeletesDoanhNghiepBDS(string ids)
        {
            // Pieces are split on commas only, and empty ones are removed; int.Parse accepts the
            // surrounding spaces in "4, 7".
            var list_ids = ids.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var id in list_ids)
            {
                // Each delete finishes before the next starts, so a bad id part way through leaves
                // the earlier ones deleted.
                await _svcDoanhNghiepBDS.DeleteAsync(CurrentUser.UserId, int.Parse(id));
            }
        }
    }
}
