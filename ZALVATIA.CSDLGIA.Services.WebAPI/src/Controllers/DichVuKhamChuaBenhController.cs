/*
 * Provides create, read, update and delete endpoints for medical examination service records
 * (C_DICHVU_KHAMCHUABENH) under api/DichVuKhamChuaBenh, with every action gated by
 * CustomAuthorize. Each action hands its work to the injected IServiceDichVuKhamChuaBenh. The
 * controller's own part is converting request shapes into service calls: paging parameters, search
 * predicates and comma-separated id lists. Every write passes CurrentUser.UserId to the service.
 * Create and update stop on an invalid ModelState before the service is reached.
 */
using DryIoc.WebApi;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.CSDLGIA.Services.WebAPI.Base;
using ZALVATIA.CSDLGIA.Services.WebAPI.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Http;
using ZALVATIA.Utils.Repository;
using ZALVATIA.CSDLGIA.Services.WebAPI.Authorization;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Controllers
{
    [CustomAuthorize]
    [RoutePrefix("api/DichVuKhamChuaBenh")]
    public class DichVuKhamChuaBenhController : BaseController
    {
        /// <summary>
        /// Service that every endpoint in this controller delegates to.
        /// </summary>
        private readonly IServiceDichVuKhamChuaBenh _svcDichVuKhamChuaBenh;
        private readonly Services.Base.UnitOfWork _unitOfWork = null;
        public DichVuKhamChuaBenhController(IServiceDichVuKhamChuaBenh svcDichVuKhamChuaBenh, IRepository<int> repository)
        {
            _svcDichVuKhamChuaBenh = svcDichVuKhamChuaBenh;
            // Built once per controller instance from the repository supplied by the container.
            _unitOfWork = new Services.Base.UnitOfWork(repository);
        }

        [HttpPost]
        [Route("GetAllDichVuKhamChuaBenh", Name = "GetAllDichVuKhamChuaBenh")]
        public async Task<PagingResult<DichVuKhamChuaBenhDTO>> GetAllDichVuKhamChuaBenh(PagingParams<ADVSearchDichVuKhamChuaBenh, C_DICHVU_KHAMCHUABENH, DichVuKhamChuaBenhDTO> pagingParams)
        {
            // The paging request is converted to DTO-level parameters, and the service runs the
            // paged query; its result is returned directly without an await.
            return _svcDichVuKhamChuaBenh.GetPaged<DichVuKhamChuaBenhDTO>(pagingParams.ToDtoPagingParams());
        }

        [HttpPost]
        [Route("GetTotalDichVuKhamChuaBenh", Name = "GetTotalDichVuKhamChuaBenh")]
        public int GetTotalDichVuKhamChuaBenh(Predicate<ADVSearchDichVuKhamChuaBenh, DichVuKhamChuaBenhDTO> predicate)
        {
            // Each search field of the predicate becomes a lambda expression, and all of them go
            // to Filter together.
            var lstExp = predicate.GetLambdaExpressions().ToList();
            // Counts over the same DTO type that GetAllDichVuKhamChuaBenh pages.
            return _svcDichVuKhamChuaBenh.Filter<DichVuKhamChuaBenhDTO>(lstExp.ToArray()).Count();
        }

        [HttpGet]
        [Route("GetDichVuKhamChuaBenhById", Name = "GetDichVuKhamChuaBenhById")]
        public async Task<DichVuKhamChuaBenhDTO> GetDichVuKhamChuaBenhById(int id)
        {
            // Matches on the primary key ID.
            return await _svcDichVuKhamChuaBenh.FindAsync<DichVuKhamChuaBenhDTO>(x => x.ID == id);
        }
        [HttpGet]
        [Route("GetAllDichVuKhamChuaBenh4Select", Name = "GetAllDichVuKhamChuaBenh4Select")]
        public async Task<IList<DichVuKhamChuaBenhDTOSelect>> GetAllDichVuKhamChuaBenh4Select()
        {
            // The x => true condition selects every row, and each row is projected to the
            // lightweight Select DTO for dropdowns.
            return _svcDichVuKhamChuaBenh.Filter<C_DICHVU_KHAMCHUABENH, DichVuKhamChuaBenhDTOSelect>(x => true).OrderBy(x => true).ToList();
        }
        [HttpPost]
        [Route("CreateDichVuKhamChuaBenh", Name = "CreateDichVuKhamChuaBenh")]
        public async Task<int> CreateDichVuKhamChuaBenh(DichVuKhamChuaBenhDTO _dtoDichVuKhamChuaBenh)
        {
            // Validation runs first, so the timestamps below are never set on a rejected model.
            if (!ModelState.IsValid)
            {
                //Refresh validation errors on model
                throw ThrowValidateException(ModelState);
            }
            // Creation time and creator are set on the server and overwrite any values the client
            // sent.
            _dtoDichVuKhamChuaBenh.NGAY_TAO = DateTime.Now;
            _dtoDichVuKhamChuaBenh.NGUOI_TAO = CurrentUser.UserId;
            
            await _svcDichVuKhamChuaBenh.CreateAsync<DichVuKhamChuaBenhDTO>(CurrentUser.UserId,_dtoDichVuKhamChuaBenh);

            // The ID is read from the DTO only after CreateAsync has completed.
            return _dtoDichVuKhamChuaBenh.ID;
        }

        [HttpPut]
        [Route("UpdateDichVuKhamChuaBenh", Name = "UpdateDichVuKhamChuaBenh")]
        public async Task UpdateDichVuKhamChuaBenh(int id, DichVuKhamChuaBenhDTO _dtoDichVuKhamChuaBenh)
        {
            if (!ModelState.IsValid)
            {
                //Refresh validation errors on model
                throw ThrowValidateException(ModelState);
            }
            // The id comes from the query string, separately from the DTO body.
            await _svcDichVuKhamChuaBenh.UpdateAsync<DichVuKhamChuaBenhDTO>(CurrentUser.UserId, id, _dtoDichVuKhamChuaBenh);
        }

        [HttpDelete]
        [Route("DeleteDichVuKhamChuaBenh", Name = "DeleteDichVuKhamChuaBenh")]
        public async Task DeleteDichVuKhamChuaBenh(int id)
        {
            await _svcDichVuKhamChuaBenh.DeleteAsync<int>(CurrentUser.UserId, id);
        }

        [HttpDelete]
        [Route("DeletesDichVuKhamChuaBenh", Name = "DeletesDichVuKhamChuaBenh")]
        public async Task DeletesDichVuKhamChuaBenh(string ids)
        {
            // Empty entries are dropped, so "3,,7" becomes ["3","7"]; a null ids throws
            // NullReferenceException here.
            var arrId = ids.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var id in arrId)
            {
                // Deletes run one at a time in list order. A non-numeric entry makes Int32.Parse
                // throw, and the entries before it have already been deleted.
                await _svcDichVuKhamChuaBenh.DeleteAsync<int>(CurrentUser.UserId, Int32.Parse(id));
            }
        }

        [HttpGet]
        [Route("CheckDublicate", Name = "CheckDublicate")]
        public Boolean CheckDublicate(string ma)
        {
            // Checks whether the code ma is already in use.
            return _svcDichVuKhamChuaBenh.CheckDublicate(ma);
        }
    }
}
