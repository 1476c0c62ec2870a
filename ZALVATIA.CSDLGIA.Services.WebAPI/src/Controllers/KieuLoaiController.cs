/*
 * Exposes HTTP actions over KieuLoai records through an IServiceKieuLoai: a paged list, a count by
 * predicate, a code-uniqueness check, lookups, and create, update and delete. Each action forwards
 * to the service and first turns request models into the service's expression-based parameters
 * where needed. Writes pass CurrentUser.UserId so the service receives the acting user. Create and
 * update check model state first and throw through ThrowValidateException when it is invalid. Two
 * select lists and one lookup read active rows of C_KIEU_LOAI and C_LOAI_XE through the same
 * service.
 */
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.CSDLGIA.Services.Base;
using ZALVATIA.CSDLGIA.Services.WebAPI.Authorization;
using ZALVATIA.CSDLGIA.Services.WebAPI.Base;
using ZALVATIA.CSDLGIA.Services.WebAPI.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Http;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Controllers
{
    [CustomAuthorize]
    public class KieuLoaiController : BaseController
    {
        private readonly IServiceKieuLoai _svcKieuLoai;
        private ZALVATIA.CSDLGIA.Services.Base.UnitOfWork _unitOfWork;
        public KieuLoaiController(IServiceKieuLoai svcKieuLoai, Utils.Repository.IRepository<int> repository)
        {
            _svcKieuLoai = svcKieuLoai;
            // Wraps the injected repository in a new unit of work for each controller instance.
            _unitOfWork = new ZALVATIA.CSDLGIA.Services.Base.UnitOfWork(repository);
        }

        [HttpPost]
        public async Task<Utils.Repository.PagingResult<ZALVATIA.CSDLGIA.Data.Dto.KieuLoaiDTO>> GetAllKieuLoai(PagingParams<KieuLoaiAdvanceSearch, ZALVATIA.CSDLGIA.Data.Context.C_KIEU_LOAI, ZALVATIA.CSDLGIA.Data.Dto.KieuLoaiDTO> pagingParams)
        {
            // Converts the request's search and paging input into DTO paging parameters, and the
            // service builds the page from them.
            return _svcKieuLoai.GetPaged<KieuLoaiDTO>(pagingParams.ToDtoPagingParams());
        }

        [HttpPost]
        public int GetTotalKieuLoai(Predicate<KieuLoaiAdvanceSearch, Data.Dto.KieuLoaiDTO> predicate)
        {
            // The search model yields zero or more lambda expressions. All of them go to Filter
            // together, and Count gives how many records match.
            var predicatesDTO = predicate.GetLambdaExpressions().ToList();
            return _svcKieuLoai.Filter(predicatesDTO.ToArray()).Count();
        }

        [HttpGet]
        public bool checkCodeExisted(int? Id, string Code)
        {
            var result = false;
            // With an Id, the record being edited is left out, so its own code is not counted as a
            // clash. For example, Id 5 and Code "A" give true only if a record other than 5 has
            // code "A". Without an Id, as on create, any record with that code counts.
            if (Id != null)
            {
                result = _svcKieuLoai.Filter<KieuLoaiDTO>(x => x.MaKieuLoai == Code && x.KIEU_LOAI_ID != Id).Any();
            }
            else
            {
                result = _svcKieuLoai.Filter<KieuLoaiDTO>(x => x.MaKieuLoai == Code).Any();
            }
            return result;
        }

        [HttpGet]
        public async Task<KieuLoaiDTO> GetKieuLoaiById(int id)
        {
            return await _svcKieuLoai.FindAsync<KieuLoaiDTO>(x => x.KIEU_LOAI_ID == id);
        }

        [HttpGet]
        [AllowAnonymous]
        public async Task<IList<KieuLoaiXeDTOSelect>> GetAllKieuLoai4Select()
        {
            #region new
            // Only rows whose TRANGTHAI is 1 are listed. OrderBy uses a constant key, so it sorts
            // on no field.
            return _svcKieuLoai.
                Filter<ZALVATIA.CSDLGIA.Data.Context.C_KIEU_LOAI, KieuLoaiXeDTOSelect>(x => x.TRANGTHAI == 1).
                OrderBy(x => true).
                ToList();
            #endregion
        }

        [HttpGet]
        [AllowAnonymous]
        public async Task<IList<LoaiXeDTOSelect>> GetAllLoaiXe4Select()
        {
            #region new
            return _svcKieuLoai.
                Filter<ZALVATIA.CSDLGIA.Data.Context.C_LOAI_XE, LoaiXeDTOSelect>(x => x.TRANG_THAI == 1).
                OrderBy(x => true).
                ToList();
            #endregion
        }

        [HttpGet]
        [AllowAnonymous]
        public async Task<LoaiXeDTOSelect> GetXeById(string id)
        {
            // The status test is part of the match, so an id that exists but whose TRANG_THAI is
            // not 1 is not matched.
            return await _svcKieuLoai.FindAsync<ZALVATIA.CSDLGIA.Data.Context.C_LOAI_XE, LoaiXeDTOSelect>(x => x.TRANG_THAI == 1 && x.id == id);
        }

        [HttpPost]
        public async Task<int> CreateKieuLoai(ZALVATIA.CSDLGIA.Data.Dto.KieuLoaiDTO _dtoKieuLoai)
        {
            // The creation time and creator are set on the DTO before validation, so any values
            // the client sent for them are overwritten.
            _dtoKieuLoai.NgayTao = DateTime.Now;
            _dtoKieuLoai.NguoiTaoId = CurrentUser.UserId;

            if (!ModelState.IsValid)
                throw ThrowValidateException(ModelState);

            await _svcKieuLoai.CreateAsync<ZALVATIA.CSDLGIA.Data.Dto.KieuLoaiDTO>(CurrentUser.UserId, _dtoKieuLoai);

            // The key is read back from the DTO after CreateAsync has completed.
            return _dtoKieuLoai.KIEU_LOAI_ID;
        }

        [HttpPut]
        public async Task UpdateKieuLoai(int id, ZALVATIA.CSDLGIA.Data.Dto.KieuLoaiDTO _dtoKieuLoai)
        {
            if (!ModelState.IsValid)
                throw ThrowValidateException(ModelState);

            await _svcKieuLoai.UpdateAsync(CurrentUser.UserId, id, _dtoKieuLoai);
        }

        [HttpDelete]
        public async Task DeleteKieuLoai(int id)
        {
            await _svcKieuLoai.DeleteAsync<int>(CurrentUser.UserId, id);
        }

        [HttpDelete]
        public async Task DeletesKieuLoai(string ids)
        {
            // Splits a comma-separated list such as "3,,7" into "3" and "7", dropping empty
            // pieces. A null ids string fails at Split.
            var id_collection = ids.Split(new[] { "," }, StringSplitOptions.RemoveEmptyEntries);

            foreach (var id in id_collection)
            {
                // Deletes run one at a time in list order. A piece that int.Parse rejects throws
                // at that point, and ids earlier in the list have already been deleted.
                await _svcKieuLoai.DeleteAsync<int>(CurrentUser.UserId, int.Parse(id));
            }
        }
    }
}
