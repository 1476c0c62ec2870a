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
    /// Loại công trình
    /// </summary>
    [CustomAuthorize()]
    public class LoaiCongTrinhKCHTController : BaseController
    {
        /// <summary>
        /// Resolved by the container for each request; all reads and writes in this controller go
        /// through this service.
        /// </summary>
        private readonly IServiceLoaiCongTrinhKCHT _svcLoaiCongTrinhKCHT;
        private UnitOfWork _unitOfWork;

        public LoaiCongTrinhKCHTController(IServiceLoaiCongTrinhKCHT svcLoaiCongTrinhKCHT, IRepository<int> repository)
        {
            _svcLoaiCongTrinhKCHT = svcLoaiCongTrinhKCHT;
            // The unit of work wraps the injected repository. No action in this controller uses
            // it.
            _unitOfWork = new UnitOfWork(repository);
        }

        /// <summary>
        /// Get paging LoaiCongTrinhKCHT
        /// </summary>
        /// <param name="pagingParams">Params</param>
        /// <returns></returns>
        /// <response code="500">Internal Server Error!</response>    
        /// <response code="401">Unauthorized!</response>    
        /// <response code="400">Bad Request: Inputed data is not valid!</response> 
        [HttpPost]
        public async Task<PagingResult<LoaiCongTrinhKCHTDTO>> GetAllLoaiCongTrinhKCHT(PagingParams<ADVSearchLoaiCongTrinhKCHT, CTKC_C_LOAI_CONGTRINH, LoaiCongTrinhKCHTDTO> pagingParams)
        {
            // The paging parameters are converted to DTO form before the service applies filter,
            // sort and page.
            return _svcLoaiCongTrinhKCHT.GetPaged(pagingParams.ToDtoPagingParams());
        }

        /// <summary>
        /// GetTotalLoaiCongTrinhKCHT
        /// </summary>
        /// <param name="predicate">Điều kiện Filter</param>
        /// <returns></returns>
        /// <response code="500">Internal Server Error!</response>    
        /// <response code="401">Unauthorized!</response>    
        /// <response code="400">Bad Request: Inputed data is not valid!</response> 
        [HttpPost]
        public int GetTotalLoaiCongTrinhKCHT(Predicate<ADVSearchLoaiCongTrinhKCHT, LoaiCongTrinhKCHTDTO> predicate)
        {
            // Each search field that is set becomes one expression. With none set, the count
            // covers the whole table.
            var lstExpressions = predicate.GetLambdaExpressions().ToList();
            return _svcLoaiCongTrinhKCHT.Filter(lstExpressions.ToArray()).Count();
        }

        /// <summary>
        /// Get LoaiCongTrinhKCHT By Id
        /// </summary>
        /// <param name="id">LoaiCongTrinhKCHT Id</param>
        /// <returns></returns>
        /// <response code="500">Internal Server Error!</response>    
        /// <response code="401">Unauthorized!</response>    
        /// <response code="400">Bad Request: Inputed data is not valid!</response> 
        [HttpGet]
        public async Task<LoaiCongTrinhKCHTDTO> GetLoaiCongTrinhKCHTById(int id)
        {
            // Returns the service result as it comes, which may be null for an unknown ID.
            return await _svcLoaiCongTrinhKCHT.FindAsync<LoaiCongTrinhKCHTDTO>(x => x.ID == id);
        }
        [HttpGet]
        public async Task<IList<LoaiCongTrinhKCHTDTOSelect>> GetAllLoaiCongTrinhKCHT4Select()
        {
            // The constant sort key leaves the selection list in no defined order, and every row
            // is returned.
            return (_svcLoaiCongTrinhKCHT.Filter<CTKC_C_LOAI_CONGTRINH, LoaiCongTrinhKCHTDTOSelect>(x => true).OrderBy(x => true)).ToList();
        }

        /// <summary>
        /// CreateLoaiCongTrinhKCHT
        /// </summary>
        /// <param name="_dtoLoaiCongTrinhKCHT"></param>
        /// <returns></returns>
        /// <response code="500">Internal Server Error!</response>    
        /// <response code="401">Unauthorized!</response>    
        /// <response code="400">Bad Request: Inputed data is not valid!</response> 
        [HttpPost]
        public async Task<int> CreateLoaiCongTrinhKCHT(LoaiCongTrinhKCHTDTO _dtoLoaiCongTrinhKCHT)
        {
            // The server sets the creation time and creator, replacing any values sent by the
            // client, before the model state is checked.
            _dtoLoaiCongTrinhKCHT.NGAYTAO = System.DateTime.Now;
            _dtoLoaiCongTrinhKCHT.NGUOITAO_ID = CurrentUser.UserId;
            if (!ModelState.IsValid) throw ThrowValidateException(ModelState);
            await _svcLoaiCongTrinhKCHT.CreateAsync(CurrentUser.UserId, _dtoLoaiCongTrinhKCHT);
            // The new ID is whatever the service has written back into the DTO after the create.
            return _dtoLoaiCongTrinhKCHT.ID;
        }

        /// <summary>
        /// UpdateLoaiCongTrinhKCHT
        /// </summary>
        /// <param name="id"></param>
        /// <param name="_dtoLoaiCongTrinhKCHT"></param>
        /// <returns></returns>
        /// <response code="500">Internal Server Error!</response>    
        /// <response code="401">Unauthorized!</response>    
        /// <response code="400">Bad Request: Inputed data is not valid!</response> 
        [HttpPut]
        public async Task UpdateLoaiCongTrinhKCHT(int id, LoaiCongTrinhKCHTDTO _dtoLoaiCongTrinhKCHT)
        {
            if (!ModelState.IsValid) throw ThrowValidateException(ModelState);
            // The row to update is chosen by the id parameter, which is separate from the body.
            await _svcLoaiCongTrinhKCHT.UpdateAsync(CurrentUser.UserId, id, _dtoLoaiCongTrinhKCHT);
        }

        /// <summary>
        /// Delete LoaiCongTrinhKCHT
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        /// <response code="500">Internal Server Error!</response>    
        /// <response code="401">Unauthorized!</response>    
        /// <response code="400">Bad Request: Inputed data is not valid!</response> 
        [HttpDelete]
        public async Task DeleteLoaiCongTrinhKCHT(int id)
        {
            await _svcLoaiCongTrinhKCHT.DeleteAsync(CurrentUser.UserId, id);
        }

        [HttpDelete]
        public async Task DeletesLoaiCongTrinhKCHT(string ids)
        {
            // Empty entries are dropped, so a trailing comma is harmless. A null ids throws.
            var lstIds = ids.Split(new string[] { "," }, System.StringSplitOptions.RemoveEmptyEntries);
            foreach (var item in lstIds)
            {
                // Each id is deleted separately. If one entry fails to parse or fails to delete,
                // the loop stops and earlier deletes stay in place.
                await _svcLoaiCongTrinhKCHT.DeleteAsync(CurrentUser.UserId, int.Parse(item));
            }
        }
    }
}
