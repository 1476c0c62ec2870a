/*
 * Serves HTTP endpoints for C_HANG_HOA_NN_DG items through the base controller's generic Service,
 * which takes the entity type and the DTO type on each call. The endpoints cover paging, counting,
 * lookup, create, update, delete and a duplicate check on MA_HANG_HOA. Two anonymous selection
 * endpoints list active items whose MA_PHAN_LOAI_GIA matches a given code. The second of these
 * also drops items already referenced from CH_CONGKHAI_TUDONG. Writes pass CurrentUser.UserId to
 * the service.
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
using System.Threading.Tasks;
using System.Web.Http;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Controllers
{
    [CustomAuthorize()]
    public class HangHoaDichVuNNDGController : BaseController
    {
        private UnitOfWork _unitOfWork;

        public HangHoaDichVuNNDGController(IRepository<int> repository)
        {
            _unitOfWork = new UnitOfWork(repository);
        }

        #region Init
        [HttpPost]
        public async Task<PagingResult<HangHoaDichVuNNDGDTO>> GetAllHangHoaDichVuNNDG(PagingParams<HangHoaDichVuNNDGAdvanceSearch, C_HANG_HOA_NN_DG, HangHoaDichVuNNDGDTO> pagingParams)
        {
            return Service.GetPaged<C_HANG_HOA_NN_DG, HangHoaDichVuNNDGDTO>(pagingParams.ToDtoPagingParams());
        }

        [HttpPost]
        public async Task<int> GetTotalLoaiHangHoa(Predicate<HangHoaDichVuNNDGAdvanceSearch, HangHoaDichVuNNDGDTO> predicate)
        {
            // CountAsync receives the lambda expressions built from the client's predicate and
            // counts the matching C_HANG_HOA_NN_DG rows.
            return await Service.CountAsync<C_HANG_HOA_NN_DG, HangHoaDichVuNNDGDTO>(predicate.GetLambdaExpressions());
        }

        [HttpGet]
        public async Task<HangHoaDichVuNNDGDTO> GetHangHoaDichVuNNDGById(int id)
        {
            return await Service.FindAsync<C_HANG_HOA_NN_DG, HangHoaDichVuNNDGDTO>(x => x.Id == id);
        }

        [HttpGet]
        [AllowAnonymous]
        public async Task<IList<HangHoaDichVuNNDGDTOSelect>> getHangHoaDichVuNNDGByLoaiHangHoaId(string val)
        {
            // ToListAsync is the Entity Framework extension, so the filtered query runs
            // asynchronously. Rows must be active and have MA_PHAN_LOAI_GIA equal to val.
            var lstResult = await Service
                              .Filter<C_HANG_HOA_NN_DG, HangHoaDichVuNNDGDTOSelect>(x => x.TRANG_THAI == 1 && x.MA_PHAN_LOAI_GIA == val)
                              .OrderBy(x => true)
                              .ToListAsync();

            return lstResult;
        }

        [HttpGet]
        [AllowAnonymous]
        public async Task<List<HangHoaDichVuNNDGDTOSelect>> GetAllHangHoaDichVuNNDG4Select(string phanLoaiGia)
        {
            // All HHDV_NN_DG_ID values from CH_CONGKHAI_TUDONG are loaded into memory first. The
            // next query uses them in Contains, which Entity Framework sends as a list of values.
            var listExsits = Service.Filter<CH_CONGKHAI_TUDONG, CauHinhCongKhaiDTO>().Select(x => x.HHDV_NN_DG_ID).ToList();
            // Example: if the configuration rows reference ids 3 and 7, then items 3 and 7 are
            // left out even when they are active and match phanLoaiGia.
            var lstResult = await Service
                              .Filter<C_HANG_HOA_NN_DG, HangHoaDichVuNNDGDTOSelect>(x => x.TRANG_THAI == 1 && x.MA_PHAN_LOAI_GIA == phanLoaiGia && !listExsits.Contains(x.id))
                              .OrderBy(x => true)
                              .ToListAsync();

            return lstResult;
        }

        [HttpPost]
        public async Task<int> CreateHangHoaDichVuNNDG(HangHoaDichVuNNDGDTO hhdv)
        {
            try
            {
                // The creator and creation time are set before CreateAsync, so they are saved with
                // the item.
                hhdv.NGUOI_TAO = CurrentUser.UserId;
                hhdv.NGAY_TAO = DateTime.Now;
                await Service.CreateAsync<C_HANG_HOA_NN_DG, HangHoaDichVuNNDGDTO>(CurrentUser.UserId, hhdv);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            // Returns the Id read back from the DTO passed to CreateAsync.
            return hhdv.Id;
        }

        [HttpPut]
        public async Task UpdateHangHoaDichVuNNDG(string id, HangHoaDichVuNNDGDTO hhdv)
        {
            try
            {
                // The key comes from hhdv.Id.
                await Service.UpdateAsync<C_HANG_HOA_NN_DG, HangHoaDichVuNNDGDTO>(CurrentUser.UserId, hhdv.Id, hhdv);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        [HttpGet]
        public bool CheckDublicate(string ma)
        {
            // Any item with this MA_HANG_HOA counts as a duplicate, whatever its TRANG_THAI.
            var hhdv = Service.Find<C_HANG_HOA_NN_DG, HangHoaDichVuNNDGDTO>(x => x.MA_HANG_HOA == ma);
            if (hhdv != null)
            {
                return true;
            }
            return false;
        }

        [HttpDelete]
        public async Task<int> DeleteHangHoaDichVuNNDG(int Id)
        {
            try
            {
                await Service.DeleteAsync<C_HANG_HOA_NN_DG, int>(CurrentUser.UserId, Id);
                // 1 is returned only after DeleteAsync completes. An exception propagates instead,
                // so callers never receive another value.
                return 1;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion
    }
}
