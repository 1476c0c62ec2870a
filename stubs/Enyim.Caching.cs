// Stand-in for the EnyimMemcached package (not served): MemcachedClient speaking memcached's text protocol over TCP to
// the server in appSetting "MemcachedServer" ("host:port", default 127.0.0.1:11211). Values are stored
// BinaryFormatter-serialized, so Get returns what Store took. As in Enyim, a failure (server down, value not
// serializable) makes Store/Remove return false and Get return null.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using Enyim.Caching.Memcached;

namespace Enyim.Caching.Memcached
{
    public enum StoreMode { Add = 1, Replace = 2, Set = 3 }
}

namespace Enyim.Caching
{
    public class MemcachedClient : IDisposable
    {
        private const long MaxRelativeSeconds = 30 * 24 * 3600;
        private static readonly DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        private readonly string _host;
        private readonly int _port;
        private readonly object _lock = new object();
        private TcpClient _tcp;
        private Stream _stream;

        /// <summary>
        /// This stub reads a single host:port from appSettings, and a non-numeric port throws
        /// FormatException here. Enyim's parameterless constructor instead reads the
        /// enyim.com/memcached configuration section, which can list several servers. In this stub,
        /// every call shares one lock and one connection, which is opened on first use and reopened
        /// after a failure.
        /// </summary>
        public MemcachedClient()
        {
            var address = (ConfigurationManager.AppSettings["MemcachedServer"] ?? "127.0.0.1:11211").Split(':');
            _host = address[0];
            _port = address.Length > 1 ? int.Parse(address[1]) : 11211;
        }

        public bool Store(StoreMode mode, string key, object value) => Store(mode, key, value, 0L);

        public bool Store(StoreMode mode, string key, object value, TimeSpan validFor) => Store(mode, key, value,
            validFor == TimeSpan.Zero || validFor == TimeSpan.MaxValue ? 0L
            : validFor.TotalSeconds <= MaxRelativeSeconds ? (long)Math.Ceiling(validFor.TotalSeconds) : UnixTime(DateTime.UtcNow.Add(validFor)));

        public bool Store(StoreMode mode, string key, object value, DateTime expiresAt) => Store(mode, key, value,
            expiresAt == DateTime.MaxValue ? 0L : UnixTime(expiresAt.ToUniversalTime()));

        public object Get(string key) => Get(new[] { key }).TryGetValue(key, out var value) ? value : null;

        public T Get<T>(string key) => Get(key) is T value ? value : default(T);

        public IDictionary<string, object> Get(IEnumerable<string> keys)
        {
            var list = keys.ToList();
            if (list.Count == 0) return new Dictionary<string, object>();
            return Execute(() =>
            {
                Send("get " + string.Join(" ", list) + "\r\n", null);
                var result = new Dictionary<string, object>();
                for (var line = ReadLine(); line != "END"; line = ReadLine())
                {
                    var parts = line.Split(' '); // VALUE <key> <flags> <bytes>
                    if (parts[0] != "VALUE") throw new IOException("memcached: " + line);
                    var data = ReadBytes(int.Parse(parts[3]) + 2);
                    result[parts[1]] = Deserialize(data, data.Length - 2);
                }
                return result;
            }) ?? new Dictionary<string, object>();
        }

        public bool Remove(string key) => Execute(() => { Send("delete " + key + "\r\n", null); return ReadLine() == "DELETED"; });

        public void Dispose() { lock (_lock) Close(); }

        private static long UnixTime(DateTime utc) => utc <= DateTime.UtcNow ? -1 : (long)(utc - UnixEpoch).TotalSeconds;

        private bool Store(StoreMode mode, string key, object value, long expiry)
        {
            var data = new byte[0];
            if (value != null)
            {
                try
                {
                    var buffer = new MemoryStream();
                    new BinaryFormatter().Serialize(buffer, value);
                    data = buffer.ToArray();
                }
                catch (SerializationException) { return false; }
            }
            var command = mode == StoreMode.Add ? "add" : mode == StoreMode.Replace ? "replace" : "set";
            return Execute(() => { Send($"{command} {key} 0 {expiry} {data.Length}\r\n", data); return ReadLine() == "STORED"; });
        }

        private static object Deserialize(byte[] data, int length)
        {
            if (length == 0) return null;
            try { return new BinaryFormatter().Deserialize(new MemoryStream(data, 0, length)); }
            catch (SerializationException) { return null; }
        }

        private T Execute<T>(Func<T> operation)
        {
            lock (_lock)
            {
                try
                {
                    if (_tcp == null)
                    {
                        _tcp = new TcpClient(_host, _port) { ReceiveTimeout = 5000, SendTimeout = 5000 };
                        _stream = new BufferedStream(_tcp.GetStream());
                    }
                    return operation();
                }
                catch (Exception e) when (e is IOException || e is SocketException || e is ObjectDisposedException)
                {
                    Close();
                    return default(T);
                }
            }
        }

        private void Close()
        {
            _tcp?.Close();
            _tcp = null;
            _stream = null;
        }

        private void Send(string command, byte[] data)
        {
            var bytes = Encoding.UTF8.GetBytes(command);
            _stream.Write(bytes, 0, bytes.Length);
            if (data != null)
            {
                _stream.Write(data, 0, data.Length);
                _stream.Write(new byte[] { 13, 10 }, 0, 2);
            }
            _stream.Flush();
        }

        private string ReadLine()
        {
            var line = new MemoryStream();
            for (int b; (b = _stream.ReadByte()) != '\n'; line.WriteByte((byte)b))
                if (b < 0) throw new IOException("memcached closed the connection.");
            return Encoding.UTF8.GetString(line.ToArray()).TrimEnd('\r');
        }

        private byte[] ReadBytes(int count)
        {
            var data = new byte[count];
            for (int read = 0, n; read < count; read += n)
                if ((n = _stream.Read(data, read, count - read)) <= 0) throw new IOException("memcached closed the connection.");
            return data;
        }
    }
}
