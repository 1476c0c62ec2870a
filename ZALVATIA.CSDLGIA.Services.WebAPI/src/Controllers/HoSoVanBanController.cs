/*
 * Serves HTTP endpoints for HOSO_VANBAN records through IServiceHoSoVanBan. The endpoints cover
 * paged listing, counting, single lookup with an attached file, three select lists and create,
 * update and delete. The paged listing does not return the stored rows as they are: it sets
 * CON_HIEU_LUC on each item after the page is loaded. Single create, update and delete run inside
 * a transaction opened by the service and commit only once the service call returns. Bulk delete
 * calls the service's DeleteAsync once per id, outside any transaction.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.CSDLGIA.Services;
using ZALVATIA.CSDLGIA.Services.WebAPI.Authorization;
using ZALVATIA.CSDLGIA.Services.WebAPI.Base;
using ZALVATIA.CSDLGIA.Services.WebAPI.Models;
using ZALVATIA.TSNNTT.Data.Context;
using ZALVATIA.Utils.Repository;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web.Http;
using System.Data;
using System;
using ZALVATIA.Utils.Email;
using System.Web.UI;
using Newtonsoft.Json;
using System.Web;
using ZALVATIA.Utils.Service.Base;
using ZALVATIA.Utils.Common;
using Microsoft.AspNet.Identity;
using System.Security.Claims;
using ZALVATIA.CSDLGIA.Services.Base;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Controllers
{
    [CustomAuthorize(new Permission[] {

    })]
    public class HoSoVanBanController : BaseController
    {
        private readonly IServiceHoSoVanBan _svcHoSoVanBan;
        private UnitOfWork _unitOfWork;
        public HoSoVanBanController(IServiceHoSoVanBan svcHoSoVanBan, IRepository<int> repository)
        {
            _svcHoSoVanBan = svcHoSoVanBan;
            _unitOfWork = new UnitOfWork(repository);
        }

        [HttpPost]
        public async Task<PagingResult<HoSoVanBanDTO>> GetAllHoSoVanBan(PagingParams<ADVSearchHoSoVanBan, HOSO_VANBAN, HoSoVanBanDTO> pagingParams)
        {
            // The page is fetched first, and CON_HIEU_LUC is set afterwards in memory, so it only
            // affects the returned DTOs.
            var result = await _svcHoSoVanBan.GetPagedAsync<HoSoVanBanDTO>(pagingParams.ToDtoPagingParams());
            foreach (var item in result.Items)
            {
                // This makes one service call per item on the page. A true result forces
                // CON_HIEU_LUC to false whatever the dates say.
                if (_svcHoSoVanBan.checkQuyetDinhDuocThayThe(item.Id))
                {
                    item.CON_HIEU_LUC = false;
                }
                else
                {
                    item.CON_HIEU_LUC = true;
                    // A null end date counts as still in force. For example, an end date of
                    // yesterday fails the check and falls through to false. The comparison uses
                    // DateTime.Now, so the time of day matters as well as the date.
                    if (item.HIEULUC_DENNGAY == null || item.HIEULUC_DENNGAY >= DateTime.Now)
                    {
                        item.CON_HIEU_LUC = true;
                        continue;
                    }

                    item.CON_HIEU_LUC = false;
                }

            }

            return result;
        }

        [HttpPost]
        public int GetTotalHoSoVanBan(Predicate<ADVSearchHoSoVanBan, HoSoVanBanDTO> predicate)
        {
            var filters = predicate.GetLambdaExpressions().ToList();
            // All filters built from the predicate are applied together before counting.
            return _svcHoSoVanBan.Filter(filters.ToArray()).Count();
        }

        [HttpGet]
        public async Task<HoSoVanBanDTO> GetHoSoVanBanById(int id)
        {
            HoSoVanBanDTO item = new HoSoVanBanDTO();

            // The empty instance created above is replaced by whatever Find returns.
            item = _svcHoSoVanBan.Find<HoSoVanBanDTO>(x => x.Id == id);

            // This looks up the C_FILE row whose HSVB_ID equals the record id. Only its FILE_DATA
            // and FILE_NAME are copied onto the returned record.
            var file = _svcHoSoVanBan.Find<C_FILE, FileHSVBDTO>(x => x.HSVB_ID == id);

            if(file != null)
            {
                item.FILE_DATA = file.FILE_DATA;
                item.FILE_NAME = file.FILE_NAME;
            }

            return item;
        }

        [HttpGet]
        public async Task<IList<HoSoVanBanDTOSelect>> GetAllHoSoVanBan4Select()
        {
            // Only rows with TRANGTHAI 1 are returned. OrderBy uses a constant key, so it adds no
            // ordering of its own.
            return _svcHoSoVanBan.Filter<HOSO_VANBAN, HoSoVanBanDTOSelect>(x => x.TRANGTHAI == 1).OrderBy(x => true).ToList();
        }

        [HttpGet]
        public async Task<IList<HoSoVanBanDTOSelect>> GetAllHoSoBS4Select()
        {
            // This matches the query below except that it requires LOAI_QUYET_DINH 1 instead of 2.
            // Both require HSVB_TTBS to be set.
            return _svcHoSoVanBan.Filter<HOSO_VANBAN, HoSoVanBanDTOSelect>(x => x.HSVB_TTBS != null && x.TRANGTHAI == 1 && x.LOAI_QUYET_DINH == 1).OrderBy(x => true).ToList();
        }
        [HttpGet]
        public async Task<IList<HoSoVanBanDTOSelect>> GetAllHoSoTT4Select()
        {
            return _svcHoSoVanBan.Filter<HOSO_VANBAN, HoSoVanBanDTOSelect>(x =>  x.HSVB_TTBS != null && x.TRANGTHAI == 1 && x.LOAI_QUYET_DINH == 2).OrderBy(x => true).ToList();
        }
        [HttpPost]
        public void CreateHoSoVanBan([FromBody] HoSoVanBanDTO model)
        {
            using (var trans = _svcHoSoVanBan.BeginTransaction())
            {
                // The current user's id is passed to the service as the creator.
                int nguoi_tao = CurrentUser.UserId;
                _svcHoSoVanBan.CreateHoSoVanBan(model, nguoi_tao);
                // If CreateHoSoVanBan throws, Commit is never reached, and the using block
                // disposes the uncommitted transaction.
                trans.Commit();
            }
        }
        [HttpPut]
        public async Task UpdateHoSoVanBan(int id, [FromBody] HoSoVanBanDTO model)
        {
            using (var trans = _svcHoSoVanBan.BeginTransaction())
            {
                int nguoi_cap_nhat = CurrentUser.UserId;
                _svcHoSoVanBan.UpdateHoSoVanBan(id,model, nguoi_cap_nhat);
                trans.Commit();
            }
        }        
        [HttpDelete]
        public async Task DeleteHoSoVanBan(int id)
        {
            using (var trans = _svcHoSoVanBan.BeginTransaction())
            {
                try
                {
                    int nguoi_xoa = CurrentUser.UserId;
                    _svcHoSoVanBan.DeleteHoSoVanBanById(id,nguoi_xoa);
                    trans.Commit();
                }
                catch(Exception ex)
                {
                    throw ex;
                }
            }
        }

        [HttpDelete]
        public async Task DeletesHoSoVanBan(string ids)
        {
            // Empty entries are dropped, so "3,,7" yields "3" and "7". With "3,a", id 3 is deleted
            // before int.Parse throws, and that deletion stays.
            var rs = ids.Split(new[] { "," }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var item in rs)
            {

                await _svcHoSoVanBan.DeleteAsync(CurrentUser.UserId, int.Parse(item));
            }
        }
    }
}
