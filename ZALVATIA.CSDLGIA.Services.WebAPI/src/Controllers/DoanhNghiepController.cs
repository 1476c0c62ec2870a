/*
 * Serves HTTP actions that list, read, create, update and delete DoanhNghiep records, mostly by
 * calling the injected IServiceDoanhNghiep, and lists goods types through
 * ILoaiHangHoaDichVuService. The paged list first queries the service, then runs
 * IsTaiKhoanAndBangGiaExist for every returned row at once, then filters the rows in memory and
 * pages them again. Deletion runs the same check on one record and deletes only when both of its
 * status flags are false. Create, update and delete pass CurrentUser.UserId to the service. The
 * select-list and lookup actions marked AllowAnonymous are open to unauthenticated callers.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.CSDLGIA.Services.Base;
using ZALVATIA.CSDLGIA.Services.WebAPI.Authorization;
using ZALVATIA.CSDLGIA.Services.WebAPI.Base;
using ZALVATIA.CSDLGIA.Services.WebAPI.Models;
using ZALVATIA.TSNNTT.Data.Context;
using ZALVATIA.Utils.Repository;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Http;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Controllers
{
    [CustomAuthorize]
    public class DoanhNghiepController : BaseController
    {
        private readonly IServiceDoanhNghiep _svcDoanhNghiep;
        private readonly ILoaiHangHoaDichVuService _svcLoaiHangHoa;

        private UnitOfWork _unitOfWork;
        public DoanhNghiepController(
            IServiceDoanhNghiep svcDoanhNghiep,
            ILoaiHangHoaDichVuService svcLoaiHangHoa,
            IRepository<int> repository)
        {
            this._svcDoanhNghiep = svcDoanhNghiep;
            _unitOfWork = new UnitOfWork(repository);
            this._svcLoaiHangHoa = svcLoaiHangHoa;
        }
        [HttpPost]
        public async Task<PagingResult<DoanhNghiepDTO>> GetAllDoanhNghiep(PagingParams<ADVSearchDoanhNghiep, C_DOANH_NGHIEP, DoanhNghiepDTO> pagingParams)
        {
            // The filters below read states computed per row, so a search by them reads every row
            // and pages after filtering.
            var pageSize = pagingParams.PageSize;
            var search = pagingParams.Predicate.AdvanceSearchInfo;
            // Only these three search fields need the per-row check. Any other search keeps the
            // service's own paging.
            var filtered = search.TRANG_THAI_DK_KK != null || !string.IsNullOrEmpty(search.NHOM_HANG_HOA) || search.TRANG_THAI_DANG_KY_TK != null;
            if (filtered) pagingParams.PageSize = 0;
            var _dsDoanhNghiep = _svcDoanhNghiep.GetPaged(pagingParams.ToDtoPagingParams());

            var listTask = new List<Task<DoanhNghiepDTO>>();
            foreach (var x in _dsDoanhNghiep.Items)
            {
                listTask.Add(_svcDoanhNghiep.IsTaiKhoanAndBangGiaExist(x));
            }
            // The results of these tasks are not read. The filters below read the fields on the
            // Items themselves.
            await Task.WhenAll(listTask);

            if (pagingParams.Predicate.AdvanceSearchInfo.TRANG_THAI_DK_KK != null)
            {
                var trangThai = Convert.ToBoolean(pagingParams.Predicate.AdvanceSearchInfo.TRANG_THAI_DK_KK);
                _dsDoanhNghiep.Items = _dsDoanhNghiep.Items.Where(x => x.TRANG_THAI_DK_KK == trangThai).ToList();
            }
            if (!string.IsNullOrEmpty(pagingParams.Predicate.AdvanceSearchInfo.NHOM_HANG_HOA))
            {
                // Keeps a row only if at least one entry in its ListLoaiHangHoa has a
                // MA_LOAI_HANG_HOA equal to the searched group code.
                _dsDoanhNghiep.Items = _dsDoanhNghiep.Items.Where(x => x.ListLoaiHangHoa.Where(a =>
                a.MA_LOAI_HANG_HOA == pagingParams.Predicate.AdvanceSearchInfo.NHOM_HANG_HOA).Count() > 0).ToList();
            }
            if (pagingParams.Predicate.AdvanceSearchInfo.TRANG_THAI_DANG_KY_TK != null)
            {
                var trangThai = Convert.ToBoolean(pagingParams.Predicate.AdvanceSearchInfo.TRANG_THAI_DANG_KY_TK);
                _dsDoanhNghiep.Items = _dsDoanhNghiep.Items.Where(x => x.TRANG_THAI_DANG_KY_TK == trangThai).ToList();
            }
            if (filtered)
            {
                // Count is the number of rows after filtering and before slicing, so the client's
                // total matches the filtered set.
                _dsDoanhNghiep.Count = _dsDoanhNghiep.Items.Count();
                // For example, if 45 rows match with Page 2 and pageSize 20, the code skips 40
                // rows and returns the last 5. If pageSize is 0, every filtered row is returned.
                _dsDoanhNghiep.Items = _dsDoanhNghiep.Items.Skip(pagingParams.Page * pageSize).Take(pageSize > 0 ? pageSize : _dsDoanhNghiep.Count).ToList();
            }
            return _dsDoanhNghiep;
        }
        [HttpGet]
        public async Task<DoanhNghiepDTO> GetDoanhNghiepById(int id)
        {
            var _dtoDoanhNghiep = await _svcDoanhNghiep.GetDoanhNghiepById(id);
            return _dtoDoanhNghiep;
        }
        [HttpGet]
        [AllowAnonymous]
        public async Task<DoanhNghiepDTO> GetDoanhNghiepByMaSoThue(int idDN)
        {
            var _dtoDoanhNghiep = await _svcDoanhNghiep.FindAsync<DoanhNghiepDTO>(x => x.Id == idDN);
            // The same id is read a second time as the C_DOANH_NGHIEP entity through the base
            // Repository, because the goods types come from its C_LOAI_HANG_HOA_DK_KK collection
            // rather than from the DTO.
            var result = (await Repository.FindAsync<C_DOANH_NGHIEP>(x => x.ID == idDN)).C_LOAI_HANG_HOA_DK_KK.ToArray();
            var ListLoaiHangHoa = AutoMapper.Mapper.Map<LoaiHangHoaDNDTO[]>(result).ToList();
            // The mapped goods types replace whatever ListLoaiHangHoa the service-built DTO
            // already held.
            _dtoDoanhNghiep.ListLoaiHangHoa = ListLoaiHangHoa;
            return _dtoDoanhNghiep;
        }

        [HttpGet]
        [AllowAnonymous]
        public async Task<List<DoanhNghiepDTOSelect>> GetAllMaSoThueDoanhNghiep()
        {
            var _ds = await _svcDoanhNghiep.GetAllMaSoThueDoanhNghiep();
            return _ds;
        }
        [HttpGet]
        [AllowAnonymous]
        public async Task<List<Select2ItemData>> GetAllTenDoanhNghiep()
        {
            // Returns records with TRANG_THAI 1 and LOAI_DOANH_NGHIEP 1. GetAllDoanhNghiepSelect
            // uses the same filter with the conditions in the other order.
            var _ds = _svcDoanhNghiep.Filter<C_DOANH_NGHIEP, Select2ItemData>(x => x.TRANG_THAI == 1 && x.LOAI_DOANH_NGHIEP == 1).ToList();
            return _ds;
        }
        [HttpGet]
        [AllowAnonymous]
        public async Task<List<Select2ItemData>> GetAllDoanhNghiepSelect()
        {
            var _ds = _svcDoanhNghiep.Filter<C_DOANH_NGHIEP, Select2ItemData>(x => x.LOAI_DOANH_NGHIEP == 1 && x.TRANG_THAI == 1).ToList();
            return _ds;
        }
        [HttpGet]
        [AllowAnonymous]
        public async Task<List<Select2ItemData>> GetAllDoanhNghiep4Select()
        {
            // Differs from the two actions above only in requiring LOAI_DOANH_NGHIEP 2.
            var _ds = _svcDoanhNghiep.Filter<C_DOANH_NGHIEP, Select2ItemData>(x => x.TRANG_THAI == 1 && x.LOAI_DOANH_NGHIEP == 2).ToList();
            return _ds;
        }
        [HttpPost]
        public async Task<int> CreateDoanhNghiep(DoanhNghiepDTO _dtoDoanhNghiep)
        {
            // The id from the service is written back onto the incoming DTO, and that id is
            // returned to the caller.
            _dtoDoanhNghiep.Id = await _svcDoanhNghiep.CreateDoanhNghiep(CurrentUser.UserId, _dtoDoanhNghiep);
            return _dtoDoanhNghiep.Id;
        }
        [HttpPut]
        public async Task UpdateDoanhNghiep(int id, DoanhNghiepDTO _dtoDoanhNghiep)
        {
            await _svcDoanhNghiep.UpdateDoanhNghiep(CurrentUser.UserId, id, _dtoDoanhNghiep);
        }
        [HttpGet]
        public bool CheckDublicate(string ma)
        {
            return _svcDoanhNghiep.CheckDublicate(ma);
        }
        [HttpGet]
        [AllowAnonymous]
        public List<LoaiHangHoaDNDTO> GetLoaiHangHoa()
        {
            // Returns only goods types whose TRANG_THAI is 1.
            var _ds = _svcLoaiHangHoa.Filter<C_LOAI_HANG_HOA_DK_KK, LoaiHangHoaDNDTO>(x => x.TRANG_THAI == 1);
            return _ds.ToList();
        }
        [HttpDelete]
        public async Task<string> DeleteDoanhNghiep(int Id)
        {
            try
            {
                var _dtoDoanhNghiep = await _svcDoanhNghiep.FindAsync<DoanhNghiepDTO>(x => x.Id == Id);
                var strMSg = await _svcDoanhNghiep.IsTaiKhoanAndBangGiaExist(_dtoDoanhNghiep);
                // The record is deleted only if it has no account and no price registration. If
                // either flag is true, the refusal message naming the record is returned instead.
                if(strMSg.TRANG_THAI_DANG_KY_TK == false && strMSg.TRANG_THAI_DK_KK == false)
                {
                    await _svcDoanhNghiep.DeleteAsync(CurrentUser.UserId, Id);
                    return "Đã xoá thành công";
                }
                return "Doanh nghiệp " + strMSg.TEN_DOANH_NGHIEP +" đã có tài khoản hoặc đã đăng ký kê khai, không thể xoá!";
            }
            catch(Exception ex)
            {
                // Reports the message from the deepest of up to two nested inner exceptions,
                // falling back to the outer exception. The error is returned as the response
                // string, not as an error status.
                var loi = ex.InnerException?.InnerException ?? ex.InnerException ?? ex;
                return loi.Message;
            }           
        }
    }
}
