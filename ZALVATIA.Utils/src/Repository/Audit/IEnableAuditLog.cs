/*
 * Lets an audited entity write its own log rows for insert, update and delete, given the
 * repository, the affected entity and the acting user's key.
 */
namespace ZALVATIA.Utils.Repository.Audit
{
    /// <summary>
    /// 实现此接口的实体在新增、修改、删除时写操作审计日志
    /// </summary>
    public interface IEnableAuditLog<TUserKey> where TUserKey : struct
    {
        void OnCreateLog<TEntity>(IRepository<TUserKey> repo, TEntity entity, TUserKey userKey) where TEntity : class;
        void OnUpdateLog<TEntity>(IRepository<TUserKey> repo, TEntity entity, TUserKey userKey) where TEntity : class;
        void OnDeleteLog<TEntity>(IRepository<TUserKey> repo, TEntity entity, TUserKey userKey) where TEntity : class;
    }
}
