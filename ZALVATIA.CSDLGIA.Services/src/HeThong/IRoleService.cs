/*
 * Role service contract over ASPNETROLE entities keyed by int, returning RoleInfo projections as
 * IQueryable so callers can compose queries before execution.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto.HeThong;
using ZALVATIA.Utils.Service.Base;
using System.Linq;
using System.Threading.Tasks;

namespace ZALVATIA.CSDLGIA.Services.HeThong
{
    public interface IRoleService : IGenericService<ASPNETROLE, int>
    {
        Task UpdateRolePermission(RolesPermissionUpdate role);

        IQueryable<RoleInfo> GetAll();
        /// <summary>
        /// PagingParams is typed on both ASPNETROLE and RoleInfo.
        /// </summary>
        IQueryable<RoleInfo> GetAllRole(PagingParams<ASPNETROLE, RoleInfo> pagingParams);
    }
}
