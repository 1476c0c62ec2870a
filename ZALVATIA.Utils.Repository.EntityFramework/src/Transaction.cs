/*
 * Wraps an Entity Framework DbContextTransaction behind ITransaction and forwards commit, rollback
 * and dispose to it unchanged.
 */
using System.Data.Entity;

namespace ZALVATIA.Utils.Repository.EntityFramework
{
    /// <summary>
    /// 数据库事务封装类
    /// </summary>
    public class Transaction : ITransaction
    {
        private DbContextTransaction _dbContextTransaction;

        /// <summary>
        /// Only this assembly or a subclass can create one; it keeps the given transaction, and
        /// Dispose disposes that transaction.
        /// </summary>
        protected internal Transaction(DbContextTransaction dbContextTransaction)
        {
            _dbContextTransaction = dbContextTransaction;
        }

        #region ITransaction接口实现

        /// <summary>
        /// 提交事务
        /// </summary>
        public void Commit()
        {
            _dbContextTransaction.Commit();
        }

        /// <summary>
        /// 回滚事务
        /// </summary>
        public void Rollback()
        {
            _dbContextTransaction.Rollback();
        }

        /// <summary>
        /// 释放非托管资源
        /// </summary>
        public void Dispose()
        {
            _dbContextTransaction.Dispose();
        }

        #endregion
    }
}
