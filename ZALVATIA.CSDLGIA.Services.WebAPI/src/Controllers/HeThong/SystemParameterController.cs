/*
 * Declares a Web API controller for system parameters under the custom authorization attribute
 * with an empty permission array. Its constructor stores an injected parameter service in a
 * private field, and it adds no actions beyond what it inherits from BaseController.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto.Common;
using ZALVATIA.CSDLGIA.Data.Dto.HeThong;
using ZALVATIA.CSDLGIA.Services.HeThong;
using ZALVATIA.CSDLGIA.Services.Base;
using ZALVATIA.CSDLGIA.Services.WebAPI.Authorization;
using ZALVATIA.CSDLGIA.Services.WebAPI.Predicates;
using ZALVATIA.CSDLGIA.Services.WebAPI.Base;
using ZALVATIA.CSDLGIA.Services.WebAPI.Models;
using ZALVATIA.TSNNTT.Data.Context;
using ZALVATIA.Utils.Common;
using System.Linq.Expressions;
using System.Net.Http;
using System.Data.Entity;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Controllers.HeThong
{
    [CustomAuthorize(new Permission[] { })]
    public class SystemParameterController : BaseController
    {
        private ISystemParameterService _systemParamterService;

        public SystemParameterController(ISystemParameterService systemParamterService)
        {
            _systemParamterService = systemParamterService;
        }
    }
}
