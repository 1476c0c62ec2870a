/*
 * Web API authorization attribute that first runs the base check and then, only when permissions
 * were passed to it, requires the current user's claim-derived privileges to contain at least one
 * of them.
 */
using ZALVATIA.CSDLGIA.Services.WebAPI.Base;
using ZALVATIA.TSNNTT.Data.Context;
using System.Linq;
using System.Web.Http;
using System.Web.Http.Controllers;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Authorization
{
    public class CustomAuthorize : AuthorizeAttribute
    {
        public Permission[] Permissions { get; private set; }

        public CustomAuthorize(params Permission[] permissions)
            : base()
        {

            Permissions = permissions;
        }

        protected override bool IsAuthorized(HttpActionContext actionContext)
        {
            if (!base.IsAuthorized(actionContext))
            {
                return false;
            }

            if (Permissions == null || !Permissions.Any())
            {
                return true;
            }

            var involvedPrivileges = UserIdentity.GetCurrentUserIdentity().Privileges;
            // A single match is enough: a user holding any one listed permission passes.
            return involvedPrivileges.Any(x => Permissions.Contains(x));
        }
    }
}
