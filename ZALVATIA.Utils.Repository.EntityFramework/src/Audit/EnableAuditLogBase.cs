/*
 * Builds audit-log rows for inserts, updates and deletes of an entity and stages them in the same
 * DbContext as the change. A repository calls OnCreateLog, OnUpdateLog or OnDeleteLog and passes
 * itself. Each method gets the repository's TContext, creates a TAuditLog and fills in its type,
 * time, user, entity name, key text, display text, group and request origin. It then lets
 * OnProcessingLog adjust the row and adds it to the context. Nothing is saved here, so the
 * repository's next SaveChanges writes the rows, and updates produce one row per changed column
 * marked with AuditLogAttribute.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Entity;
using System.Web;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Core.Metadata.Edm;
using System.Reflection;
using ZALVATIA.Utils.Repository.Audit;
using ZALVATIA.Utils.Common;



namespace ZALVATIA.Utils.Repository.EntityFramework.Audit
{
    /// <summary>
    /// 操作审计日志基类，可以被不同的数据库Context继承实现。
    /// </summary>
    /// <typeparam name="TContext">数据库Context类型</typeparam>
    /// <typeparam name="TUser">用户类型</typeparam>
    /// <typeparam name="TUserKey">UserKey的类型或用户id类型</typeparam>
    /// <typeparam name="TAuditLog">AuditLog的EntityName类型</typeparam>
    public abstract class EnableAuditLogBase<TContext, TUser, TUserKey, TAuditLog>
        : IEnableAuditLog<TUserKey>
        where TContext : DbContext
        where TUserKey : struct
        where TUser : IIdentifier<TUserKey>
        where TAuditLog : IAuditLog<TUser, TUserKey>
    {
        /// <summary>
        /// Writes a single insert row. EntityValue and EntityText are read from the entity as it
        /// stands when this is called, so they hold whatever key values it has at that moment.
        /// </summary>
        public virtual void OnCreateLog<TEntity>(IRepository<TUserKey> repo, TEntity entity, TUserKey userKey) where TEntity : class
        {
            var dbContext = repo.GetDbContext<TContext>();

            // Activator.CreateInstance needs TAuditLog to have a public parameterless constructor
            // and throws MissingMethodException otherwise.
            var auditLogEntity = (TAuditLog)Activator.CreateInstance(typeof(TAuditLog));

            auditLogEntity.LogType = 1;  // LogType 1 = Insert
            auditLogEntity.LogDate = DateTime.Now;
            auditLogEntity.LogByUserId = userKey;
            // The generic type argument's name is used rather than entity.GetType(), so a runtime
            // proxy subclass does not change the logged name.
            auditLogEntity.EntityName = typeof(TEntity).Name;
            auditLogEntity.EntityValue = GetEntityKeyValues<TEntity>(dbContext, entity);
            auditLogEntity.EntityText = GetEntityText<TEntity>(dbContext, entity);
            auditLogEntity.GroupName = GetEntityGroup<TEntity>(dbContext, entity);

            // HttpContext.Current is null outside an ASP.NET request, for example in a background
            // job, and Origin is then left unset.
            if (HttpContext.Current != null)
                auditLogEntity.Origin = HttpContext.Current.Request.UserHostAddress;

            // The hook sees the fully populated row and can change any field before it is staged.
            OnProcessingLog(repo, entity, userKey, auditLogEntity);

            // Add only stages the row in the context; it reaches the database together with the
            // entity change when the repository's SaveChanges runs.
            dbContext.Set(typeof(TAuditLog)).Add(auditLogEntity);
        }

        /// <summary>
        /// Writes one row per changed column. The change list comes from repo.GetAuditLogEntries,
        /// and each entry carries a column name, data type and original and current values as text.
        /// </summary>
        public virtual void OnUpdateLog<TEntity>(IRepository<TUserKey> repo, TEntity entity, TUserKey userKey) where TEntity : class
        {
            var dbContext = repo.GetDbContext<TContext>();
            var changes = repo.GetAuditLogEntries(entity);
            if (changes.Any())
            {
                // Computed once and shared by every row of this call; when the text column itself
                // changed, the text is its pre-update value.
                var keyValues = GetEntityKeyValues<TEntity>(dbContext, entity);
                var txtValue = GetEntityText<TEntity>(dbContext, entity, changes);
                foreach (var item in changes)
                {
                    // Only properties carrying AuditLogAttribute are logged; other changed columns
                    // produce no row.
                    var attr = entity.GetPropertyAttribute<AuditLogAttribute>(item.ColumnName);
                    if (attr != null)   // 如果自定义属性类型为AuditLog时候
                    {
                        var auditLogEntity = (TAuditLog)Activator.CreateInstance(typeof(TAuditLog));
                        auditLogEntity.LogType = 2;  // LogType 2 = Update
                        auditLogEntity.LogDate = DateTime.Now;
                        auditLogEntity.LogByUserId = userKey;
                        auditLogEntity.EntityName = typeof(TEntity).Name;
                        auditLogEntity.EntityValue = keyValues;
                        auditLogEntity.EntityText = txtValue;
                        auditLogEntity.FieldName = item.ColumnName;   // 操作修改的字段名称
                        auditLogEntity.GroupName = GetEntityGroup<TEntity>(dbContext, entity);

                        if (HttpContext.Current != null)
                            auditLogEntity.Origin = HttpContext.Current.Request.UserHostAddress;

                        // Binary columns such as images are not stored, and both sides get a fixed
                        // marker text.
                        if (item.DataType == typeof(byte[]))
                        {
                            // 字段类型为二进制（Image）
                            auditLogEntity.FromValue = "binary data";
                            auditLogEntity.ToValue = "binary data";
                        }
                        else
                        {
                            auditLogEntity.FromValue = item.OriginalValue;
                            auditLogEntity.ToValue = item.CurrentValue;
                            // Any exception during translation is swallowed, and each value keeps
                            // whatever it held at that point, so a failed lookup leaves the
                            // untranslated text.
                            try
                            {
                                if (attr.ReferenceType != null)
                                {
                                    // Each enum member is compared with both values through
                                    // To<int>, and a match is replaced by that member's
                                    // description; for example, a status going from 0 to 2 is
                                    // logged with the descriptions of the members valued 0 and 2.
                                    if (attr.ReferenceType.IsEnum)
                                    {
                                        // 枚举值转成枚举字段合名称（如：0 转成 N）
                                        foreach (Enum em in Enum.GetValues(attr.ReferenceType))
                                        {
                                            if (auditLogEntity.FromValue.To<int>() == em.To<int>())
                                            {
                                                auditLogEntity.FromValue = em.GetEnumDescription();
                                            }
                                            if (auditLogEntity.ToValue.To<int>() == em.To<int>())
                                            {
                                                auditLogEntity.ToValue = em.GetEnumDescription();
                                            }
                                                
                                        }
                                    }
                                    else if (!string.IsNullOrEmpty(attr.TextProperty))
                                    {
                                        // Convert.ChangeType cannot target Nullable<T>, so a
                                        // nullable key column such as int? is converted to its
                                        // underlying int before Find.
                                        var nullableType = Nullable.GetUnderlyingType(item.DataType);
                                        // 如果引用类型有TextProperty属性，就转成相应值
                                        if (!string.IsNullOrEmpty(auditLogEntity.FromValue))
                                        {
                                            // Example: a CategoryId going from "3" to "7", with
                                            // ReferenceType set to a category entity and
                                            // TextProperty set to "Name", is logged with the two
                                            // categories' names. An empty value is skipped because
                                            // there is no key to look up.
                                            auditLogEntity.FromValue =
                                                dbContext.Set(attr.ReferenceType)
                                                    .Find(Convert.ChangeType(auditLogEntity.FromValue, nullableType ?? item.DataType))
                                                    .GetProperty(attr.TextProperty)
                                                    .ToStringOrDefault();
                                        }
                                        if (!string.IsNullOrEmpty(auditLogEntity.ToValue))
                                        {
                                            auditLogEntity.ToValue =
                                                dbContext.Set(attr.ReferenceType)
                                                    .Find(Convert.ChangeType(auditLogEntity.ToValue, nullableType ?? item.DataType))
                                                    .GetProperty(attr.TextProperty)
                                                    .ToStringOrDefault();
                                        }
                                    }
                                }
                            }
                            catch
                            {
                            }
                        }
                        // Runs once per logged column, so an override can run several times for
                        // one update.
                        OnProcessingLog(repo, entity, userKey, auditLogEntity);
                        dbContext.Set(typeof(TAuditLog)).Add(auditLogEntity);
                    }
                }
            }
        }

        /// <summary>
        /// Writes one delete row. The repository calls this before the entity is removed or
        /// soft-deleted, so the key and text still come from its loaded values.
        /// </summary>
        public virtual void OnDeleteLog<TEntity>(IRepository<TUserKey> repo, TEntity entity, TUserKey userKey) where TEntity : class
        {
            var dbContext = repo.GetDbContext<TContext>();

            var auditLogEntity = (TAuditLog)Activator.CreateInstance(typeof(TAuditLog));

            auditLogEntity.LogType = 4;  // LogType 4 = Delete
            auditLogEntity.LogDate = DateTime.Now;
            auditLogEntity.LogByUserId = userKey;
            auditLogEntity.EntityName = typeof(TEntity).Name;
            auditLogEntity.EntityValue = GetEntityKeyValues(dbContext, entity);
            auditLogEntity.EntityText = GetEntityText<TEntity>(dbContext, entity);
            auditLogEntity.GroupName = GetEntityGroup<TEntity>(dbContext, entity);

            if (HttpContext.Current != null)
                auditLogEntity.Origin = HttpContext.Current.Request.UserHostAddress;

            OnProcessingLog(repo, entity, userKey, auditLogEntity);

            dbContext.Set(typeof(TAuditLog)).Add(auditLogEntity);
        }

        /// <summary>
        /// Extension point that does nothing by default; an override receives each populated log
        /// just before it is added to the context.
        /// </summary>
        protected virtual void OnProcessingLog<TEntity>(IRepository<TUserKey> repo, TEntity entity, TUserKey userKey, TAuditLog log) where TEntity : class
        {
            return;
        }

        /// <summary>
        /// Joins the text form of every primary-key property with '|', in the order the model's
        /// metadata lists the key members; a single key 42 gives "42", and a composite key of 5 and
        /// 2 gives "5|2".
        /// </summary>
        protected string GetEntityKeyValues<TEntity>(TContext context, TEntity entity) where TEntity : class
        {
            // CreateObjectSet is used only to reach the entity set's key metadata; it throws if
            // TEntity is not mapped in the context's model.
            return string.Join("|", ((IObjectContextAdapter)context).ObjectContext.CreateObjectSet<TEntity>().EntitySet.ElementType.KeyMembers.Select(k => entity.GetProperty(k.Name).ToStringOrDefault()));
        }

        /// <summary>
        /// Chooses the readable name for the log. Without a class-level AuditLogAttribute that has
        /// a TextProperty, it falls back to the key values; otherwise it reads TextProperty from
        /// the entity or from the entity it references.
        /// </summary>
        protected string GetEntityText<TEntity>(TContext context, TEntity entity, IEnumerable<AuditLogEntry> changes = null) where TEntity : class
        {
            // Passing inherit: true also searches base classes, which matters when the runtime
            // type is a proxy derived from the entity class.
            var auditLogAttr = entity.GetType().GetCustomAttribute<AuditLogAttribute>(true);
            if (auditLogAttr != null && !string.IsNullOrEmpty(auditLogAttr.TextProperty))
            {
                // Create and delete pass no changes; an update whose changes leave out the text
                // column takes the same route below.
                if (changes == null || !changes.Any())
                {
                    if (auditLogAttr.ReferenceType != null && !string.IsNullOrEmpty(auditLogAttr.ReferenceProperty))
                    {
                        // ReferenceProperty holds a key of ReferenceType. Find loads that row,
                        // checking the context's tracked entities first, and the row's
                        // TextProperty becomes the text.
                        var referenceValue = context.Set(auditLogAttr.ReferenceType).Find(entity.GetProperty(auditLogAttr.ReferenceProperty));
                        return referenceValue.GetProperty(auditLogAttr.TextProperty).ToStringOrDefault();
                    }
                    else
                    {
                        return entity.GetProperty(auditLogAttr.TextProperty).ToStringOrDefault();
                    }
                }
                else
                {
                    // If the text column itself changed, its original value is used, so renaming
                    // "Alpha" to "Beta" is logged under "Alpha", the name the record had before.
                    var change = changes.FirstOrDefault(x => x.ColumnName == auditLogAttr.TextProperty);
                    if (change == null)
                    {
                        if (auditLogAttr.ReferenceType != null && !string.IsNullOrEmpty(auditLogAttr.ReferenceProperty))
                        {
                            var referenceValue = context.Set(auditLogAttr.ReferenceType).Find(entity.GetProperty(auditLogAttr.ReferenceProperty));
                            return referenceValue.GetProperty(auditLogAttr.TextProperty).ToStringOrDefault();
                        }
                        else
                        {
                            return entity.GetProperty(auditLogAttr.TextProperty).ToStringOrDefault();
                        }
                    }
                    else
                    {
                        return change.OriginalValue;
                    }
                }
            }
            else
            {
                // Without a usable attribute the text repeats the key values, for example "42".
                return GetEntityKeyValues(context, entity);
            }
        }

        protected string GetEntityGroup<TEntity>(TContext context, TEntity entity, IEnumerable<AuditLogEntry> changes = null) where TEntity : class
        {
            var auditLogAttr = entity.GetType().GetCustomAttribute<AuditLogAttribute>(true);
            // The group is the attribute's GroupName only when the class attribute also sets
            // TextProperty; in every other case it is the key values, as in the text fallback.
            if (auditLogAttr != null && !string.IsNullOrEmpty(auditLogAttr.TextProperty))
            {
                return auditLogAttr.GroupName;
            }
            else
            {
                return GetEntityKeyValues(context, entity);
            }
        }
    }
}
