/*
 * Decides for each entity whether the base repository writes an audit entry. The allowed module
 * names come from the comma-separated system parameter NHAT_KY_HE_THONG. They are read through the
 * shared cache on first use and then kept for this instance's lifetime. An entity is audited only
 * when its module name is in that list.
 */
using ZALVATIA.Utils.Repository.EntityFramework;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.Utils.Common;
using ZALVATIA.Utils.Repository.Audit;
using ZALVATIA.CSDLGIA.Services.Common;
using ZALVATIA.CSDLGIA.Data.Dto.Common;

namespace ZALVATIA.CSDLGIA.Services.Base
{
    public class CSDLGIARepository : Repository<CSDLGIA2Entities, ASPNETUSER, int>
    {
        private CacheService _cacheService;
        /// <summary>
        /// Null until the first ShouldAuditLog call fills it, then reused by this instance without
        /// asking the cache again.
        /// </summary>
        private List<string> _auditLogModules;

        public CSDLGIARepository(CSDLGIA2Entities context, CacheService cacheService) : base(context)
        {
            _cacheService = cacheService;
        }
        protected override bool ShouldAuditLog<TEntity>(TEntity entity)
        {
            if (_auditLogModules == null)
            {
                _auditLogModules = _cacheService.GetOrReplace(CacheKeys.AUDIT_LOG_MODULES, this, x =>
                {
                    var parameter = x.Find<SYSTEM_PARAMETERS>("NHAT_KY_HE_THONG");
                    // A missing parameter or null VALUE gives an empty list, so nothing is
                    // audited; "A,B" gives A and B, but nothing is trimmed, so "A, B" gives " B".
                    return parameter != null && parameter.VALUE != null ? parameter.VALUE.Split(',').ToList() : new List<string>();
                });
            }
            return _auditLogModules != null && _auditLogModules.Contains(GetLogModule(entity));
        }

        private string GetLogModule<TEntity>(TEntity entity)
        {
            var entityType = entity.GetType();
            // An attribute GroupName wins over the type name, so several entity types can map to
            // one module.
            var attribute = entityType.GetCustomAttribute<AuditLogAttribute>();
            if (attribute != null && attribute.GroupName != null)
            {
                return attribute.GroupName;
            }
            // Entity Framework proxy types have DynamicProxies in their full name; their base type
            // is the mapped entity, whose name is used instead.
            if (entityType.FullName.Contains("DynamicProxies"))
            {
                entityType = entityType.BaseType;
            }
            return entityType.Name;
        }
    }
}
