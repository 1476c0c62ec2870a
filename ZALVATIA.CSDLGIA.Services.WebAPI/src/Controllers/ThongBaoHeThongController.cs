/*
 * Serves system notifications. Admins get a paged list, and anonymous callers can read every
 * notification and get chart data. Both chart endpoints read LoaiDat and TenBangGia from the app
 * settings and pass them to the notification service, and the first of them also passes a province
 * code.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.CSDLGIA.Data.Dto.HeThong.ChartDTO;
using ZALVATIA.CSDLGIA.Services.Base;
using ZALVATIA.CSDLGIA.Services.ThongBaoHeThong;
using ZALVATIA.CSDLGIA.Services.WebAPI.Authorization;
using ZALVATIA.CSDLGIA.Services.WebAPI.Base;
using ZALVATIA.CSDLGIA.Services.WebAPI.Models;
using ZALVATIA.TSNNTT.Data.Context;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Base;
using log4net;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.Entity;
using System.Linq;
using System.Linq.Dynamic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using System.Web;
using System.Web.Http;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Controllers
{
    [CustomAuthorize()]
    public class ThongBaoHeThongController : BaseController
    {
        private readonly IThongBaoHeThongService _svcThongBaoHeThong;
        private UnitOfWork _unitOfWork;

        public ThongBaoHeThongController(IThongBaoHeThongService svcThongBaoHeThong, IRepository<int> repository)
        {
            _svcThongBaoHeThong = svcThongBaoHeThong;
            // Each controller instance builds its own UnitOfWork around the injected repository.
            _unitOfWork = new UnitOfWork(repository);
        }
        [HttpPost]
        public async Task<PagingResult<ThongBaoHeThongDTO>> GetAllThongBaoHeThong(PagingParams<ADVSearchThongBaoHeThong, C_THONGBAO_HETHONG, ThongBaoHeThongDTO> pagingParams)
        {
            // ToDtoPagingParams turns the advanced-search paging parameters into the DTO form that
            // the service pages with.
            return await _svcThongBaoHeThong.GetPagedAsync(pagingParams.ToDtoPagingParams());

        }
        [HttpGet]
        [AllowAnonymous]
        public async Task<List<ThongBaoHeThongDTO>> GetAllThongBao()
        {
            var result = new List<ThongBaoHeThongDTO>();
            // Returns every notification without paging, highest ID first, and the query runs
            // synchronously.
            result = _svcThongBaoHeThong.Filter<ThongBaoHeThongDTO>().OrderByDescending(x => x.ID).ToList();
            return result;
        }
        [HttpGet]
        [AllowAnonymous]
        public async Task<List<ChartDTO>> GetDataForChart(string maTinh)
        {
            var result = new List<ChartDTO>();
            // int.Parse throws if LoaiDat is missing or not an integer, so the request fails
            // before the service is called.
            int loaiDat = int.Parse(ConfigurationManager.AppSettings["LoaiDat"]);
            
            string tenBangGia = ConfigurationManager.AppSettings["TenBangGia"];
            // maTinh is passed through unchanged and is not checked here.
            var data = await _svcThongBaoHeThong.getDataForChart(maTinh, loaiDat, tenBangGia);
            return data;

        }
        [HttpGet]
        [AllowAnonymous]
        public async Task<List<ChartDTO>> GetDataForChart1()
        {
            var result = new List<ChartDTO>();
            // The same settings are read as in GetDataForChart, but no province code is passed to
            // getDataForChart1.
            int loaiDat = int.Parse(ConfigurationManager.AppSettings["LoaiDat"]);
            string tenBangGia = ConfigurationManager.AppSettings["TenBangGia"];
            var data = await _svcThongBaoHeThong.getDataForChart1(loaiDat, tenBangGia);
            return data;

        }
    }



}
