/*
 * Wraps a cache helper with a configurable key prefix, an on/off switch and a lock per key. The
 * GetOrReplace overloads return the cached value for a key. On a miss they run the given operation
 * on the given service, store its result and return it. These overloads differ only in the expiry
 * form passed to the helper. The Store overloads write unconditionally under the same lock. Both
 * settings are read once, in the constructor.
 */
using ZALVATIA.Utils.Cache;
using ZALVATIA.Utils.Common;
using System;
using System.Configuration;

namespace ZALVATIA.CSDLGIA.Services.Common
{
    public class CacheService
    {
        private readonly ICacheHelper _cacheHelper;
        private readonly bool _isCacheEnabled;
        private readonly string _cachePrefix;

        public CacheService(ICacheHelper cacheHelper)
        {
            _cacheHelper = cacheHelper;
            // true is passed as the default for a missing or unreadable EnableCache setting.
            _isCacheEnabled = Convertion.To<bool>(ConfigurationManager.AppSettings["EnableCache"], true);
            // Without CachePrefix, keys are used exactly as given.
            _cachePrefix = ConfigurationManager.AppSettings["CachePrefix"] ?? string.Empty;
        }

        /// <summary>
        /// Interning makes equal strings one shared object, so all callers using key K with prefix
        /// P lock the same instance "_Lock_PK".
        /// </summary>
        private string GetLock(string key)
        {
            return string.Intern("_Lock_" + key);
        }

        private string GetKey(string key)
        {
            return _cachePrefix + key;
        }

        public TResult GetOrReplace<TService, TResult>(string key, TService service, Func<TService, TResult> operation)
        {
            // With caching off, the operation runs on every call and nothing is stored.
            if (!_isCacheEnabled)
            {
                return operation(service);
            }

            // Holding the lock across get, compute and store makes concurrent callers for one key
            // in this process wait instead of each running the operation.
            lock (GetLock(GetKey(key)))
            {
                var value = _cacheHelper.Get(GetKey(key));
                // A null result cannot be told apart from a miss, so an operation that returns
                // null runs again on later calls.
                if (value == null)
                {
                    value = operation(service);
                    _cacheHelper.Store(GetKey(key), value);
                }

                // The cast throws if another caller stored a different type under the same key.
                return (TResult)value;
            }
        }

        /// <summary>
        /// Same as the first overload, except that an int duration goes to the helper in the
        /// helper's own unit.
        /// </summary>
        public TResult GetOrReplace<TService, TResult>(string key, TService service, Func<TService, TResult> operation, int duration)
        {
            if (!_isCacheEnabled)
            {
                return operation(service);
            }

            lock (GetLock(GetKey(key)))
            {
                var value = _cacheHelper.Get(GetKey(key));
                if (value == null)
                {
                    value = operation(service);
                    _cacheHelper.Store(GetKey(key), value, duration);
                }

                return (TResult)value;
            }
        }

        public TResult GetOrReplace<TService, TResult>(string key, TService service, Func<TService, TResult> operation, TimeSpan duration)
        {
            if (!_isCacheEnabled)
            {
                return operation(service);
            }

            lock (GetLock(GetKey(key)))
            {
                var value = _cacheHelper.Get(GetKey(key));
                if (value == null)
                {
                    value = operation(service);
                    _cacheHelper.Store(GetKey(key), value, duration);
                }

                return (TResult)value;
            }
        }

        public TResult GetOrReplace<TService, TResult>(string key, TService service, Func<TService, TResult> operation, DateTime expiration)
        {
            if (!_isCacheEnabled)
            {
                return operation(service);
            }

            lock (GetLock(GetKey(key)))
            {
                var value = _cacheHelper.Get(GetKey(key));
                if (value == null)
                {
                    value = operation(service);
                    _cacheHelper.Store(GetKey(key), value, expiration);
                }

                return (TResult)value;
            }
        }

        /// <summary>
        /// Overwrites any existing value, and unlike GetOrReplace it writes even when caching is
        /// disabled.
        /// </summary>
        public void Store<TData>(string key, TData data)
        {
            lock (GetLock(GetKey(key)))
            {
                _cacheHelper.Store(GetKey(key), data);
            }
        }

        public void Store<TData>(string key, TData data, int duration)
        {
            lock (GetLock(GetKey(key)))
            {
                _cacheHelper.Store(GetKey(key), data, duration);
            }
        }

        public void Store<TData>(string key, TData data, TimeSpan duration)
        {
            lock (GetLock(GetKey(key)))
            {
                _cacheHelper.Store(GetKey(key), data, duration);
            }
        }

        public void Store<TData>(string key, TData data, DateTime expiration)
        {
            lock (GetLock(GetKey(key)))
            {
                _cacheHelper.Store(GetKey(key), data, expiration);
            }
        }
    }
}
