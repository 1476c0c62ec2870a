/*
 * Marks an entity class or property for audit logging and says how its value is grouped, labelled
 * and turned into display text, possibly through a referenced entity or enum type.
 */
using System;

namespace ZALVATIA.Utils.Repository.Audit
{
    /// <summary>
    /// 标记要记录日志的实体（类）或字段（属性）及其显示方式
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property, Inherited = true)]
    public class AuditLogAttribute : Attribute
    {
        /// <summary>模块名称，对应系统参数NHAT_KY_HE_THONG中的值</summary>
        public string GroupName { get; set; }
        public string Description { get; set; }
        /// <summary>显示文本的属性（本实体或ReferenceType的）</summary>
        public string TextProperty { get; set; }
        /// <summary>引用的实体类型或枚举类型</summary>
        public Type ReferenceType { get; set; }
        /// <summary>本实体中保存引用主键的属性</summary>
        public string ReferenceProperty { get; set; }
    }
}
