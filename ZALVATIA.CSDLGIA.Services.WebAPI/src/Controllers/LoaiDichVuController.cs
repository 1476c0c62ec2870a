/*
 * Serves create, read, update, delete and lookup endpoints for service types (C_LOAI_DICHVU),
 * which are keyed by a string ID, through the injected IServiceLoaiDichVu. Create and update
 * reject an invalid ModelState before touching the service, and every write passes
 * CurrentUser.UserId along. The select endpoint filters on THEO_CAU_HINH, and a bulk delete walks
 * a comma-separated list of ids.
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
    public class LoaiDichVuController : BaseController
    {
        private readonly IServiceLoaiDichVu _svcLoaiDichVu;
        private UnitOfWork _unitOfWork;
        public LoaiDichVuController(IServiceLoaiDichVu svcLoaiDichVu, IRepository<int> repository)
        {
            this._svcLoaiDichVu = svcLoaiDichVu;
            _unitOfWork = new UnitOfWork(repository);
        }
            
        [System.Web.Http.HttpPost]
        public async Task<PagingResult<LoaiDichVuDTO>> GetAllLoaiDichVu(PagingParams<ADVSearchLoaiDichVu, C_LOAI_DICHVU, LoaiDichVuDTO> pagingParams)
        {
            return  _svcLoaiDichVu.GetPaged<LoaiDichVuDTO>(pagingParams.ToDtoPagingParams());
        }

        /// <summary>
        /// Turns the posted search into lambda expressions, hands them all to Filter and counts the
        /// rows it yields.
        /// </summary>
        [System.Web.Http.HttpPost]
        public int GetTotalC_LOAI_DICHVU(Predicate<ADVSearchLoaiDichVu, LoaiDichVuDTO> predicate)
        {
            var predicates = predicate.GetLambdaExpressions().ToList();
            return _svcLoaiDichVu.Filter(predicates.ToArray()).Count();
        }

        [System.Web.Http.HttpGet]
        public async Task<LoaiDichVuDTO>GetC_LOAI_DICHVUById(string id)
        {
            return await _svcLoaiDichVu.FindAsync<LoaiDichVuDTO>(x => x.ID == id);
        }
        /// <summary>
        /// A cauHinh of 1 keeps rows with THEO_CAU_HINH true and 2 keeps rows with false. Any other
        /// value, including the default 0, returns every row. The constant sort key sets no order.
        /// </summary>
        [System.Web.Http.HttpGet]
        public async Task<IList<LoaiDichVuDTOSelect>> GetAllLoaiDichVu4Select(int cauHinh = 0)
        {
            if (cauHinh == 1) { return _svcLoaiDichVu.Filter<C_LOAI_DICHVU, LoaiDichVuDTOSelect>(x => x.THEO_CAU_HINH == true).OrderBy(x => true).ToList();
            } else if (cauHinh == 2) {

                return _svcLoaiDichVu.Filter<C_LOAI_DICHVU, LoaiDichVuDTOSelect>(x => x.THEO_CAU_HINH == false).OrderBy(x => true).ToList();
            } else
            {
                return _svcLoaiDichVu.Filter<C_LOAI_DICHVU, LoaiDichVuDTOSelect>(x => true).OrderBy(x => true).ToList();
            }
        }
        [System.Web.Http.HttpPost]
        public async Task<string> CreateC_LOAI_DICHVU(LoaiDichVuDTO _dtoC_LOAI_DICHVU)
        {
            // Validation failures are thrown before the service sees the DTO, so a bad body never
            // reaches CreateAsync.
            if (!ModelState.IsValid)
            {
                throw ThrowValidateException(ModelState);
            }
            await _svcLoaiDichVu.CreateAsync<LoaiDichVuDTO>(CurrentUser.UserId, _dtoC_LOAI_DICHVU);
            return _dtoC_LOAI_DICHVU.ID;
        }
        [System.Web.Http.HttpPut]
        public async Task UpdateC_LOAI_DICHVU(string id,LoaiDichVuDTO _LoaiDichVuDTO)
        { 
            if (!ModelState.IsValid)
            {
                throw ThrowValidateException(ModelState);
            }
            // Here the key comes from the route id rather than from the DTO.
            await _svcLoaiDichVu.UpdateAsync<LoaiDichVuDTO>(CurrentUser.UserId, id, _LoaiDichVuDTO);
        
        }
        [System.Web.Http.HttpDelete]
        public async Task DeleteC_LOAI_DICHVU(string id)
        {
            await _svcLoaiDichVu.DeleteAsync<string>(CurrentUser.UserId, id);
        }
        [System.Web.Http.HttpDelete]
        public async Task DeletesC_LOAI_DICHVU(string ids)
        {
            // Empty pieces are dropped, so "A,,B," deletes just "A" and "B". The deletes run one
            // at a time, and an exception stops the loop, so later ids are never reached.
            string[] arrId = ids.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var id in arrId)
            {
                await _svcLoaiDichVu.DeleteAsync<string>(CurrentUser.UserId, id);
            }
        }            
    }
}
