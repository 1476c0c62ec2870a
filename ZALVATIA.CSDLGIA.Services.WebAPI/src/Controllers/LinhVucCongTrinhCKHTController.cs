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

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Controllers
{
    /// <summary>
    /// Lĩnh vực công trình
    /// </summary>
    [CustomAuthorize()]
    public class LinhVucCongTrinhCKHTController : BaseController
    {
        /// <summary>
        /// Resolved by the container for each request; all reads and writes in this controller go
        /// through this service.
        /// </summary>
        private readonly IServiceLinhVucCongTrinhCKHT _svcLinhVucCongTrinhCKHT;
        private UnitOfWork _unitOfWork;

        public LinhVucCongTrinhCKHTController(IServiceLinhVucCongTrinhCKHT svcLinhVucCongTrinhCKHT, IRepository<int> repository)
        {
            _svcLinhVucCongTrinhCKHT = svcLinhVucCongTrinhCKHT;
            // The unit of work wraps the injected repository. No action in this controller uses
            // it.
            _unitOfWork = new UnitOfWork(repository);
        }

        /// <summary>
        /// Get paging LinhVucCongTrinhCKHT
        /// </summary>
        /// <param name="pagingParams">Params</param>
        /// <returns></returns>
        /// <response code="500">Internal Server Error!</response>    
        /// <response code="401">Unauthorized!</response>    
        /// <response code="400">Bad Request: Inputed data is not valid!</response> 
        [HttpPost]
        public async Task<PagingResult<LinhVucCongTrinhCKHTDTO>> GetAllLinhVucCongTrinhCKHT(PagingParams<ADVSearchLinhVucCongTrinhCKHT, C_LINHVUC_CTKC, LinhVucCongTrinhCKHTDTO> pagingParams)
        {
            // The paging parameters are converted to DTO form before the service applies filter,
            // sort and page, so the result is built from the DTO type.
            return _svcLinhVucCongTrinhCKHT.GetPaged(pagingParams.ToDtoPagingParams());
        }

        /// <summary>
        /// GetTotalLinhVucCongTrinhCKHT
        /// </summary>
        /// <param name="predicate">Điều kiện Filter</param>
        /// <returns></returns>
        /// <response code="500">Internal Server Error!</response>    
        /// <response code="401">Unauthorized!</response>    
        /// <response code="400">Bad Request: Inputed data is not valid!</response> 
        [HttpPost]
        public int GetTotalLinhVucCongTrinhCKHT(Predicate<ADVSearchLinhVucCongTrinhCKHT, LinhVucCongTrinhCKHTDTO> predicate)
        {
            // Each search field that is set becomes one lambda expression, and the service
            // combines them. An empty predicate gives no expressions, so every row is counted.
            var lstExpressions = predicate.GetLambdaExpressions().ToList();
            return _svcLinhVucCongTrinhCKHT.Filter(lstExpressions.ToArray()).Count();
        }

        /// <summary>
        /// Get LinhVucCongTrinhCKHT By Id
        /// </summary>
        /// <param name="id">LinhVucCongTrinhCKHT Id</param>
        /// <returns></returns>
        /// <response code="500">Internal Server Error!</response>    
        /// <response code="401">Unauthorized!</response>    
        /// <response code="400">Bad Request: Inputed data is not valid!</response> 
        [HttpGet]
        public async Task<LinhVucCongTrinhCKHTDTO> GetLinhVucCongTrinhCKHTById(int id)
        {
            // Returns the service result as it comes, which may be null when no entry has this ID.
            return await _svcLinhVucCongTrinhCKHT.FindAsync<LinhVucCongTrinhCKHTDTO>(x => x.ID == id);
        }
        [HttpGet]
        public async Task<IList<LinhVucCongTrinhCKHTDTOSelect>> GetAllLinhVucCongTrinhCKHT4Select()
        {
            // OrderBy(x => true) gives every row the same key, so the list comes back in no
            // defined order.
            return (_svcLinhVucCongTrinhCKHT.Filter<C_LINHVUC_CTKC, LinhVucCongTrinhCKHTDTOSelect>(x => true).OrderBy(x => true)).ToList();
        }

        /// <summary>
        /// CreateLinhVucCongTrinhCKHT
        /// </summary>
        /// <param name="_dtoLinhVucCongTrinhCKHT"></param>
        /// <returns></returns>
        /// <response code="500">Internal Server Error!</response>    
        /// <response code="401">Unauthorized!</response>    
        /// <response code="400">Bad Request: Inputed data is not valid!</response> 
        [HttpPost]
        public async Task<int> CreateLinhVucCongTrinhCKHT(LinhVucCongTrinhCKHTDTO _dtoLinhVucCongTrinhCKHT)
        {
            // The creation time and creator are set on the server before validation, so values
            // sent by the client for these fields are overwritten.
            _dtoLinhVucCongTrinhCKHT.NGAYTAO = System.DateTime.Now;
            _dtoLinhVucCongTrinhCKHT.NGUOITAO_ID = CurrentUser.UserId;
            // The model state reflects binding done before the action ran, so setting the fields
            // above cannot clear errors already recorded for them.
            if (!ModelState.IsValid) throw ThrowValidateException(ModelState);
            await _svcLinhVucCongTrinhCKHT.CreateAsync(CurrentUser.UserId, _dtoLinhVucCongTrinhCKHT);
            // The ID is read after CreateAsync and is expected to be filled in by the service.
            // Otherwise the DTO's default value is returned.
            return _dtoLinhVucCongTrinhCKHT.ID;
        }

        /// <summary>
        /// UpdateLinhVucCongTrinhCKHT
        /// </summary>
        /// <param name="id"></param>
        /// <param name="_dtoLinhVucCongTrinhCKHT"></param>
        /// <returns></returns>
        /// <response code="500">Internal Server Error!</response>    
        /// <response code="401">Unauthorized!</response>    
        /// <response code="400">Bad Request: Inputed data is not valid!</response> 
        [HttpPut]
        public async Task UpdateLinhVucCongTrinhCKHT(int id, LinhVucCongTrinhCKHTDTO _dtoLinhVucCongTrinhCKHT)
        {
            if (!ModelState.IsValid) throw ThrowValidateException(ModelState);
            // The id comes from the route or query, not from the body, so the service receives
            // both and the body's ID is not used to choose the row.
            await _svcLinhVucCongTrinhCKHT.UpdateAsync(CurrentUser.UserId, id, _dtoLinhVucCongTrinhCKHT);
        }

        /// <summary>
        /// Delete LinhVucCongTrinhCKHT
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        /// <response code="500">Internal Server Error!</response>    
        /// <response code="401">Unauthorized!</response>    
        /// <response code="400">Bad Request: Inputed data is not valid!</response> 
        [HttpDelete]
        public async Task DeleteLinhVucCongTrinhCKHT(int id)
        {
            await _svcLinhVucCongTrinhCKHT.DeleteAsync(CurrentUser.UserId, id);
        }

        [HttpDelete]
        public async Task DeletesLinhVucCongTrinhCKHT(string ids)
        {
            // Empty pieces are dropped, so "1,,2," deletes 1 and 2. A null ids throws before
            // anything is deleted.
            var lstIds = ids.Split(new string[] { "," }, System.StringSplitOptions.RemoveEmptyEntries);
            foreach (var item in lstIds)
            {
                // Deletes run one at a time with no shared transaction. A non-numeric or padded
                // piece makes int.Parse throw, and ids already deleted stay deleted.
                await _svcLinhVucCongTrinhCKHT.DeleteAsync(CurrentUser.UserId, int.Parse(item));
            }
        }
    }
}
