using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.CSDLGIA.Services.Base;
using ZALVATIA.CSDLGIA.Services.WebAPI.Authorization;
using ZALVATIA.CSDLGIA.Services.WebAPI.Base;
using ZALVATIA.CSDLGIA.Services.WebAPI.Models;
using ZALVATIA.Utils.Repository;
using System.Linq;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Net.Http;
using System.Web.Http;
using AutoMapper;
using System;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Controllers
{
    /// <summary>
    /// Đơn vị tính
    /// </summary>
    [CustomAuthorize()]
    public class DonViTinhController : BaseController
    {
        /// <summary>
        /// Resolved by the container for each request; all reads and writes in this controller go
        /// through this service.
        /// </summary>
        private readonly IServiceDonViTinh _svcDonViTinh;
        private UnitOfWork _unitOfWork;

        public DonViTinhController(IServiceDonViTinh svcDonViTinh, IRepository<int> repository)
        {
            _svcDonViTinh = svcDonViTinh;
            // The unit of work wraps the injected repository. No action in this controller uses
            // it.
            _unitOfWork = new UnitOfWork(repository);
        }

        /// <summary>
        /// Get paging DonViTinh
        /// </summary>
        /// <param name="pagingParams">Params</param>
        /// <returns></returns>
        /// <response code="500">Internal Server Error!</response>    
        /// <response code="401">Unauthorized!</response>    
        /// <response code="400">Bad Request: Inputed data is not valid!</response> 
        [HttpPost]
        public async Task<PagingResult<DonViTinhDTO>> GetAllDonViTinh(PagingParams<ADVSearchDonViTinh, C_DON_VI_TINH, DonViTinhDTO> pagingParams)
        {
            // The paging parameters are converted to DTO form before the service pages the
            // results.
            return _svcDonViTinh.GetPaged(pagingParams.ToDtoPagingParams());
        }

        /// <summary>
        /// GetTotalDonViTinh
        /// </summary>
        /// <param name="predicate">Điều kiện Filter</param>
        /// <returns></returns>
        /// <response code="500">Internal Server Error!</response>    
        /// <response code="401">Unauthorized!</response>    
        /// <response code="400">Bad Request: Inputed data is not valid!</response> 
        [HttpPost]
        public int GetTotalDonViTinh(Predicate<ADVSearchDonViTinh, DonViTinhDTO> predicate)
        {
            // Each search field that is set becomes one expression. An empty filter counts every
            // unit.
            var lstExpressions = predicate.GetLambdaExpressions().ToList();
            return _svcDonViTinh.Filter(lstExpressions.ToArray()).Count();
        }

        /// <summary>
        /// Get DonViTinh By Id
        /// </summary>
        /// <param name="id">DonViTinh Id</param>
        /// <returns></returns>
        /// <response code="500">Internal Server Error!</response>    
        /// <response code="401">Unauthorized!</response>    
        /// <response code="400">Bad Request: Inputed data is not valid!</response> 
        [HttpGet]
        public async Task<DonViTinhDTO> GetDonViTinhById(int id)
        {
            // Unlike the other reference lists, this DTO's key property is Id.
            return await _svcDonViTinh.FindAsync<DonViTinhDTO>(x => x.Id == id);
        }

        /// <summary>
        /// AllowAnonymous overrides the class-level CustomAuthorize, so this list can be read
        /// without logging in.
        /// </summary>
        [HttpGet]
        [AllowAnonymous]
        public async Task<IList<DonViTinhDTOSelect>> GetAllDonViTinh4Select()
        {
            // Only rows with TRANG_THAI equal to 1 are listed. The constant sort key leaves their
            // order undefined.
            return (_svcDonViTinh.Filter<C_DON_VI_TINH, DonViTinhDTOSelect>(x => x.TRANG_THAI == 1).OrderBy(x => true)).ToList();
        }

        /// <summary>
        /// CreateDonViTinh
        /// </summary>
        /// <param name="_dtoDonViTinh"></param>
        /// <returns></returns>
        /// <response code="500">Internal Server Error!</response>    
        /// <response code="401">Unauthorized!</response>    
        /// <response code="400">Bad Request: Inputed data is not valid!</response> 
        [HttpPost]
        public async Task<int> CreateDonViTinh(DonViTinhDTO _dtoDonViTinh)
        {
            // The creation time and creator are always set by the server, before validation.
            _dtoDonViTinh.NGAYTAO = System.DateTime.Now;
            _dtoDonViTinh.NGUOITAO_ID = CurrentUser.UserId;
            if (!ModelState.IsValid) throw ThrowValidateException(ModelState);
            try
            {
                await _svcDonViTinh.CreateAsync(CurrentUser.UserId, _dtoDonViTinh);

            }
            catch (Exception ex)
            {
                // Rethrowing with "throw ex" resets the exception's stack trace to this line.
                throw ex;
            }
            // The new Id is read back from the DTO after CreateAsync has run.
            return _dtoDonViTinh.Id;
        }

        /// <summary>
        /// UpdateDonViTinh
        /// </summary>
        /// <param name="id"></param>
        /// <param name="_dtoDonViTinh"></param>
        /// <returns></returns>
        /// <response code="500">Internal Server Error!</response>    
        /// <response code="401">Unauthorized!</response>    
        /// <response code="400">Bad Request: Inputed data is not valid!</response> 
        [HttpPut]
        public async Task UpdateDonViTinh(int id, DonViTinhDTO _dtoDonViTinh)
        {
            if (!ModelState.IsValid) throw ThrowValidateException(ModelState);
            await _svcDonViTinh.UpdateAsync(CurrentUser.UserId, id, _dtoDonViTinh);
        }

        /// <summary>
        /// Delete DonViTinh
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        /// <response code="500">Internal Server Error!</response>    
        /// <response code="401">Unauthorized!</response>    
        /// <response code="400">Bad Request: Inputed data is not valid!</response> 
        [HttpDelete]
        public async Task DeleteDonViTinh(int id)
        {
            await _svcDonViTinh.DeleteAsync(CurrentUser.UserId, id);
        }

        [HttpDelete]
        public async Task DeletesDonViTinh(string ids)
        {
            var lstIds = ids.Split(new string[] { "," }, System.StringSplitOptions.RemoveEmptyEntries);
            foreach (var item in lstIds)
            {
                // Ids are deleted one by one with no shared transaction, so a bad entry stops the
                // loop partway through.
                await _svcDonViTinh.DeleteAsync(CurrentUser.UserId, int.Parse(item));
            }
        }
        [HttpGet]
        public bool CheckDublicate(string ma)
        {
            // Returns the service's answer for the given unit code. This action does not check
            // whether ma is null or empty.
            return _svcDonViTinh.CheckDublicate(ma);
        }
    }
}
