/*
 * Cache contract with several ways to set an entry's lifetime and to read one, several or all
 * entries, or just the keys.
 */
using System;
using System.Collections.Generic;

namespace ZALVATIA.Utils.Cache
{
    /// <summary>
    /// Key/value cache; durations given as int are minutes.
    /// </summary>
    public interface ICacheHelper
    {
        void Store(string key, object value);
        /// <summary>
        /// The int overload counts minutes, so 90 keeps the entry for an hour and a half.
        /// </summary>
        void Store(string key, object value, int duration);
        void Store(string key, object value, TimeSpan duration);
        void Store(string key, object value, DateTime expiration);
        object Get(string key);
        T Get<T>(string key);
        IDictionary<string, object> Get(string[] keys);
        IDictionary<string, object> Get();
        List<string> GetKeys();
        void Remove(string key);
    }
}
