/*
 * Wraps one Enyim MemcachedClient behind the cache helper interface and forwards each store, get
 * and remove call to it. Every Store overload uses Set mode, which overwrites any existing entry;
 * the overloads differ only in how expiry is given. Reading all entries or all keys throws
 * NotSupportedException. Dispose releases the client.
 */
using System;
using System.Collections.Generic;
using Enyim.Caching;
using Enyim.Caching.Memcached;

namespace ZALVATIA.Utils.Cache.MemCached
{
    /// <summary>
    /// Memcached缓存帮助器
    /// <remarks>
    /// Memcached是一种久经考验的解决方案。它的历史可以追溯到2003年，它于是Danga Interactive公司开发的免费开源产品。它是一个高性能的分布式内存对象缓存系统，它可以将Key值与Value值载入到内存中，
    /// 并且支持内存中缓存从客户端应用程序中获取的信息。使用Memcached可以极大地缓解数据库的负载。这里只对Memcached作一个简单的介绍，有兴趣了解Memcached可以访问该站点，
    /// 这个网站介绍了Memcached的许多内容，包括客户端的开发等。
    /// http://www.danga.com/memcached/
    /// </remarks>
    /// </summary>
    public class MemCachedHelper : ICacheHelper, IDisposable
    {
        /// <summary>
        /// Created once per helper and shared by every call, so the helper owns its lifetime.
        /// </summary>
        private readonly MemcachedClient _client;

        public MemCachedHelper() {
            _client = new MemcachedClient();
        }

        public void Store(string key, object value) {
            _client.Store(StoreMode.Set, key, value);
        }

        /// <summary>
        /// Duration counts minutes, so 5 gives an expiry five minutes after the call.
        /// </summary>
        public void Store(string key, object value, int duration) {
            _client.Store(StoreMode.Set, key, value, TimeSpan.FromMinutes(duration));
        }

        public void Store(string key, object value, TimeSpan duration) {
            _client.Store(StoreMode.Set, key, value, duration);
        }

        public void Store(string key, object value, DateTime expiration) {
            _client.Store(StoreMode.Set, key, value, expiration);
        }

        public object Get(string key) {
            return _client.Get(key);
        }

        public T Get<T>(string key) {
            return _client.Get<T>(key);
        }

        /// <summary>
        /// The returned dictionary comes straight from the client for the requested keys.
        /// </summary>
        public IDictionary<string, object> Get(string[] keys) {
            return _client.Get(keys);
        }

        /// <summary>
        /// Callers must not rely on enumerating the whole cache through this helper.
        /// </summary>
        public IDictionary<string, object> Get() {
            throw new NotSupportedException();
        }

        public List<string> GetKeys() {
            throw new System.NotSupportedException();
        }

        public void Remove(string key) {
            _client.Remove(key);
        }

        public void Dispose() {
            if (_client != null) {
                _client.Dispose();
            }
        }
    }
}
