/*
 * Manages roles through Web API: paged listing with plain, advanced-search or keyword filters,
 * counts that match each listing, lookup by id, create, update, single and bulk delete, a
 * role-code existence check and permission assignment. Each listing has a count action built from
 * the same predicates, so a client can page the rows and show a total. Create, update and
 * permission assignment open a transaction through the role service, stamp audit fields from the
 * current user where they apply, and call Commit only after the service call returns. An exception
 * leaves the using block without Commit.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto.Common;
using ZALVATIA.CSDLGIA.Data.Dto.HeThong;
using ZALVATIA.CSDLGIA.Services.Base;
using ZALVATIA.CSDLGIA.Services.HeThong;
using ZALVATIA.CSDLGIA.Services.WebAPI.Authorization;
using ZALVATIA.CSDLGIA.Services.WebAPI.Base;
using ZALVATIA.CSDLGIA.Services.WebAPI.Models;
using ZALVATIA.TSNNTT.Data.Context;
using ZALVATIA.Utils.Common;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Http;
using System;
using System.Web.Http;
using System.Threading.Tasks;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Controllers.HeThong
{
    [CustomAuthorize(new Permission[] { })]
    public class RoleController : BaseController
    {
        private IUserService _userService;
        private IRoleService _roleService;

        public RoleController(IRoleService roleService, IUserService userService)
        {
            _userService = userService;
            _roleService = roleService;
        }
        #region Init
        [HttpPost]
        public async Task<IEnumerable<RoleInfo>> GetAllRole(PagingParams pagingParams)
        {
            var result = await _roleService.FilterPaged<RoleInfo>(pagingParams.ToDtoPagingParams<ASPNETROLE, RoleInfo>()).ToListAsync();
            return result;
        }

        // Materializes the advanced-search page synchronously and pairs with GetTotalRolePaging,
        // which applies the same predicate type.
        [HttpPost]
        public async Task<List<RoleInfo>> GetAllRolesPaging(PagingParams<RoleAdvanceSearch, ASPNETROLE, RoleInfo> pagingParams)
        {
            var result = _roleService.GetAllRole(pagingParams.ToDtoPagingParams()).ToList();
            return result;
        }

        // Converts the advanced-search criteria into lambda expressions, applies them to the
        // service's GetAll query and counts the result.
        [HttpPost]
        public int GetTotalRolePaging(Predicate<RoleAdvanceSearch, RoleInfo> predicate)
        {
            var predicates = predicate.GetLambdaExpressions().ToList();
            var result = _roleService.GetAll()
                .WhereMany(predicates.ToArray()).Count();

            return result;
        }

        [HttpPost]
        public async Task<int> GetTotalRole(Predicate predicate)
        {
            var predicates = predicate.GetLambdaExpressions<RoleInfo>().ToList();
            var result = await _roleService.CountAsync<RoleInfo>(predicates.ToArray());

            return result;
        }

        // Returns whatever FindAsync yields when no role has this id.
        [HttpGet]
        public async Task<RoleInfo> GetRoleById(int id)
        {
            var result = await _roleService.FindAsync<RoleInfo>(x => x.Id == id);
            return result;
        }

        // The create time, creator id and creator username are set before the insert. The id
        // returned is read from the DTO after CreateAsync, so it is whatever the service has set
        // on the DTO by then.
        [HttpPost]
        public async Task<int> CreateRole(RoleCreate role)
        {
            using (var ts = _roleService.BeginTransaction())
            {
                role.CreateTime = DateTime.Now;
                role.CreateUserId = CurrentUser.UserId;
                role.CreatedByUsername = CurrentUser.Username;
                await _roleService.CreateAsync<RoleCreate>(CurrentUser.UserId, role);
                ts.Commit();
                return role.Id;
            }
        }

        // Only the update time and updater id are stamped, and the creation fields are left to the
        // service.
        [HttpPut]
        public async Task UpdateRole(int id, RoleUpdate role)
        {
            using (var ts = _roleService.BeginTransaction())
            {
                role.UpdateTime = DateTime.Now;
                role.UpdateUserId = CurrentUser.UserId;

                await _roleService.UpdateAsync<RoleUpdate, int>(CurrentUser.UserId, role);
                ts.Commit();
            }
        }

        // This action runs without an explicit transaction, unlike create and update.
        [HttpDelete]
        public async Task DeleteRole(int id)
        {
            await _roleService.DeleteAsync<int>(CurrentUser.UserId, id);
        }

        // The ids are comma-separated, so "3,7,12" deletes roles 3, 7 and 12. An empty or
        // non-numeric entry, as in "3,,7", makes int.Parse throw before anything is deleted.
        [HttpDelete]
        public async Task DeleteRoles(string ids)
        {
            await _roleService.DeleteAsync<int>(CurrentUser.UserId, ids.Split(',').Select(x => int.Parse(x)).ToArray());
        }

        // This overload keeps a role when keySearch appears, ignoring case, in either its RoleName
        // or its Description. GetTotalRole(predicate, keySearch) applies the same keyword
        // condition to produce the matching count.
        [HttpPost]
        public async Task<IEnumerable<RoleInfo>> GetAllRole(PagingParams pagingParams, string keySearch)
        {
            var result = await _roleService.FilterPaged<RoleInfo>(pagingParams.ToDtoPagingParams<ASPNETROLE, RoleInfo>(x =>
            x.RoleName.ToString().ToLower().Contains(keySearch.ToLower()) ||
            x.Description.ToLower().Contains(keySearch.ToLower())
            )).ToListAsync();
            return result;
        }

        [HttpPost]
        public async Task<int> GetTotalRole(Predicate predicate, string keySearch)
        {
            var Predicates = predicate.GetLambdaExpressions<RoleInfo>().ToList();
            Predicates.Add(x => x.Id != null);
            Predicates.Add(x => x.RoleName.ToString().ToLower().Contains(keySearch.ToLower())
            || x.Description.ToLower().Contains(keySearch.ToLower()));

            var result = await _roleService.CountAsync<RoleInfo>(Predicates.ToArray());

            return result;
        }
        #endregion

        #region Action
        // The name is compared with RoleCode. Passing roleId leaves that role out of the check, so
        // when role 5 holds code "ADMIN", the call (5, "ADMIN") returns false while (null,
        // "ADMIN") returns true.
        [HttpGet]
        public async Task<bool> CheckRoleNameExisted(int? roleId, string roleName)
        {
            if (roleId.HasValue)
                return await _roleService.ContainAsync<RoleInfo>(x => x.RoleCode == roleName && x.Id != roleId.Value);
            else
                return await _roleService.ContainAsync<RoleInfo>(x => x.RoleCode == roleName);
        }

        // The role service replaces the permissions, and the transaction is committed only after
        // it finishes.
        [HttpPut]
        public async Task UpdateRolePermission(int id, RolesPermissionUpdate role)
        {
            using (var ts = _roleService.BeginTransaction())
            {
                await _roleService.UpdateRolePermission(role);
                ts.Commit();
            }
        }
        #endregion
    }
}
