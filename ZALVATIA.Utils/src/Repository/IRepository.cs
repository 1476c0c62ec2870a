/*
 * Data access contract for entities of any class type: IRepository offers lookups, queries,
 * counts, writes, saving and transactions, and IRepository of TUserKey adds writes stamped with a
 * user key. BaseService uses the user-keyed side, and IEnableAuditLog receives it to write log
 * rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using ZALVATIA.Utils.Repository.Audit;

namespace ZALVATIA.Utils.Repository
{
    /// <summary>
    /// 数据访问接口（不带用户审计）
    /// </summary>
    public interface IRepository : IDisposable
    {
        TEntity Find<TEntity>(params object[] keyValues) where TEntity : class;
        TEntity Find<TEntity>(params Expression<Func<TEntity, bool>>[] predicates) where TEntity : class;
        Task<TEntity> FindAsync<TEntity>(params object[] keyValues) where TEntity : class;
        Task<TEntity> FindAsync<TEntity>(params Expression<Func<TEntity, bool>>[] predicates) where TEntity : class;
        TEntity FirstOrDefault<TEntity>(params Expression<Func<TEntity, bool>>[] predicates) where TEntity : class;
        /// <summary>
        /// All and Filter return IQueryable, so nothing runs until enumerated; BaseService chains
        /// ProjectTo and further Where calls onto All.
        /// </summary>
        IQueryable<TEntity> All<TEntity>() where TEntity : class;
        IQueryable<TEntity> Filter<TEntity>(params Expression<Func<TEntity, bool>>[] predicates) where TEntity : class;
        int Count<TEntity>(params Expression<Func<TEntity, bool>>[] predicates) where TEntity : class;
        Task<int> CountAsync<TEntity>(params Expression<Func<TEntity, bool>>[] predicates) where TEntity : class;
        /// <summary>
        /// Create overloads return nothing, while Update and Delete return an int.
        /// </summary>
        void Create<TEntity>(params TEntity[] entities) where TEntity : class;
        Task CreateAsync<TEntity>(params TEntity[] entities) where TEntity : class;
        int Update<TEntity>(params TEntity[] entities) where TEntity : class;
        Task<int> UpdateAsync<TEntity>(params TEntity[] entities) where TEntity : class;
        int Delete<TEntity>(params Expression<Func<TEntity, bool>>[] predicates) where TEntity : class;
        Task<int> DeleteAsync<TEntity>(params Expression<Func<TEntity, bool>>[] predicates) where TEntity : class;
        int SaveChanges();
        Task<int> SaveChangesAsync();
        /// <summary>
        /// BaseService.BeginTransaction hands this ITransaction straight to its callers.
        /// </summary>
        ITransaction BeginTransaction();
        T GetDbContext<T>() where T : class;
        /// <summary>
        /// Source of the per-column changes an audit log records for one entity.
        /// </summary>
        IEnumerable<AuditLogEntry> GetAuditLogEntries<TEntity>(TEntity entity) where TEntity : class;
    }

    /// <summary>
    /// 以TUserKey为用户Id、记录操作审计的数据访问接口
    /// </summary>
    public interface IRepository<TUserKey> : IRepository where TUserKey : struct
    {
        void SetInTransaction(bool inTransaction);
        void Commit();
        /// <summary>
        /// The overloads taking userId are the ones BaseService calls for create, update and
        /// delete.
        /// </summary>
        void Create<TEntity>(TUserKey userId, params TEntity[] entities) where TEntity : class;
        Task CreateAsync<TEntity>(TUserKey userId, params TEntity[] entities) where TEntity : class;
        int Update<TEntity>(TUserKey userId, params TEntity[] entities) where TEntity : class;
        Task<int> UpdateAsync<TEntity>(TUserKey userId, params TEntity[] entities) where TEntity : class;
        /// <summary>
        /// Delete picks rows by one key, several keys, entity instances or predicates; TKey is
        /// given explicitly, as BaseService.DeleteAsync does with its own TKey.
        /// </summary>
        int Delete<TEntity, TKey>(TUserKey userId, TKey id) where TEntity : class;
        int Delete<TEntity, TKey>(TUserKey userId, TKey[] ids) where TEntity : class;
        int Delete<TEntity>(TUserKey userId, TEntity entity) where TEntity : class;
        int Delete<TEntity>(TUserKey userId, TEntity[] entities) where TEntity : class;
        int Delete<TEntity>(TUserKey userId, params Expression<Func<TEntity, bool>>[] predicates) where TEntity : class;
        Task<int> DeleteAsync<TEntity, TKey>(TUserKey userId, TKey id) where TEntity : class;
        /// <summary>
        /// The async versions take params arrays of ids and entities where the sync ones take plain
        /// arrays.
        /// </summary>
        Task<int> DeleteAsync<TEntity, TKey>(TUserKey userId, params TKey[] ids) where TEntity : class;
        Task<int> DeleteAsync<TEntity>(TUserKey userId, TEntity entity) where TEntity : class;
        Task<int> DeleteAsync<TEntity>(TUserKey userId, params TEntity[] entities) where TEntity : class;
        Task<int> DeleteAsync<TEntity>(TUserKey userId, params Expression<Func<TEntity, bool>>[] predicates) where TEntity : class;
    }
}
