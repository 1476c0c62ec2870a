/*
 * Interface pairs that let an entity carry audit stamps: the plain ones hold the timestamp, and
 * the generic ones add the acting user's key.
 */
using System;

namespace ZALVATIA.Utils.Repository.Audit
{
    /// <summary>
    /// 记录新增时间和新增人
    /// </summary>
    public interface ICreateInfo
    {
        DateTime? CreatedDate { get; set; }
    }

    public interface ICreateInfo<TUser, TKey> : ICreateInfo where TKey : struct
    {
        /// <summary>
        /// TKey is constrained to struct so TKey? is Nullable of TKey; null means no user is
        /// recorded.
        /// </summary>
        TKey? CreatedUserId { get; set; }
    }

    /// <summary>
    /// 记录修改时间和修改人
    /// </summary>
    public interface IUpdateInfo
    {
        DateTime? LastUpdatedDate { get; set; }
    }

    public interface IUpdateInfo<TUser, TKey> : IUpdateInfo where TKey : struct
    {
        TKey? LastUpdatedUserId { get; set; }
    }

    /// <summary>
    /// 软删除：记录删除时间和删除人，记录保留在表中
    /// </summary>
    public interface IDeleteInfo
    {
        DateTime? DeletedDate { get; set; }
    }

    public interface IDeleteInfo<TUser, TKey> : IDeleteInfo where TKey : struct
    {
        TKey? DeletedUserId { get; set; }
        /// <summary>
        /// The deleting user as an object, alongside its key.
        /// </summary>
        TUser DeletedUser { get; set; }
    }
}
