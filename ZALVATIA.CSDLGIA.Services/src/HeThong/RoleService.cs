/*
 * Manages ASPNETROLE records through the inherited repository: it projects roles into RoleInfo
 * rows, pages them, and replaces a role's permission set. GetAll builds the base projection, which
 * GetAllRole narrows with filters, sorting and paging. UpdateRolePermission looks permissions up
 * by name and syncs the role's collection before saving.
 */
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Dynamic;
using System.Threading.Tasks;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto.HeThong;
using ZALVATIA.Utils.Common;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Base;
using ZALVATIA.Utils.Service.Implementation;

namespace ZALVATIA.CSDLGIA.Services.HeThong
{
    public class RoleService : GenericService<ASPNETROLE, int>, IRoleService
    {
        public RoleService(IRepository<int> repository) : base(repository)
        {

        }

        /// <summary>
        /// Makes the role's permissions equal the named set. Example: the role has A and B and the
        /// request names B and C, so A is removed, C is added and B is kept.
        /// </summary>
        public async Task UpdateRolePermission(RolesPermissionUpdate role)
        {
            // Names with no matching PERMISSION row are dropped without error.
            var permission = await _repository.Filter<PERMISSION>(x => role.Permissions.Contains(x.NAME)).ToListAsync();
            var roleToEdit = await _repository.FindAsync<ASPNETROLE>(role.Id);
            // Iterates a copy, because removing from the collection being enumerated would throw.
            foreach (var x in roleToEdit.PERMISSIONS.ToList())
            {
                if (!permission.Contains(x))
                {
                    roleToEdit.PERMISSIONS.Remove(x);
                }
            }

            foreach (var x in permission)
            {
                if (!roleToEdit.PERMISSIONS.Contains(x))
                {
                    roleToEdit.PERMISSIONS.Add(x);
                }
            }
            // Removals and additions are saved together in one call.
            await _repository.SaveChangesAsync();
        }

        public IQueryable<RoleInfo> GetAllRole(PagingParams<ASPNETROLE, RoleInfo> pagingParams)
        {
            var query = GetAll();
            // Each predicate narrows the query, so a row must satisfy all of them.
            if (pagingParams.Predicates != null && pagingParams.Predicates.Any())
            {
                query = query.WhereMany(pagingParams.Predicates);
            }
            if (pagingParams.SortExpression != null)
            {
                query = query.OrderBy(pagingParams.SortExpression);
                // Skip is applied only after ordering, because LINQ to Entities rejects Skip on an
                // unordered query. Without a sort expression, StartingIndex is ignored.
                if (pagingParams.StartingIndex > 0)
                {
                    query = query.Skip(pagingParams.StartingIndex);
                }
            }
            // A PageSize of 0 or less returns all remaining rows. Example: StartingIndex 20 and
            // PageSize 10 give rows 21 to 30.
            if (pagingParams.PageSize > 0)
            {
                query = query.Take(pagingParams.PageSize);
            }
            return (query);
        }

        /// <summary>
        /// Returns an unexecuted query, so callers can still compose filters and paging before it
        /// runs.
        /// </summary>
        public IQueryable<RoleInfo> GetAll()
        {
            return (from c in _repository.GetDbContext<CSDLGIA2Entities>().ASPNETROLES select new RoleInfo()
            {
                Id = c.Id,
                RoleName = c.Name,
                NguoiTao = c.CreatedByUsername,
                Description = c.Description,
                NgayTao = c.CreatedDate,
                RoleCode = c.RoleCode,
                Permissions = c.PERMISSIONS.Select(x => x.NAME).ToList()
            });
        }
    }
}
