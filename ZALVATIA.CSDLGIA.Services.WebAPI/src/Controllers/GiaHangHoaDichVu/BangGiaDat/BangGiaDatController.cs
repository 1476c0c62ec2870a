/*
 * Web API controller for land price tables whose GET, POST, PUT and DELETE actions are bound to
 * HTTP verbs by attributes; it receives the land-price-table service through its constructor and
 * keeps it in a field for those actions.
 */
using ZALVATIA.CSDLGIA.Services.BangGiaDat;
using ZALVATIA.CSDLGIA.Services.WebAPI.Authorization;
using ZALVATIA.CSDLGIA.Services.WebAPI.Base;
using ZALVATIA.TSNNTT.Data.Context;
using ZALVATIA.Utils.Repository;
using System.Web.Http;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Controllers.GiaHangHoaDichVu.BangGiaDat
{
    /// <summary>
    /// The authorization attribute on the class covers every action below.
    /// </summary>
    [CustomAuthorize()]
    public class BangGiaDatController : BaseController
    {
        private readonly IBangGiaDatService _bangGiaDatService;
        public BangGiaDatController(IBangGiaDatService BangGiaDatService, IRepository<int> repository)
        {
            _bangGiaDatService = BangGiaDatService;
        }

        [HttpGet]
        public void GetAllBangGiaDat()
        {
        }

        [HttpGet]
        public void GetBangGiaDatbyId(int id)
        {
        }
        [HttpPost]
        public void CreateBangGiaDat(dynamic model)
        {
        }

        [HttpPut]
        public void UpdateBangGiaDat(int id, dynamic model)
        {
        }
        [HttpDelete]
        public void DeleteBangGiaDat(int id)
        {
        }
    }
}
