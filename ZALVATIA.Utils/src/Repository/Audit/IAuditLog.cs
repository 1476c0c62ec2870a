/*
 * Shape of one audit log row: who changed which entity and field, from what value to what, and
 * when.
 */
using System;

namespace ZALVATIA.Utils.Repository.Audit
{
    /// <summary>
    /// 操作审计日志记录
    /// </summary>
    public interface IAuditLog<TUser, TUserKey>
    {
        /// <summary>
        /// An int, so the LogType bit constants 1, 2 and 4 and values added by subclasses fit.
        /// </summary>
        int LogType { get; set; }
        DateTime LogDate { get; set; }
        TUserKey LogByUserId { get; set; }
        string EntityName { get; set; }
        string EntityValue { get; set; }
        string EntityText { get; set; }
        string FieldName { get; set; }
        string FromValue { get; set; }
        string ToValue { get; set; }
        string GroupName { get; set; }
        string Origin { get; set; }
    }
}
