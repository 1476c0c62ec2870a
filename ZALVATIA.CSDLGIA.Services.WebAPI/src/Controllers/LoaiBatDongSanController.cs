/*
 * Provides HTTP actions for LoaiBatDongSan records through IServiceLoaiBatDongSan: a paged list, a
 * count by predicate, a lookup by key, a select list, a code-uniqueness check, and create, update
 * and delete. Request models are turned into expression-based filters or paging parameters before
 * they reach the service. Each write passes the acting user's id. Create and update throw through
 * ThrowValidateException when model state is invalid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Http;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.CSDLGIA.Services.WebAPI.Authorization;
using ZALVATIA.CSDLGIA.Services.WebAPI.Base;
using ZALVATIA.CSDLGIA.Services.WebAPI.Models;
using ZALVATIA.CSDLGIA.Services.Base;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Controllers
{
    [CustomAuthorize]
    public class LoaiBatDongSanController : BaseController
    {
        private readonly IServiceLoaiBatDongSan _svcLoaiBatDongSan;
        private ZALVATIA.CSDLGIA.Services.Base.UnitOfWork _unitOfWork;
        public LoaiBatDongSanController(IServiceLoaiBatDongSan svcLoaiBatDongSan, Utils.Repository.IRepository<int> repository)
        {
            _svcLoaiBatDongSan = svcLoaiBatDongSan;
            // Builds a unit of work over the repository that the constructor received.
            _unitOfWork = new ZALVATIA.CSDLGIA.Services.Base.UnitOfWork(repository);
        }

        [HttpPost]
        public async Task<Utils.Repository.PagingResult<ZALVATIA.CSDLGIA.Data.Dto.LoaiBatDongSanDTO>> GetAllLoaiBatDongSan(PagingParams<LoaiBatDongSanAdvanceSearch, ZALVATIA.CSDLGIA.Data.Context.C_LOAI_BAT_DONG_SAN, ZALVATIA.CSDLGIA.Data.Dto.LoaiBatDongSanDTO> pagingParams)
        {
            // Converts the search and paging model into DTO paging parameters, and the service
            // returns one page of LoaiBatDongSanDTO.
            return _svcLoaiBatDongSan.GetPaged<LoaiBatDongSanDTO>(pagingParams.ToDtoPagingParams());
        }

        [HttpPost]
        public int GetTotalLoaiBatDongSan(Predicate<LoaiBatDongSanAdvanceSearch, Data.Dto.LoaiBatDongSanDTO> predicate)
        {
            // Every lambda the search model produces is passed to Filter at once, and the result
            // is the number of matching records.
            var predicatesDTO = predicate.GetLambdaExpressions().ToList();
            return _svcLoaiBatDongSan.Filter(predicatesDTO.ToArray()).Count();
        }

        [HttpGet]
        public async Task<LoaiBatDongSanDTO> GetLoaiBatDongSanById(int id)
        {
            return await _svcLoaiBatDongSan.FindAsync<LoaiBatDongSanDTO>(x => x.LOAI_BAT_DONG_SAN_ID == id);
        }

        [HttpGet]
        public async Task<IList<LoaiBatDongSanDTOSelect>> GetAllLoaiBatDongSan4Select()
        {
            // The select list keeps only rows with TRANG_THAI equal to 1. The constant OrderBy key
            // does not sort by any field.
            return _svcLoaiBatDongSan.
                Filter<ZALVATIA.CSDLGIA.Data.Context.C_LOAI_BAT_DONG_SAN, LoaiBatDongSanDTOSelect>(x => x.TRANG_THAI == 1).
                OrderBy(x => true).
                ToList();
        }

        [HttpPost]
        public async Task<int> CreateLoaiBatDongSan(ZALVATIA.CSDLGIA.Data.Dto.LoaiBatDongSanDTO _dtoLoaiBatDongSan)
        {
            // The creation time and creator come from the server clock and the signed-in user, and
            // they are set before the model-state check.
            _dtoLoaiBatDongSan.NgayTao = DateTime.Now;
            _dtoLoaiBatDongSan.NguoiTaoId = CurrentUser.UserId;

            if (!ModelState.IsValid)
                throw ThrowValidateException(ModelState);

            await _svcLoaiBatDongSan.CreateAsync(CurrentUser.UserId, _dtoLoaiBatDongSan);

            // Returns the LOAI_BAT_DONG_SAN_ID held on the DTO once CreateAsync has finished.
            return _dtoLoaiBatDongSan.LOAI_BAT_DONG_SAN_ID;
        }

        [HttpGet]
        public bool checkCodeExisted(int? Id, string Code)
        {
            var result = false;
            // An Id means an edit, so that record is excluded from the check. With Id 2 and Code
            // "X", the result is true only when another record already has MaLoai "X". A null Id
            // checks every record.
            if (Id != null)
            {
                result = _svcLoaiBatDongSan.Filter<LoaiBatDongSanDTO>(x => x.MaLoai == Code && x.LOAI_BAT_DONG_SAN_ID != Id).Any();
            }
            else
            {
                result = _svcLoaiBatDongSan.Filter<LoaiBatDongSanDTO>(x => x.MaLoai == Code).Any();
            }
            return result;
        }
        [HttpPut]
        public async Task UpdateLoaiBatDongSan(int id, ZALVATIA.CSDLGIA.Data.Dto.LoaiBatDongSanDTO _dtoLoaiBatDongSan)
        {
            if (!ModelState.IsValid)
                throw ThrowValidateException(ModelState);

            // Validation runs before the service call, so an invalid model never reaches
            // UpdateAsync.
            await _svcLoaiBatDongSan.UpdateAsync(CurrentUser.UserId, id, _dtoLoaiBatDongSan);
        }

        [HttpDelete]
        public async Task DeleteLoaiBatDongSan(int id)
        {
            await _svcLoaiBatDongSan.DeleteAsync<int>(CurrentUser.UserId, id);
        }

        [HttpDelete]
        public async Task DeletesLoaiBatDongSan(string ids)
        {
            // Empty pieces are dropped, so "1,,4," yields the ids 1 and 4. A null string throws at
            // Split.
            var id_collection = ids.Split(new[] { "," }, StringSplitOptions.RemoveEmptyEntries);

            foreach (var id in id_collection)
            {
                // Each id is parsed and deleted in turn. A non-numeric piece throws from
                // int.Parse, after the ids before it have already been deleted.
                await _svcLoaiBatDongSan.DeleteAsync<int>(CurrentUser.UserId, int.Parse(id));
            }
        }
    }
}
