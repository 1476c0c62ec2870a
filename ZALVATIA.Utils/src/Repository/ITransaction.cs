/*
 * Explicit commit or rollback of the transaction that BeginTransaction opened.
 */
using System;

namespace ZALVATIA.Utils.Repository
{
    /// <summary>
    /// 数据库事务接口
    /// </summary>
    public interface ITransaction : IDisposable
    {
        void Commit();
        void Rollback();
    }
}
