/*
 * Builds the filter conditions for audit log entries from optional user, date range, log type and
 * table fields, adding one expression per field that is set. The System.Data.Entity import
 * supplies DbFunctions for the upper date bound.
 */
using ZALVATIA.CSDLGIA.Data.Dto.HeThong;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq.Expressions;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Predicates
{
    //--> Tìm kiếm nhật ký hệ thống, chú ý add them thuộc tính kiểu dữ liệu thì ở hàm GetPredicates() cũng phải add predicate.
    public class NhatKyHeThongAdvanceSearch : IAdvanceSearch<AuditLogInfo>
    {
        public string Username { get; set; }
        public DateTime? FromDate { get; set; }
        public DateTime? ToDate { get; set; }
        public int? LogType { get; set; }
        public string LogTable { get; set; }

        public List<Expression<Func<AuditLogInfo, bool>>> GetPredicates()
        {
            var predicates = new List<Expression<Func<AuditLogInfo, bool>>>();
            #region add điều kiện vào danh sách điều kiện

            #region Nhóm predicate thuộc kiểu string
            
            if (!string.IsNullOrEmpty(this.Username)) { predicates.Add(x => x.Username == this.Username); }
            #endregion

            #region Nhóm predicate thuộc kiểu DateTime
            if (this.FromDate != null) { predicates.Add(x => x.LogDate >= this.FromDate.Value); }
            // TruncateTime drops the time of LogDate, so an entry late on the ToDate day still
            // matches when ToDate is that day at midnight, while FromDate compares the full
            // timestamp.
            if (this.ToDate != null) { predicates.Add(x => DbFunctions.TruncateTime(x.LogDate) <= this.ToDate.Value); }
            #endregion

            #region Nhóm Nullable của kiểu số
            // A LogType of 0 adds no condition, the same as null.
            if (this.LogType != null && this.LogType != 0) { predicates.Add(x => x.LogType == this.LogType.Value); }
            #endregion

            #region Nhóm string
            // An entry matches on GroupName, or on EntityName when GroupName is null.
            if (!string.IsNullOrEmpty(this.LogTable)) { predicates.Add(x => (x.GroupName ?? x.EntityName) == this.LogTable); }
            #endregion

            #endregion

            return predicates;
        }
    }
}
