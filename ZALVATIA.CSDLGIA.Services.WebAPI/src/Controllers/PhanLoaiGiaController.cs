/*
 * Serves HTTP endpoints for C_PHAN_LOAI_GIA price classifications, which use string keys, through
 * the base controller's generic Service. It offers paging, counting by predicate, lookup by id and
 * an anonymous list of active entries. Create and update reject input that fails model validation
 * before reaching the service. Deletion works either by one id or by a comma-separated list of
 * ids. Create returns the string Id held by the DTO.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.CSDLGIA.Services.Base;
using ZALVATIA.CSDLGIA.Services.WebAPI.Authorization;
using ZALVATIA.CSDLGIA.Services.WebAPI.Base;
using ZALVATIA.CSDLGIA.Services.WebAPI.Models;
using ZALVATIA.Utils.Repository;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Web.Http;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Controllers
{
    [CustomAuthorize()]
    public class PhanLoaiGiaController : BaseController
    {
        private UnitOfWork _unitOfWork;

        public PhanLoaiGiaController(IRepository<int> repository)
        {
            _unitOfWork = new UnitOfWork(repository);
        }

        #region Init

        [HttpPost]
        public async Task<PagingResult<PhanLoaiGiaDTO>> GetAllPhanLoaiGia(PagingParams<ADVSearchPhanLoaiGia, C_PHAN_LOAI_GIA, PhanLoaiGiaDTO> pagingParams)
        {
            return Service.GetPaged<C_PHAN_LOAI_GIA, PhanLoaiGiaDTO>(pagingParams.ToDtoPagingParams());
        }

        [HttpPost]
        public async Task<int> GetTotalPhanLoaiGia(Predicate<ADVSearchPhanLoaiGia, PhanLoaiGiaDTO> predicate)
        {
            return await Service.CountAsync<C_PHAN_LOAI_GIA, PhanLoaiGiaDTO>(predicate.GetLambdaExpressions());
        }

        [HttpGet]
        public async Task<PhanLoaiGiaDTO> GetPhanLoaiGiaById(string id)
        {
            return await Service.FindAsync<C_PHAN_LOAI_GIA, PhanLoaiGiaDTO>(x => x.Id == id);
        }

        [HttpGet]
        [AllowAnonymous]
        public async Task<IList<PhanLoaiGiaDTOSelect>> GetAllPhanLoaiGiaSelect()
        {
            var lstResult = Service
                              .Filter<C_PHAN_LOAI_GIA, PhanLoaiGiaDTOSelect>(x => x.TRANG_THAI == 1)
                              .OrderBy(x => true)
                              .ToList();

            return lstResult;
        }

        [HttpPost]
        public async Task<string> CreatePhanLoaiGia(PhanLoaiGiaDTO _dtoPhanLoaiGia)
        {
            // ModelState is filled during model binding, before the action runs. Setting these
            // fields here therefore does not affect the validation check below.
            _dtoPhanLoaiGia.NGAY_TAO = DateTime.Now;
            _dtoPhanLoaiGia.NGUOI_TAO = CurrentUser.UserId;

            if (!ModelState.IsValid)
            {
                // The exception returned by ThrowValidateException is thrown, so no record is
                // created when validation fails.
                throw ThrowValidateException(ModelState);
            }

            try
            {
                await Service.CreateAsync<C_PHAN_LOAI_GIA, PhanLoaiGiaDTO>(CurrentUser.UserId, _dtoPhanLoaiGia);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            // Returns the string Id from the DTO after CreateAsync completes.
            return _dtoPhanLoaiGia.Id;
        }

        [HttpPut]
        public async Task UpdatePhanLoaiGia(string id, PhanLoaiGiaDTO _dtoPhanLoaiGia)
        {
            if (!ModelState.IsValid)
            {
                throw ThrowValidateException(ModelState);
            }
            // This update uses the route id as the key, not the DTO's Id.
            await Service.UpdateAsync<C_PHAN_LOAI_GIA, PhanLoaiGiaDTO>(CurrentUser.UserId, id, _dtoPhanLoaiGia);
        }

        [HttpDelete]
        public async Task DeletePhanLoaiGia(string id)
        {
            await Service.DeleteAsync<C_PHAN_LOAI_GIA, string>(CurrentUser.UserId, id);
        }

        [HttpDelete]
        public async Task DeletesPhanLoaiGia(string ids)
        {
            // Empty entries are dropped but spaces are not trimmed. For example, "a,,b," gives "a"
            // and "b", while "a, b" gives "a" and " b". An empty string deletes nothing, and a
            // null ids throws NullReferenceException at Split.
            string[] arrids = ids.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string sid in arrids)
            {
                // Deletes run one at a time. An exception ends the loop, so later ids are not
                // attempted.
                await Service.DeleteAsync<C_PHAN_LOAI_GIA, string>(CurrentUser.UserId, sid);
            }
        }
        #endregion
    }
}
