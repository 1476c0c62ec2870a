/*
 * Serves create, read, update, delete and lookup endpoints for road types (C_LOAI_DUONG), which
 * are keyed by an integer LOAI_DUONG_ID, through the injected IServiceLoaiDuong. Writes check
 * ModelState first and pass CurrentUser.UserId to the service, and create also stamps NGAY_TAO and
 * NGUOI_TAO. It follows the same layout as the service type controller and adds a duplicate-code
 * check.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.CSDLGIA.Services.Base;
using ZALVATIA.CSDLGIA.Services.WebAPI.Authorization;
using ZALVATIA.CSDLGIA.Services.WebAPI.Base;
using ZALVATIA.CSDLGIA.Services.WebAPI.Models;
using ZALVATIA.TSNNTT.Data.Context;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Base;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Http;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Controllers
{
    [CustomAuthorize()]
    public class LoaiDuongController : BaseController
    {
        private readonly IServiceLoaiDuong _svcLoaiDuong;
        private UnitOfWork _unitOfWork;
        public LoaiDuongController( IServiceLoaiDuong svcLoaiDuong, IRepository<int> repository)
        {
            this._svcLoaiDuong = svcLoaiDuong;
            _unitOfWork = new UnitOfWork(repository);
        }
            
        [System.Web.Http.HttpPost]
        public async Task<PagingResult<LoaiDuongDTO>> GetAllLoaiDuong(PagingParams<ADVSearchLoaiDuong, C_LOAI_DUONG, LoaiDuongDTO> pagingParams)
        {
            return _svcLoaiDuong.GetPaged<LoaiDuongDTO>(pagingParams.ToDtoPagingParams());
        }

        /// <summary>
        /// Builds lambda expressions from the posted search and counts the rows Filter returns for
        /// them.
        /// </summary>
        [System.Web.Http.HttpPost]
        public int GetTotalLoaiDuong(Predicate<ADVSearchLoaiDuong, LoaiDuongDTO> predicate)
        {
            var predicates = predicate.GetLambdaExpressions().ToList();
            return _svcLoaiDuong.Filter(predicates.ToArray()).Count();
        }

        [System.Web.Http.HttpGet]
        public async Task<LoaiDuongDTO>GetLoaiDuongById(int id)
        {
            return await _svcLoaiDuong.FindAsync<LoaiDuongDTO>(x => x.LOAI_DUONG_ID == id);
        }
        /// <summary>
        /// Returns every road type with no filter. The constant sort key sets no order.
        /// </summary>
        [System.Web.Http.HttpGet]
        public async Task<IList<LoaiDuongDTOSelect>> GetAllLoaiDuong4Select()
        {
            return _svcLoaiDuong.Filter<C_LOAI_DUONG, LoaiDuongDTOSelect>(x => true).OrderBy(x => true).ToList();
        }
        /// <summary>
        /// Rejects an invalid body, then stamps the creation time and creator. It returns
        /// LOAI_DUONG_ID as read from the DTO after CreateAsync.
        /// </summary>
        [System.Web.Http.HttpPost]
        public async Task<int> CreateLoaiDuong(LoaiDuongDTO _dtoLoaiDuong)
        {
            if (!ModelState.IsValid)
            {
                throw ThrowValidateException(ModelState);
            }            
            _dtoLoaiDuong.NGAY_TAO = DateTime.Now;                               
            _dtoLoaiDuong.NGUOI_TAO = CurrentUser.UserId;
            await _svcLoaiDuong.CreateAsync<LoaiDuongDTO>(CurrentUser.UserId, _dtoLoaiDuong);
            return _dtoLoaiDuong.LOAI_DUONG_ID;
        }
        [System.Web.Http.HttpPut]
        public async Task UpdateLoaiDuong(int id,LoaiDuongDTO _dtoLoaiDuong)
        { 
            if (!ModelState.IsValid)
            {
                throw ThrowValidateException(ModelState);
            }
            await _svcLoaiDuong.UpdateAsync<LoaiDuongDTO>(CurrentUser.UserId, id, _dtoLoaiDuong);
        
        }
        [System.Web.Http.HttpDelete]
        public async Task DeleteLoaiDuong(int id)
        {
            await _svcLoaiDuong.DeleteAsync<int>(CurrentUser.UserId, id);
        }
        /// <summary>
        /// The ids arrive as one comma-separated string. Empty pieces are dropped and each piece
        /// goes through int.Parse, so "3,,x" deletes 3 before int.Parse throws FormatException on
        /// "x".
        /// </summary>
        [System.Web.Http.HttpDelete]
        public async Task DeletesLoaiDuong(string ids)
        {
            var arrId = ids.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var id in arrId)
            {
                await _svcLoaiDuong.DeleteAsync<int>(CurrentUser.UserId, int.Parse(id));
            }
        }        
        /// <summary>
        /// Passes the code ma to the service's duplicate check and returns its boolean unchanged.
        /// </summary>
        [System.Web.Http.HttpGet]
        public bool CheckDublicate(string ma)
        {
            return _svcLoaiDuong.CheckDublicate(ma);
        }
    }
}
