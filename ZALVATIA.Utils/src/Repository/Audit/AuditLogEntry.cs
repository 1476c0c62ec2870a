/*
 * One changed column as text, with its CLR type; IRepository.GetAuditLogEntries returns these for
 * an entity.
 */
using System;

namespace ZALVATIA.Utils.Repository.Audit
{
    /// <summary>
    /// 一个被修改字段的原值和新值
    /// </summary>
    public class AuditLogEntry
    {
        public string ColumnName { get; set; }
        public Type DataType { get; set; }
        public string OriginalValue { get; set; }
        public string CurrentValue { get; set; }
    }
}
