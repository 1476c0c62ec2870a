/*
 * Supplies a cache key prefix read from the CacheKeyPrefix app setting, along with three named
 * cache key strings.
 */
using System;
using System.Configuration;

namespace ZALVATIA.CSDLGIA.Data.Dto.Common
{
    public static class CacheKeys
    {
        public static string GetKeyPrefix()
        {
            string cacheKeyPrefix = ConfigurationManager.AppSettings["CacheKeyPrefix"];
            // If the setting is missing or empty, the prefix falls back to the machine name.
            if (string.IsNullOrEmpty(cacheKeyPrefix))
            {
                cacheKeyPrefix = Environment.MachineName;
            }
            return cacheKeyPrefix;
        }
        public static String ALL_DON_VI = "ALL_DON_VI";
        public static String ALL_NHOM_TAI_SAN_HIS = "ALL_NHOM_TAI_SAN_HIS";
        public static String AUDIT_LOG_MODULES = "AUDIT_LOG_MODULES";
    }
}
