/*
 * Generic Entity Framework repository over one DbContext, given by the caller or created with new
 * TContext(). Queries go through Filter, which joins predicates with AND; Find, Count and their
 * async forms build on it. Create, Update and Delete change the context and save at once, except
 * that Create only queues while _inTransaction is true. GetAuditLogEntries reads tracked changes,
 * so it must run before the save that clears them. Dispose releases the context.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using ZALVATIA.Utils.Repository.Audit;

namespace ZALVATIA.Utils.Repository.EntityFramework
{
    /// <summary>
    /// 基于EF DbContext的Repository，不带用户审计；Repository&lt;TContext, TUser, TUserKey&gt;在此基础上加入审计.
    /// </summary>
    /// <typeparam name="TContext">数据库XXXContext</typeparam>
    public class Repository<TContext> : IRepository where TContext : DbContext, new()
    {
        protected TContext _dbContext;

        /// <summary>
        /// While true, Create only queues the entities; Commit or SaveChanges writes them.
        /// </summary>
        protected bool _inTransaction;

        /// <summary>
        /// Without an argument the repository creates its own context; in both cases Dispose
        /// disposes it.
        /// </summary>
        public Repository(TContext dbContext = null)
        {
            _dbContext = dbContext ?? new TContext();
        }

        #region Query

        /// <summary>
        /// Find by key looks at entities the context already tracks before querying the database,
        /// so an added but unsaved entity can be returned.
        /// </summary>
        public virtual TEntity Find<TEntity>(params object[] keyValues) where TEntity : class
        {
            return _dbContext.Set<TEntity>().Find(keyValues);
        }

        public virtual TEntity Find<TEntity>(params Expression<Func<TEntity, bool>>[] predicates) where TEntity : class
        {
            // No ordering is applied, so with several matches the row returned is whichever the
            // database yields first.
            return Filter<TEntity>(predicates).FirstOrDefault();
        }

        public virtual Task<TEntity> FindAsync<TEntity>(params object[] keyValues) where TEntity : class
        {
            return _dbContext.Set<TEntity>().FindAsync(keyValues);
        }

        public virtual Task<TEntity> FindAsync<TEntity>(params Expression<Func<TEntity, bool>>[] predicates) where TEntity : class
        {
            return Filter<TEntity>(predicates).FirstOrDefaultAsync();
        }

        public virtual TEntity FirstOrDefault<TEntity>(params Expression<Func<TEntity, bool>>[] predicates) where TEntity : class
        {
            return Find<TEntity>(predicates);
        }

        public virtual IQueryable<TEntity> All<TEntity>() where TEntity : class
        {
            // Returns the set itself, unfiltered and still composable, so callers can add clauses
            // before the query runs.
            return _dbContext.Set<TEntity>();
        }

        /// <summary>
        /// 按所有条件（AND）过滤；没有条件时返回全部记录
        /// </summary>
        public virtual IQueryable<TEntity> Filter<TEntity>(params Expression<Func<TEntity, bool>>[] predicates) where TEntity : class
        {
            IQueryable<TEntity> query = _dbContext.Set<TEntity>();
            // Each Where adds to one query; nothing reaches the database until the result is
            // enumerated, counted or read.
            if (predicates != null)
            {
                foreach (var predicate in predicates)
                {
                    query = query.Where(predicate);
                }
            }
            return query;
        }

        public virtual int Count<TEntity>(params Expression<Func<TEntity, bool>>[] predicates) where TEntity : class
        {
            return Filter<TEntity>(predicates).Count();
        }

        public virtual Task<int> CountAsync<TEntity>(params Expression<Func<TEntity, bool>>[] predicates) where TEntity : class
        {
            return Filter<TEntity>(predicates).CountAsync();
        }

        #endregion

        #region Create, Update, Delete

        public virtual void Create<TEntity>(params TEntity[] entities) where TEntity : class
        {
            _dbContext.Set<TEntity>().AddRange(entities);
            // Saved at once so generated keys can be read after the call, except inside a transaction.
            if (!_inTransaction)
            {
                _dbContext.SaveChanges();
            }
        }

        public virtual async Task CreateAsync<TEntity>(params TEntity[] entities) where TEntity : class
        {
            _dbContext.Set<TEntity>().AddRange(entities);
            await _dbContext.SaveChangesAsync();
        }

        /// <summary>
        /// 修改记录；未被跟踪的实体按整条修改附加到Context
        /// </summary>
        public virtual int Update<TEntity>(params TEntity[] entities) where TEntity : class
        {
            // SaveChanges writes every pending change in the context, not only these entities, and
            // the count covers every row written.
            AttachModified(entities);
            return _dbContext.SaveChanges();
        }

        public virtual async Task<int> UpdateAsync<TEntity>(params TEntity[] entities) where TEntity : class
        {
            AttachModified(entities);
            return await _dbContext.SaveChangesAsync();
        }

        private void AttachModified<TEntity>(TEntity[] entities) where TEntity : class
        {
            foreach (var entity in entities)
            {
                var entry = _dbContext.Entry<TEntity>(entity);
                // Entities already tracked keep their state, so only their changed columns are
                // written; detached ones are marked Modified as a whole, writing every column.
                if (entry.State == EntityState.Detached)
                {
                    // If the context already tracks a different instance with the same key, Attach
                    // throws.
                    _dbContext.Set<TEntity>().Attach(entity);
                    entry.State = EntityState.Modified;
                }
            }
        }

        /// <summary>
        /// 物理删除符合条件的记录
        /// </summary>
        public virtual int Delete<TEntity>(params Expression<Func<TEntity, bool>>[] predicates) where TEntity : class
        {
            // Rows are loaded first and then removed, so deleting N rows costs one query plus N
            // DELETE statements; with no predicates every row of the table is deleted.
            _dbContext.Set<TEntity>().RemoveRange(Filter<TEntity>(predicates).ToList());
            return _dbContext.SaveChanges();
        }

        public virtual async Task<int> DeleteAsync<TEntity>(params Expression<Func<TEntity, bool>>[] predicates) where TEntity : class
        {
            _dbContext.Set<TEntity>().RemoveRange(await Filter<TEntity>(predicates).ToListAsync());
            return await _dbContext.SaveChangesAsync();
        }

        #endregion

        public virtual int SaveChanges()
        {
            return _dbContext.SaveChanges();
        }

        public virtual Task<int> SaveChangesAsync()
        {
            return _dbContext.SaveChangesAsync();
        }

        public virtual ITransaction BeginTransaction()
        {
            // The wrapped database transaction uses this context's connection, so later saves on
            // the context run inside it until it ends.
            return new Transaction(_dbContext.Database.BeginTransaction());
        }

        public virtual T GetDbContext<T>() where T : class
        {
            // Returns null when the context is not a T.
            return _dbContext as T;
        }

        /// <summary>
        /// 被跟踪且已修改的实体中值有变化的字段（原值和新值）
        /// </summary>
        public virtual IEnumerable<AuditLogEntry> GetAuditLogEntries<TEntity>(TEntity entity) where TEntity : class
        {
            var entry = _dbContext.Entry<TEntity>(entity);
            // Added, deleted and unchanged entities give an empty list; after SaveChanges a
            // modified entity becomes Unchanged, so this must be called before saving.
            if (entry.State != EntityState.Modified)
            {
                return new List<AuditLogEntry>();
            }
            // Values are compared with object.Equals, so equal boxed values count as unchanged; a
            // column changed from 5 to 7 gives OriginalValue "5" and CurrentValue "7", and a null
            // value stays null.
            return entry.OriginalValues.PropertyNames
                .Where(name => !Equals(entry.OriginalValues[name], entry.CurrentValues[name]))
                .Select(name => new AuditLogEntry
                {
                    ColumnName = name,
                    DataType = entity.GetType().GetProperty(name).PropertyType,
                    OriginalValue = entry.OriginalValues[name]?.ToString(),
                    CurrentValue = entry.CurrentValues[name]?.ToString()
                })
                .ToList();
        }

        public void Dispose()
        {
            // The context is disposed even when the caller passed it in.
            _dbContext.Dispose();
        }
    }
}
