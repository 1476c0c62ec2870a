/*
 * Builds a Select2 option list from price-table cells by querying Repository directly. It keeps
 * CH_BANG_GIA_HANG_DULIEU cells whose column has KIEU_GIA_TRI "label" and whose row belongs to a
 * price table of the input form with MA_FORM_NHAP "TGTC_3". The matching cells are sorted by their
 * text value, and each is turned into an option whose id is that text parsed as an integer.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Services;
using ZALVATIA.CSDLGIA.Services.WebAPI.Authorization;
using ZALVATIA.CSDLGIA.Services.WebAPI.Base;
using ZALVATIA.Utils.Repository;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Security.Cryptography;
using System.Threading.Tasks;
using System.Web.Http;
using ZALVATIA.CSDLGIA.Services.WebAPI.Models;
using System;
using ZALVATIA.CSDLGIA.Data.Dto;
using System.Web.Mvc;
using ZALVATIA.CSDLGIA.Services.Base;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Controllers.QuanTri.DanhMuc
{
    [CustomAuthorize(new ZALVATIA.TSNNTT.Data.Context.Permission[] {
        
    })]
    public class HeSoBacHangController : BaseController
    {
        private readonly IServiceHinhThucChonThau _svcHinhThucChonThau;
        private UnitOfWork _unitOfWork;
        public HeSoBacHangController(IServiceHinhThucChonThau svcHinhThucChonThau, IRepository<int> repository)
        {
            _svcHinhThucChonThau = svcHinhThucChonThau;
            _unitOfWork = new UnitOfWork(repository);
        }

        [System.Web.Mvc.HttpGet, System.Web.Mvc.AllowAnonymous]
        public async Task<IList<Select2ItemData>> GetAllHoSoBacHang4Select()
        {
            // Sorting happens on GIA_TRI as a string, so "10" comes before "9".
            var list = Repository.Filter<CH_BANG_GIA_HANG_DULIEU>(x => x.COT_ID != null && x.CH_COT.COT_ID == x.COT_ID
            && x.CH_COT.KIEU_GIA_TRI.Equals("label") &&  x.CH_BANG_GIA_HANG.BANG_GIA_HANG_ID == x.BANG_GIA_HANG_ID && x.CH_BANG_GIA_HANG.CH_BANG_GIA.CH_FORM_NHAP.MA_FORM_NHAP.Equals("TGTC_3")).OrderBy(x => x.GIA_TRI).ToList().Select(x =>
            {
                Select2ItemData item = new Select2ItemData();
                // int.Parse throws if any matching GIA_TRI is not an integer, which fails the
                // whole list.
                item.id = int.Parse(x.GIA_TRI);
                // The text keeps the raw string, so " 5" would show with its space while its id is
                // 5.
                item.text = x.GIA_TRI;
                return item;
            }).ToList();
            return list;
        }
    }
}
