/*
 * Carries one audit log entry and turns it into display text. LogEntity and LogColumn use
 * reflection on the type named by EntityName in the ZALVATIA.CSDLGIA.Data.Context assembly. They
 * read its AuditLogAttribute description and the DescriptionAttribute of its FieldName property,
 * fall back to the raw names, and cache the result in private fields. Action maps LogType to the
 * description of the matching QLTSLogType field. Description builds a Vietnamese sentence from
 * LogType, Username, the resolved names and the from/to values. EntityName and FieldName must be
 * set before the first read, because a cached value is not recomputed.
 */
using ZALVATIA.Utils.Common;
using ZALVATIA.Utils.Repository.Audit;
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
namespace ZALVATIA.CSDLGIA.Data.Dto.HeThong
{
    [DataContract, Serializable]
    public class AuditLogInfo : IIdentifier, IIdentifier<int>
    {
        /// <summary>
        /// A null value means not yet resolved, so each getter retries its reflection lookup until
        /// it succeeds.
        /// </summary>
        private string _logEntity;
        private string _logColumn;
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public string Origin { get; set; }
        public string EntityName { get; set; }

        /// <summary>
        /// Backing store for Description. The Description getter overwrites it for each handled
        /// LogType.
        /// </summary>
        public string description { get; set; }

        [DataMember]
        public string LogEntity
        {
            get
            {
                try
                {
                    // Any exception in the lookup, such as an EntityName with no matching type, is
                    // swallowed, so this getter then returns null.
                    if (_logEntity == null)
                    {
                        var attribute = Type.GetType("ZALVATIA.CSDLGIA.Data.Context." + EntityName + ", ZALVATIA.CSDLGIA.Data.Context").GetCustomAttribute<AuditLogAttribute>(true);
                        _logEntity = attribute != null ? attribute.Description : EntityName;
                    }
                }
                catch
                {
                }
                return _logEntity;
            }
        }
        public string FieldName { get; set; }
        public string LogColumn
        {
            get
            {
                try
                {
                    if (_logColumn == null)
                    {
                        // GetProperty returns null when FieldName has no such public property. The
                        // resulting exception is swallowed and LogColumn returns null.
                        var desc = Type.GetType("ZALVATIA.CSDLGIA.Data.Context." + EntityName + ", ZALVATIA.CSDLGIA.Data.Context").GetProperty(FieldName).GetCustomAttribute<System.ComponentModel.DescriptionAttribute>(true);
                        _logColumn = desc != null ? desc.Description : FieldName;
                    }
                }
                catch
                {
                }
                return _logColumn;
            }
        }
        public int LogType { get; set; }

        [DataMember]
        public string Action
        {
            get
            {
                // The match uses boxed Equals, so only fields whose runtime type is int can equal
                // LogType. For example, an int field holding 2 matches LogType 2, but a byte field
                // holding 2 does not.
                return typeof(Context.Static.QLTSLogType)
                    .GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.FlattenHierarchy)
                    .FirstOrDefault(x => x.GetValue(null).Equals(LogType)).GetDescription();
            }
        }
        [DataMember]
        public string GroupName { get; set; }
        public string EntityValue { get; set; }
        public string EntityText { get; set; }
        public string FromValue { get; set; }
        public string ToValue { get; set; }
        [DataMember]
        public DateTime? LogDate { get; set; }
        [DataMember]
        public string Username { get; set; }
        [DataMember]
        public string Description
        {
            get
            {
                try
                {
                    // Cases 1, 2, 4, 16, 32 and 64 produce add, edit, delete, login, logout and
                    // unit-change sentences. Any other LogType leaves the field untouched, so the
                    // getter returns whatever the setter stored, or null.
                    switch (LogType)
                    {

                        case 1:
                            description = string.Format("Tài khoản \"{0}\" đã thêm mới {1} \"{2}\"", Username, LogEntity.ToLower(), EntityText);
                            break;
                        case 2:
                            description = string.Format("Tài khoản \"{0}\" đã sửa trường \"{1}\" trong {2} \"{3}\" từ \"{4}\" sang \"{5}\"", Username, LogColumn.ToLower(), LogEntity.ToLower(), EntityText, FromValue, ToValue);
                            break;
                        case 4:
                            description = string.Format("Tài khoản \"{0}\" đã xóa {1} \"{2}\"", Username, LogEntity.ToLower(), EntityText);
                            break;
                        case 16:
                            // Login is reported as successful when EntityValue converts to true or
                            // FromValue is non-empty; otherwise it is reported as failed.
                            if (EntityValue.To<bool>())
                            {
                                description = string.Format("Tài khoản \"{0}\" đã đăng nhập thành công", Username, FromValue);
                            }
                            else if (!string.IsNullOrEmpty(FromValue))
                            {
                                description = string.Format("Tài khoản \"{0}\" đã đăng nhập thành công", Username, FromValue);
                            }
                            else
                            {
                                description = string.Format("Tài khoản \"{0}\" đã đăng nhập thất bại", Username);
                            }
                            break;
                        case 32:
                            description = string.Format("Tài khoản \"{0}\" đã đăng xuất", Username, FromValue);
                            break;
                        case 64:
                            description = string.Format("Tài khoản \"{0}\" đã chuyển đơn vị từ \"{1}\" sang \"{2}\"", Username, FromValue, ToValue);
                            break;
                    }
                }
                catch (Exception e)
                {
                    throw (e);
                }

                return description;
            }
            set
            {
                description = value;
            }
        }
    }
}
