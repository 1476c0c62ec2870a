/*
 * Returns every permission as a value and text pair through one GET action, behind the custom
 * authorization attribute with an empty permission list. The injected permission service projects
 * the permissions to SelectListItem<string>, and the controller turns them into a list
 * asynchronously.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto.Common;
using ZALVATIA.CSDLGIA.Data.Dto.HeThong;
using ZALVATIA.CSDLGIA.Services.Base;
using ZALVATIA.CSDLGIA.Services.HeThong;
using ZALVATIA.CSDLGIA.Services.WebAPI.Authorization;
using ZALVATIA.CSDLGIA.Services.WebAPI.Base;
using ZALVATIA.CSDLGIA.Services.WebAPI.Models;
using ZALVATIA.CSDLGIA.Services.WebAPI.Predicates;
using ZALVATIA.TSNNTT.Data.Context;
using ZALVATIA.Utils.Common;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Http;
using System;
using System.Web.Mvc;
using System.Threading.Tasks;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Controllers.HeThong
{
    [CustomAuthorize(new Permission[] { })]
    public class PrivilegeController : BaseController
    {

        private IPermissionService _privilegeService;

        public PrivilegeController(IPermissionService privilegeService)
        {
            _privilegeService = privilegeService;
        }

        [HttpGet]
        public async Task<IList<SelectListItem<string>>> GetListPrivilege()
        {
            return await _privilegeService.All<SelectListItem<string>>().ToListAsync();
        }
    }
}
