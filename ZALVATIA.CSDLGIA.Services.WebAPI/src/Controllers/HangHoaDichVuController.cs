/*
 * Exposes HTTP endpoints for goods and service price entries (C_HANG_HOA_DK_KK), and each action
 * hands its work to the injected IHangHoaDichVuService. Paged lists are narrowed to fixed goods
 * category codes before paging. The select lookups match a short key or a raw id to a category and
 * keep only rows with TRANG_THAI 1. Create, update and delete pass CurrentUser.UserId to the
 * service, and create also stamps the creator and creation time on the DTO first.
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
using System.Data.Entity;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web.Http;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Controllers
{
    [CustomAuthorize()]
    public class HangHoaDichVuController : BaseController
    {
        private readonly IHangHoaDichVuService _svcHangHoaDichVu;
        private UnitOfWork _unitOfWork;
        public HangHoaDichVuController( IHangHoaDichVuService svcC_LOAI_DICHVU, IRepository<int> repository)
        {
            this._svcHangHoaDichVu = svcC_LOAI_DICHVU;
            _unitOfWork = new UnitOfWork(repository);
        }
            
        [System.Web.Http.HttpPost]
        public async Task<PagingResult<HangHoaDichVuDTO>> GetAllHangHoaDichVu(PagingParams<HangHoaDichVuAdvanceSearch, C_HANG_HOA_DK_KK, HangHoaDichVuDTO> pagingParams)
        {
            string maLoaiHangHoa = "0013";
            // Only entries whose goods category code is "0013" are paged and counted; this code is
            // also what "khidaumo" maps to in GetAllHangHoaDichVu4Select.
            var result = await _svcHangHoaDichVu.GetPagedAsync<HangHoaDichVuDTO>(pagingParams.ToDtoPagingParams(x => x.MA_LOAI_HANG_HOA == maLoaiHangHoa));
            return result;
        }

        [System.Web.Http.HttpPost]
        public async Task<PagingResult<HangHoaDichVuDTO>> GetAllHangHoaDichVuKhamChuaBenh(PagingParams<HangHoaDichVuAdvanceSearch, C_HANG_HOA_DK_KK, HangHoaDichVuDTO> pagingParams)
        {
            // Like GetAllHangHoaDichVu, keeping the two codes that "khamchuabenhtn" and
            // "khamchuabenhnn" map to below.
            List<string> listLoaiHangHoa = new List<string>() { "0010", "0016" };
            var result = await _svcHangHoaDichVu.GetPagedAsync<HangHoaDichVuDTO>(pagingParams.ToDtoPagingParams(x => listLoaiHangHoa.Contains(x.MA_LOAI_HANG_HOA)));
            return result;
        }
        [System.Web.Http.HttpGet]
        public async Task<HangHoaDichVuDTO>GetHangHoaDichVuById(int id)
        {
            return await _svcHangHoaDichVu.FindAsync<HangHoaDichVuDTO>(x => x.Id == id);
        }

        [System.Web.Http.HttpGet]
        [System.Web.Http.AllowAnonymous]
        public async Task<IList<HangHoaDichVuDTOSelect>> getHangHoaDichVuByLoaiHangHoaId(string val)
        {
            // Matches LOAI_HANGHOA_ID exactly against the raw val and keeps only rows with
            // TRANG_THAI 1. Ordering by the constant true sets no particular row order.
            return await _svcHangHoaDichVu.Filter<C_HANG_HOA_DK_KK, HangHoaDichVuDTOSelect>(x => x.TRANG_THAI == 1 && x.LOAI_HANGHOA_ID == val).OrderBy(x => true).ToListAsync<HangHoaDichVuDTOSelect>();
        }
        /// <summary>
        /// Resolves a short key to its category code before querying, so "khamchuabenhtn" gives
        /// "0010". It then returns the active (TRANG_THAI 1) rows of that category in select form.
        /// A key missing from the dictionary makes the indexer throw KeyNotFoundException, and a
        /// null key throws ArgumentNullException.
        /// </summary>
        [System.Web.Http.HttpGet]
        [System.Web.Http.AllowAnonymous]
        public async Task<List<HangHoaDichVuDTOSelect>> GetAllHangHoaDichVu4Select( string loaiHangHoa)
        {
            Dictionary<string, string> dict = new Dictionary<string, string>();
            dict.Add("khamchuabenhnn", "0016");
            dict.Add("khamchuabenhtn", "0010");
            dict.Add("khidaumo", "0013");
        
            List<HangHoaDichVuDTOSelect> result = new List<HangHoaDichVuDTOSelect>();
            var maHangHoa = dict[loaiHangHoa];
            // A code holding commas is treated as a list. A row matches when its LOAI_HANGHOA_ID
            // appears as a substring of the whole string, as "0010" does inside "0010,0016".
            if (maHangHoa.Contains(",")) {
                result = await _svcHangHoaDichVu.Filter<C_HANG_HOA_DK_KK, HangHoaDichVuDTOSelect>(x => x.TRANG_THAI == 1 && maHangHoa.Contains(x.LOAI_HANGHOA_ID)).OrderBy(x => true).ToListAsync<HangHoaDichVuDTOSelect>();
            }
            else
            {
                result = await _svcHangHoaDichVu.Filter<C_HANG_HOA_DK_KK, HangHoaDichVuDTOSelect>(x => x.TRANG_THAI == 1 && x.LOAI_HANGHOA_ID == maHangHoa).OrderBy(x => true).ToListAsync<HangHoaDichVuDTOSelect>();
            }
            return result;
        }        
        /// <summary>
        /// Stamps the creator and creation time on the incoming DTO before the service call. It
        /// then returns hhdv.Id as it stands once CreateAsync has completed.
        /// </summary>
        [System.Web.Http.HttpPost]
        public async Task<int> CreateHangHoaDichVu(HangHoaDichVuDTO hhdv)
        {
            try
            {
                hhdv.NGUOI_TAO = CurrentUser.UserId;
                hhdv.NGAY_TAO = DateTime.Now;
                await _svcHangHoaDichVu.CreateAsync<HangHoaDichVuDTO>(CurrentUser.UserId, hhdv);
            }
            catch (Exception e)
            {
                throw e;
            }
            return hhdv.Id;
        }
        /// <summary>
        /// The record that gets updated is picked by hhdv.Id from the request body.
        /// </summary>
        [System.Web.Http.HttpPut]
        public async Task UpdateHangHoaDichVu(string id, HangHoaDichVuDTO hhdv)
        {
            try
            {
                await _svcHangHoaDichVu.UpdateAsync<HangHoaDichVuDTO>(CurrentUser.UserId, hhdv.Id, hhdv);
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        [System.Web.Http.HttpGet]
        public bool CheckDublicate(string ma)
        {
            return _svcHangHoaDichVu.CheckDublicate(ma);
        }
        /// <summary>
        /// Returns the highest goods code as the service reports it, as a string.
        /// </summary>
        [System.Web.Http.HttpGet]
        public string GetMaHangHoaMax()
        {
            return _svcHangHoaDichVu.GetMaHangHoaMax();
        }
        /// <summary>
        /// Deletes the entry with the given integer Id on behalf of the current user. It returns 1
        /// once the service call completes, and any exception from the service reaches the caller
        /// instead.
        /// </summary>
        [System.Web.Http.HttpDelete]
        public async Task<int>DeleteHangHoaDichVu(int Id)
        {
            try
            {
                await _svcHangHoaDichVu.DeleteAsync<C_HANG_HOA_DK_KK, int>(CurrentUser.UserId, Id);
                return 1;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }
}
