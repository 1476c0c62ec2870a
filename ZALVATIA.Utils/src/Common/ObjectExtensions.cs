using System;
using System.ComponentModel;
using System.Reflection;

namespace ZALVATIA.Utils.Common
{
    public static class ObjectExtensions
    {
        /// <summary>
        /// Value of the public property name of obj.
        /// </summary>
        public static object GetProperty(this object obj, string name)
        {
            return obj.GetType().GetProperty(name).GetValue(obj);
        }

        /// <summary>
        /// Attribute TAttr on the property propertyName of obj (inherited ones included), or null.
        /// </summary>
        public static TAttr GetPropertyAttribute<TAttr>(this object obj, string propertyName) where TAttr : Attribute
        {
            var property = obj.GetType().GetProperty(propertyName);
            return property == null ? null : property.GetCustomAttribute<TAttr>(true);
        }

        public static string ToStringOrDefault(this object value)
        {
            return value == null ? null : value.ToString();
        }

        /// <summary>
        /// DescriptionAttribute text of the member, else its name.
        /// </summary>
        public static string GetDescription(this MemberInfo member)
        {
            if (member == null)
            {
                return null;
            }
            var attr = member.GetCustomAttribute<DescriptionAttribute>(true);
            return attr != null ? attr.Description : member.Name;
        }

        public static string GetEnumDescription(this Enum value)
        {
            var field = value.GetType().GetField(value.ToString());
            return field != null ? field.GetDescription() : value.ToString();
        }
    }
}
