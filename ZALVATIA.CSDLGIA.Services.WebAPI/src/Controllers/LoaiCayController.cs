/*
 * Declares a Web API controller for LoaiCay that sits under CustomAuthorize but exposes no
 * actions. Its constructor only stores the injected IServiceLoaiCay.
 */
namespace ZALVATIA.CSDLGIA.Services.WebAPI.Controllers
{
    using ZALVATIA.CSDLGIA.Data.Context;
    using ZALVATIA.CSDLGIA.Data.Dto;
    using ZALVATIA.CSDLGIA.Services.Base;
    using ZALVATIA.CSDLGIA.Services.WebAPI.Authorization;
    using ZALVATIA.CSDLGIA.Services.WebAPI.Base;
    using ZALVATIA.CSDLGIA.Services.WebAPI.Models;
    using ZALVATIA.TSNNTT.Data.Context;
    using ZALVATIA.Utils.Repository;
    using ZALVATIA.Utils.Service.Base;
    using System.Linq.Expressions;
    using System.Web.Http;
    [CustomAuthorize()]
    public class LoaiCayController : BaseController
    {
        private readonly IServiceLoaiCay _svcLoaiCay;
        private UnitOfWork _unitOfWork;
        public LoaiCayController(IServiceLoaiCay svcLoaiCay, IRepository<int> repository)
        {
            this._svcLoaiCay = svcLoaiCay;
            // A new UnitOfWork is built for each controller instance from the repository the
            // container supplies.
            this._unitOfWork = new UnitOfWork(repository);
        }
    }
}
