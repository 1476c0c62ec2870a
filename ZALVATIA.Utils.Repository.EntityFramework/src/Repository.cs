/*
 * Extends the base Repository<TContext> so every insert, update and delete also stamps who made
 * the change and when, and writes audit rows in the same context. Each write sets the ICreateInfo,
 * IUpdateInfo or IDeleteInfo fields. If the entity implements IEnableAuditLog and ShouldAuditLog
 * allows it, the repository passes itself and the entity to the entity's own logging methods,
 * which add log rows to _dbContext. A single SaveChanges then writes the entity changes and the
 * log rows together. Entities implementing IDeleteInfo are soft-deleted by stamping; others are
 * removed after an optional ICascadeDelete hook.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using ZALVATIA.Utils.Repository.Audit;
using System.Linq.Expressions;

namespace ZALVATIA.Utils.Repository.EntityFramework
{
    /// <summary>
    /// 以泛型TUserKey为用户Id的Repository，用于数据修改的操作审计的日志记录从而提供详细的历史查看.
    /// </summary>
    /// <typeparam name="TContext">数据库XXXContext</typeparam>
    /// <typeparam name="TUser">用户类型</typeparam>
    /// <typeparam name="TUserKey">用户Id的类型</typeparam>
    public class Repository<TContext, TUser, TUserKey> : Repository<TContext>, IRepository<TUserKey>
        where TContext : DbContext, new()
        where TUserKey : struct
        where TUser : IIdentifier<TUserKey>
    {
        public Repository(TContext dbContext = null)
            : base(dbContext)
        {
        }

        /// <summary>
        /// 设置是否是事务处理
        /// </summary>
        /// <param name="inTransaction"></param>
        public void SetInTransaction(bool inTransaction)
        {
            // Only the synchronous Create reads this flag. While it is true, Create leaves saving
            // to Commit, so several creates can be saved together. The Delete methods and
            // CreateAsync save regardless of it.
            _inTransaction = inTransaction;
        }

        /// <summary>
        /// 使用事务处理的情况下提交数据
        /// </summary>
        public void Commit()
        {
            // Saves everything staged since the last save, including audit rows that Create added
            // while the flag was set; it does not clear the flag.
            _dbContext.SaveChanges();
        }

        #region Create

        /// <summary>
        /// 批量新增记录
        /// </summary>
        /// <typeparam name="TEntity">泛型实体类型</typeparam>
        /// <param name="userId">执行数据修改的用户ID</param>
        /// <param name="entities">批量新增的实体</param>
        public virtual void Create<TEntity>(TUserKey userId, params TEntity[] entities) where TEntity : class
        {
            // Creation stamps are set before the entities are handed to the base, so the stamped
            // values are part of the inserted data.
            foreach (var entity in entities)
            {
                AddCreateInfo<TEntity>(entity, userId);
            }

            base.Create<TEntity>(entities);

            foreach (var entity in entities)
            {
                // Logs are built after base.Create, from each entity as it stands then, and are
                // only staged in the context.
                AddCreateLog<TEntity>(entity, userId);
            }

            // With the flag set, the staged logs and anything else in the context wait for Commit.
            if (!_inTransaction)
            {
                _dbContext.SaveChanges();
            }
        }

        /// <summary>
        /// 批量新增记录
        /// </summary>
        /// <typeparam name="TEntity">泛型实体类型</typeparam>
        /// <param name="userId">执行数据修改的用户ID</param>
        /// <param name="entities">批量新增的实体</param>
        public virtual async Task CreateAsync<TEntity>(TUserKey userId, params TEntity[] entities) where TEntity : class
        {
            foreach (var entity in entities)
            {
                AddCreateInfo<TEntity>(entity, userId);
            }

            await base.CreateAsync<TEntity>(entities);

            foreach (var entity in entities)
            {
                AddCreateLog<TEntity>(entity, userId);
            }

            // Unlike Create, this saves unconditionally, even after SetInTransaction(true).
            await _dbContext.SaveChangesAsync();
        }

        #endregion

        #region Delete

        /// <summary>
        /// 根据ID删除一个指定的实体;该ID类型必须与实体的主键类型一致.
        /// </summary>
        /// <typeparam name="TEntity">泛型实体类型</typeparam>
        /// <typeparam name="TKey">实体的主键类型</typeparam>
        /// <param name="userId">执行数据修改的用户ID</param>
        /// <param name="id">要删除实体的ID</param>
        /// <returns>受影响的记录数</returns>
        public virtual int Delete<TEntity, TKey>(TUserKey userId, TKey id) where TEntity : class
        {
            // Find returns null when no row has this key; the result goes straight to the
            // single-entity overload.
            TEntity entity = Find<TEntity>(id);
            return Delete<TEntity>(userId, entity);
        }

        /// <summary>
        /// 根据ID和主键以外的Predicate条件删除多个实体，该ID类型必须与实体的主键类型一致.
        /// </summary>
        /// <typeparam name="TEntity">泛型实体类型</typeparam>
        /// <typeparam name="TKey">实体的主键类型</typeparam>
        /// <param name="userId">执行数据修改的用户ID</param>
        /// <param name="ids">要删除实体的ID集合</param>
        /// <returns>受影响的记录数</returns>
        public virtual int Delete<TEntity, TKey>(TUserKey userId, TKey[] ids) where TEntity : class
        {
            // All ids are handled in one context and saved by a single SaveChanges, so the
            // deletions and their logs succeed or fail together.
            foreach (TKey id in ids)
            {
                TEntity entity = Find<TEntity>(id);
                // The log is added before the entity is stamped or removed, so it reads the
                // entity's values as loaded.
                AddDeleteLog<TEntity>(entity, userId);

                // Soft delete: an entity type implementing IDeleteInfo only gets its DeletedDate
                // and user set, and SaveChanges writes that as an update instead of a delete.
                if (typeof(IDeleteInfo).IsAssignableFrom(typeof(TEntity)))
                {
                    AddDeleteInfo<TEntity>(entity, userId);
                }
                else
                {
                    // The cascade hook gets the context before Remove, so whatever it stages is
                    // saved by the same SaveChanges.
                    var cascadeEntity = entity as ICascadeDelete<TContext>;
                    if (cascadeEntity != null)
                    {
                        cascadeEntity.OnDelete(_dbContext);
                    }

                    _dbContext.Set<TEntity>().Remove(entity);
                }

            }

            // The count covers every row written, log rows included; for example, two audited,
            // hard-deleted entities with one log row each give 4.
            return _dbContext.SaveChanges();
        }

        /// <summary>
        /// 删除指定实体；实体必须要设置主键完整；
        /// 只处理一个Delete的记录而不会有多表的级联删除
        /// 注意：如果你不想级联删除，但实体之间有孤立的零一对多关系，不要设置为级联删除
        /// </summary>
        /// <typeparam name="TEntity">泛型实体类型</typeparam>
        /// <param name="userId">执行数据修改的用户ID</param>
        /// <param name="entity">要删除的实体对象</param>
        /// <returns>受影响的记录数</returns>
        public virtual int Delete<TEntity>(TUserKey userId, TEntity entity) where TEntity : class
        {
            // An entity built outside the context, such as one holding only its key, is attached
            // so the change tracker can act on it; attaching treats it as already present in the
            // database.
            if (_dbContext.Entry<TEntity>(entity).State == System.Data.Entity.EntityState.Detached)
            {
                _dbContext.Set<TEntity>().Attach(entity);
            }

            AddDeleteLog<TEntity>(entity, userId);

            if (typeof(IDeleteInfo).IsAssignableFrom(typeof(TEntity)))
            {
                AddDeleteInfo<TEntity>(entity, userId);
            }
            else
            {
                var cascadeEntity = entity as ICascadeDelete<TContext>;
                if (cascadeEntity != null)
                {
                    cascadeEntity.OnDelete(_dbContext);
                }

                _dbContext.Set<TEntity>().Remove(entity);
            }

            return _dbContext.SaveChanges();
        }

        /// <summary>
        /// 批量删除
        /// 只处理一个Delete的记录而不会有多表的级联删除
        /// 注意：如果你不想级联删除，但实体之间有孤立的零一对多关系，不要设置为级联删除
        /// </summary>
        /// <typeparam name="TEntity">泛型实体类型</typeparam>
        /// <param name="userId">执行数据修改的用户ID</param>
        /// <param name="entities">实体集合</param>
        /// <returns>受影响的记录数</returns>
        public virtual int Delete<TEntity>(TUserKey userId, TEntity[] entities) where TEntity : class
        {
            foreach (TEntity entity in entities)
            {
                if (_dbContext.Entry<TEntity>(entity).State == System.Data.Entity.EntityState.Detached)
                {
                    _dbContext.Set<TEntity>().Attach(entity);
                }

                AddDeleteLog<TEntity>(entity, userId);

                if (typeof(IDeleteInfo).IsAssignableFrom(typeof(TEntity)))
                {
                    AddDeleteInfo<TEntity>(entity, userId);
                }
                else
                {
                    var cascadeEntity = entity as ICascadeDelete<TContext>;
                    if (cascadeEntity != null)
                    {
                        cascadeEntity.OnDelete(_dbContext);
                    }
                    _dbContext.Set<TEntity>().Remove(entity);
                }
            }

            return _dbContext.SaveChanges();
        }

        /// <summary>
        /// 根据ID和主键以外的Predicate条件删除多个实体，此ID类型必须与实体的主键类型一致.
        /// </summary>
        /// <typeparam name="TEntity">泛型实体类型</typeparam>
        /// <param name="userId">执行数据修改的用户ID</param>
        /// <param name="predicates">查询条件</param>
        /// <returns>受影响的记录数</returns>
        public virtual int Delete<TEntity>(TUserKey userId, params Expression<Func<TEntity, bool>>[] predicates) where TEntity : class
        {
            // All matches are loaded into an array before the loop, so the query has finished
            // reading before any entity is marked removed.
            var entities = Filter<TEntity>(predicates).ToArray();

            foreach (TEntity entity in entities)
            {
                AddDeleteLog<TEntity>(entity, userId);

                if (typeof(IDeleteInfo).IsAssignableFrom(typeof(TEntity)))
                {
                    AddDeleteInfo<TEntity>(entity, userId);
                }
                else
                {
                    var cascadeEntity = entity as ICascadeDelete<TContext>;
                    if (cascadeEntity != null)
                    {
                        cascadeEntity.OnDelete(_dbContext);
                    }
                    _dbContext.Set<TEntity>().Remove(entity);
                }
            }

            return _dbContext.SaveChanges();
        }

        #endregion

        #region Delete Async

        /// <summary>
        /// 异步方式根据ID删除一个指定的实体;该ID类型必须与实体的主键类型一致.
        /// </summary>
        /// <typeparam name="TEntity">泛型实体类型</typeparam>
        /// <typeparam name="TKey">实体的主键类型</typeparam>
        /// <param name="userId">执行数据修改的用户ID</param>
        /// <param name="id">要删除实体的ID</param>
        /// <returns>受影响的记录数</returns>
        public virtual async Task<int> DeleteAsync<TEntity, TKey>(TUserKey userId, TKey id) where TEntity : class
        {
            TEntity entity = await FindAsync<TEntity>(id);
            return await DeleteAsync<TEntity>(userId, entity);
        }

        /// <summary>
        /// 根据ID和主键以外的Predicate条件删除多个实体，该ID类型必须与实体的主键类型一致.
        /// </summary>
        /// <typeparam name="TEntity">泛型实体类型</typeparam>
        /// <typeparam name="TKey">实体的主键类型</typeparam>
        /// <param name="userId">执行数据修改的用户ID</param>
        /// <param name="ids">要删除实体的ID集合</param>
        /// <returns>受影响的记录数</returns>
        public virtual async Task<int> DeleteAsync<TEntity, TKey>(TUserKey userId, params TKey[] ids) where TEntity : class
        {
            // Lookups are awaited one after another, because a DbContext does not support two
            // asynchronous operations running at once.
            foreach (TKey id in ids)
            {
                TEntity entity = await FindAsync<TEntity>(id);
                AddDeleteLog<TEntity>(entity, userId);

                if (typeof(IDeleteInfo).IsAssignableFrom(typeof(TEntity)))
                {
                    AddDeleteInfo<TEntity>(entity, userId);
                }
                else
                {
                    var cascadeEntity = entity as ICascadeDelete<TContext>;
                    if (cascadeEntity != null)
                    {
                        cascadeEntity.OnDelete(_dbContext);
                    }

                    _dbContext.Set<TEntity>().Remove(entity);
                }
            }

            return await _dbContext.SaveChangesAsync();
        }

        /// <summary>
        /// 异步方式，删除指定实体；实体必须要设置主键完整；
        /// 只处理一个Delete的记录而不会有多表的级联删除
        /// 注意：如果你不想级联删除，但实体之间有孤立的零一对多关系，不要设置为级联删除
        /// </summary>
        /// <typeparam name="TEntity">泛型实体类型</typeparam>
        /// <param name="userId">执行数据修改的用户ID</param>
        /// <param name="entity">要删除的实体对象</param>
        /// <returns>受影响的记录数</returns>
        public virtual async Task<int> DeleteAsync<TEntity>(TUserKey userId, TEntity entity) where TEntity : class
        {
            // Same steps as the synchronous single-entity Delete, ending in SaveChangesAsync.
            if (_dbContext.Entry<TEntity>(entity).State == System.Data.Entity.EntityState.Detached)
            {
                _dbContext.Set<TEntity>().Attach(entity);
            }

            AddDeleteLog<TEntity>(entity, userId);

            if (typeof(IDeleteInfo).IsAssignableFrom(typeof(TEntity)))
            {
                AddDeleteInfo<TEntity>(entity, userId);
            }
            else
            {
                var cascadeEntity = entity as ICascadeDelete<TContext>;
                if (cascadeEntity != null)
                {
                    cascadeEntity.OnDelete(_dbContext);
                }

                _dbContext.Set<TEntity>().Remove(entity);
            }

            return await _dbContext.SaveChangesAsync();
        }

        /// <summary>
        /// 异步方式，批量删除实体；
        /// 只处理一个Delete的记录而不会有多表的级联删除
        /// 注意：如果你不想级联删除，但实体之间有孤立的零一对多关系，不要设置为级联删除
        /// </summary>
        /// <typeparam name="TEntity">泛型实体类型</typeparam>
        /// <param name="userId">执行数据修改的用户ID</param>
        /// <param name="entities">要删除的实体对象</param>
        /// <returns>受影响的记录数</returns>
        public virtual async Task<int> DeleteAsync<TEntity>(TUserKey userId, params TEntity[] entities) where TEntity : class
        {
            foreach (TEntity entity in entities)
            {
                if (_dbContext.Entry<TEntity>(entity).State == System.Data.Entity.EntityState.Detached)
                {
                    _dbContext.Set<TEntity>().Attach(entity);
                }

                AddDeleteLog<TEntity>(entity, userId);

                if (typeof(IDeleteInfo).IsAssignableFrom(typeof(TEntity)))
                {
                    AddDeleteInfo<TEntity>(entity, userId);
                }
                else
                {
                    var cascadeEntity = entity as ICascadeDelete<TContext>;
                    if (cascadeEntity != null)
                    {
                        cascadeEntity.OnDelete(_dbContext);
                    }
                    _dbContext.Set<TEntity>().Remove(entity);
                }
            }

            return await _dbContext.SaveChangesAsync();
        }

        /// <summary>
        /// 根据ID和主键以外的Predicate条件异步方式删除多个实体，此ID类型必须与实体的主键类型一致.
        /// </summary>
        /// <typeparam name="TEntity">泛型实体类型</typeparam>
        /// <param name="userId">执行数据修改的用户ID</param>
        /// <param name="predicates">删除的条件</param>
        /// <returns>受影响的记录数</returns>
        public virtual async Task<int> DeleteAsync<TEntity>(TUserKey userId, params Expression<Func<TEntity, bool>>[] predicates) where TEntity : class
        {
            // ToArrayAsync loads all matches first, as in the synchronous version.
            var entities = await Filter<TEntity>(predicates).ToArrayAsync<TEntity>();
            foreach (TEntity entity in entities)
            {
                AddDeleteLog<TEntity>(entity, userId);

                if (typeof(IDeleteInfo).IsAssignableFrom(typeof(TEntity)))
                {
                    AddDeleteInfo<TEntity>(entity, userId);
                }
                else
                {
                    var cascadeEntity = entity as ICascadeDelete<TContext>;
                    if (cascadeEntity != null)
                    {
                        cascadeEntity.OnDelete(_dbContext);
                    }

                    _dbContext.Set<TEntity>().Remove(entity);
                }
            }

            return await _dbContext.SaveChangesAsync();
        }

        #endregion

        #region Update

        /// <summary>
        /// 批量修改
        /// </summary>
        /// <typeparam name="TEntity"></typeparam>
        /// <param name="userId">执行数据修改的用户ID</param>
        /// <param name="entities">要修改的集合</param>
        /// <returns>受影响的记录数</returns>
        public virtual int Update<TEntity>(TUserKey userId, params TEntity[] entities) where TEntity : class
        {
            // For each entity the log is built before the update stamp is set, so the new
            // LastUpdatedDate and LastUpdatedUserId values are not yet on the entity when its
            // changes are read.
            foreach (TEntity entity in entities)
            {
                _dbContext.Entry<TEntity>(entity);
                AddUpdateLog<TEntity>(entity, userId);
                AddUpdateInfo<TEntity>(entity, userId);
            }
            // The base method receives the stamped entities, and its return value is passed on.
            return base.Update(entities);
        }

        /// <summary>
        /// 异步批量修改
        /// </summary>
        /// <typeparam name="TEntity"></typeparam>
        /// <param name="userId">执行数据修改的用户ID</param>
        /// <param name="entities">要修改的集合</param>
        /// <returns>受影响的记录数</returns>
        public virtual async Task<int> UpdateAsync<TEntity>(TUserKey userId, params TEntity[] entities) where TEntity : class
        {
            foreach (TEntity entity in entities)
            {
                _dbContext.Entry<TEntity>(entity);
                AddUpdateLog<TEntity>(entity, userId);
                AddUpdateInfo<TEntity>(entity, userId);
            }
            return await base.UpdateAsync(entities);
        }

        #endregion

        #region 插入用户Id属性的操作审计，比如插入修改人ID，删除人ID等
        /// <summary>
        /// 为新增的记录加上新增时间和用户ID
        /// </summary>
        /// <typeparam name="TEntity"></typeparam>
        /// <param name="entity">实体记录</param>
        /// <param name="userId">用户id</param>
        private void AddCreateInfo<TEntity>(TEntity entity, TUserKey? userId)
        {
            // ICreateInfo alone sets only the date; the user id also needs the generic
            // ICreateInfo<TUser, TUserKey>. Callers in this class always pass a value, so HasValue
            // holds.
            if (entity is ICreateInfo)
            {
                (entity as ICreateInfo).CreatedDate = DateTime.Now;

                if (userId.HasValue && entity is ICreateInfo<TUser, TUserKey>)
                {
                    (entity as ICreateInfo<TUser, TUserKey>).CreatedUserId = userId.Value;
                }
            }
        }

        /// <summary>
        /// 为修改的记录加上修改时间和用户ID
        /// </summary>
        /// <typeparam name="TEntity"></typeparam>
        /// <param name="entity">实体记录</param>
        /// <param name="userId">用户id</param>
        private void AddUpdateInfo<TEntity>(TEntity entity, TUserKey? userId)
        {
            // Same rule for updates: the date comes from IUpdateInfo, and the user id is set only
            // through IUpdateInfo<TUser, TUserKey>.
            if (entity is IUpdateInfo)
            {
                (entity as IUpdateInfo).LastUpdatedDate = DateTime.Now;

                if (userId.HasValue && entity is IUpdateInfo<TUser, TUserKey>)
                {
                    (entity as IUpdateInfo<TUser, TUserKey>).LastUpdatedUserId = userId.Value;
                }
            }
        }

        /// <summary>
        /// 为删除的记录加上删除时间和用户ID
        /// </summary>
        /// <typeparam name="TEntity"></typeparam>
        /// <param name="entity">实体记录</param>
        /// <param name="userId">用户id</param>
        private void AddDeleteInfo<TEntity>(TEntity entity, TUserKey? userId)
        {
            // Same rule for deletes. The Delete methods call this only when TEntity implements
            // IDeleteInfo, so this stamp is the soft delete itself.
            if (entity is IDeleteInfo)
            {
                (entity as IDeleteInfo).DeletedDate = DateTime.Now;

                if (userId.HasValue && entity is IDeleteInfo<TUser, TUserKey>)
                {
                    (entity as IDeleteInfo<TUser, TUserKey>).DeletedUserId = userId.Value;
                }
            }
        }
        #endregion

        #region 操作记录审计

        /// <summary>
        /// 根据实体记录的insert操作日志的处理
        /// </summary>
        /// <typeparam name="TEntity"></typeparam>
        /// <param name="entity">实体记录</param>
        /// <param name="userId">用户id</param>
        private void AddCreateLog<TEntity>(TEntity entity, TUserKey userId) where TEntity : class
        {
            // ShouldAuditLog is checked first; an entity that does not implement IEnableAuditLog
            // is never logged, whatever the override returns.
            if (ShouldAuditLog<TEntity>(entity) && entity is IEnableAuditLog<TUserKey>)
            {
                (entity as IEnableAuditLog<TUserKey>).OnCreateLog<TEntity>(this, entity, userId);
            }
        }

        /// <summary>
        /// 根据实体记录的update操作日志的处理
        /// </summary>
        /// <typeparam name="TEntity"></typeparam>
        /// <param name="entity">实体记录</param>
        /// <param name="userId">用户id</param>
        private void AddUpdateLog<TEntity>(TEntity entity, TUserKey userId) where TEntity : class
        {
            var entry = _dbContext.Entry<TEntity>(entity);
            if (entry.State == System.Data.Entity.EntityState.Detached)
            {
                // Setting Modified attaches a detached entity and marks every property as changed,
                // with original values equal to the current ones.
                entry.State = System.Data.Entity.EntityState.Modified;
                // An audited entity takes its original values from the stored row, so the log can
                // tell what changed.
                if (entity is IEnableAuditLog<TUserKey>)
                {
                    // GetDatabaseValues costs one database query for each detached audited entity.
                    entry.OriginalValues.SetValues(entry.GetDatabaseValues());
                }
            }
            // Only Modified entries are logged; a tracked entity whose state is Unchanged or Added
            // produces no update rows.
            if (ShouldAuditLog<TEntity>(entity) && entity is IEnableAuditLog<TUserKey> && entry.State == System.Data.Entity.EntityState.Modified)
            {
                (entity as IEnableAuditLog<TUserKey>).OnUpdateLog<TEntity>(this, entity, userId);
            }
        }

        /// <summary>
        /// 根据实体记录的delete操作日志的处理
        /// </summary>
        /// <typeparam name="TEntity"></typeparam>
        /// <param name="entity">实体记录</param>
        /// <param name="userId">用户id</param>
        private void AddDeleteLog<TEntity>(TEntity entity, TUserKey userId) where TEntity : class
        {
            if (ShouldAuditLog<TEntity>(entity) && entity is IEnableAuditLog<TUserKey>)
            {
                (entity as IEnableAuditLog<TUserKey>).OnDeleteLog<TEntity>(this, entity, userId);
            }
        }
        #endregion

        /// <summary>
        /// 重载这个方法来控制是否记录日志
        /// </summary>
        /// <typeparam name="TEntity"></typeparam>
        /// <param name="entity"></param>
        /// <returns></returns>
        protected virtual bool ShouldAuditLog<TEntity>(TEntity entity) where TEntity : class
        {
            // An override that returns false turns off create, update and delete logging for that
            // entity.
            return true;
        }
    }
}
