/*
 * Turns loosely typed values into T by trying, in order, an empty check, a direct cast, enum
 * parsing, one-character booleans, an IConvertible change and a type converter, returning the
 * default on any failure.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace ZALVATIA.Utils.Common
{
    /// <summary>
    /// Converts loosely typed values (settings, claims, cells) to a target type.
    /// </summary>
    public static class Convertion
    {
        public static T To<T>(this object value)
        {
            return To(value, default(T));
        }

        /// <summary>
        /// Returns defaultValue when value is null, empty or cannot be converted.
        /// </summary>
        public static T To<T>(this object value, T defaultValue)
        {
            if (value == null || value == DBNull.Value || (value is string && string.IsNullOrWhiteSpace((string)value)))
            {
                return defaultValue;
            }
            if (value is T)
            {
                return (T)value;
            }
            // Nullable targets are unwrapped, so for T = int? the string "5" is converted as int
            // and gives 5.
            var type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            try
            {
                if (type.IsEnum)
                {
                    // Names match case-insensitively and numeric strings also parse, so "enable"
                    // and "1" both give EntityStatus.Enable.
                    return (T)(value is string ? Enum.Parse(type, (string)value, true) : Enum.ToObject(type, value));
                }
                if (type == typeof(bool) && value is string && ((string)value).Trim().Length == 1)
                {
                    // A single character "0" gives false and "1" gives true; longer text such as
                    // "true" goes on to ChangeType.
                    return (T)(object)(((string)value).Trim() != "0");
                }
                if (value is IConvertible)
                {
                    // The invariant culture makes "1.5" read as one and a half whatever the thread
                    // culture.
                    return (T)Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
                }
                return (T)TypeDescriptor.GetConverter(type).ConvertFrom(null, CultureInfo.InvariantCulture, value);
            }
            catch (Exception)
            {
                // Overflow counts as failure too: "300" to byte returns defaultValue.
                return defaultValue;
            }
        }
    }
}
