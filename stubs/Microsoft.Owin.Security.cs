// Stand-in for the Microsoft.Owin.Security package (not served): AuthenticationTicket, AuthenticationProperties, the
// ticket format (claims and properties, deflated, AES-encrypted and HMAC-SHA256-signed with keys derived from the
// appSetting "TokenKey"; without it a random key per process) and the token provider contexts (Infrastructure).
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Claims;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;

namespace Microsoft.Owin.Security
{
    public class AuthenticationTicket
    {
        public AuthenticationTicket(ClaimsIdentity identity, AuthenticationProperties properties)
        {
            Identity = identity;
            Properties = properties ?? new AuthenticationProperties();
        }

        public ClaimsIdentity Identity { get; }
        public AuthenticationProperties Properties { get; }
    }

    public class AuthenticationProperties
    {
        public AuthenticationProperties() : this(null) { }
        public AuthenticationProperties(IDictionary<string, string> dictionary) { Dictionary = dictionary ?? new Dictionary<string, string>(StringComparer.Ordinal); }

        public IDictionary<string, string> Dictionary { get; }
        public DateTimeOffset? IssuedUtc { get => GetDate(".issued"); set => SetDate(".issued", value); }
        public DateTimeOffset? ExpiresUtc { get => GetDate(".expires"); set => SetDate(".expires", value); }

        private DateTimeOffset? GetDate(string key) => Dictionary.TryGetValue(key, out var text)
            && DateTimeOffset.TryParseExact(text, "r", CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal, out var date) ? date : (DateTimeOffset?)null;

        private void SetDate(string key, DateTimeOffset? value)
        {
            if (value.HasValue) Dictionary[key] = value.Value.ToString("r", CultureInfo.InvariantCulture);
            else Dictionary.Remove(key);
        }
    }

    /// <summary>Turns a ticket into a URL-safe protected string and back; Unprotect gives null for anything not made here.</summary>
    public class TicketDataFormat
    {
        private static readonly byte[] MasterKey = LoadKey();
        private readonly byte[] _encryptionKey, _signingKey;

        /// <summary>
        /// Unlike the library's TicketDataFormat, which is built on an IDataProtector it is handed,
        /// this one takes a purpose string and derives its own AES and HMAC-SHA256 keys from it and
        /// the process-wide master key. Only a format with the same purpose and master key can read
        /// the output, and without a TokenKey setting the master key is random per process, so
        /// tokens do not outlive a restart.
        /// </summary>
        public TicketDataFormat(string purpose)
        {
            using (var hmac = new HMACSHA256(MasterKey))
            {
                _encryptionKey = hmac.ComputeHash(Encoding.UTF8.GetBytes("encrypt:" + purpose));
                _signingKey = hmac.ComputeHash(Encoding.UTF8.GetBytes("sign:" + purpose));
            }
        }

        private static byte[] LoadKey()
        {
            var setting = ConfigurationManager.AppSettings["TokenKey"];
            if (!string.IsNullOrEmpty(setting)) using (var sha = SHA256.Create()) return sha.ComputeHash(Encoding.UTF8.GetBytes(setting));
            var key = new byte[32];
            using (var rng = RandomNumberGenerator.Create()) rng.GetBytes(key);
            return key;
        }

        public string Protect(AuthenticationTicket ticket)
        {
            var data = Serialize(ticket);
            using (var aes = Aes.Create())
            using (var hmac = new HMACSHA256(_signingKey))
            {
                aes.Key = _encryptionKey;
                aes.GenerateIV();
                byte[] cipher;
                using (var encryptor = aes.CreateEncryptor()) cipher = encryptor.TransformFinalBlock(data, 0, data.Length);
                var body = aes.IV.Concat(cipher).ToArray();
                return Convert.ToBase64String(body.Concat(hmac.ComputeHash(body)).ToArray()).TrimEnd('=').Replace('+', '-').Replace('/', '_');
            }
        }

        public AuthenticationTicket Unprotect(string protectedText)
        {
            try
            {
                var text = protectedText.Replace('-', '+').Replace('_', '/');
                var bytes = Convert.FromBase64String(text + new string('=', (4 - text.Length % 4) % 4));
                if (bytes.Length < 16 + 16 + 32) return null;
                var body = bytes.Take(bytes.Length - 32).ToArray();
                byte[] mac;
                using (var hmac = new HMACSHA256(_signingKey)) mac = hmac.ComputeHash(body);
                var diff = 0;
                for (var i = 0; i < 32; i++) diff |= mac[i] ^ bytes[body.Length + i];
                if (diff != 0) return null;
                using (var aes = Aes.Create())
                {
                    aes.Key = _encryptionKey;
                    aes.IV = body.Take(16).ToArray();
                    using (var decryptor = aes.CreateDecryptor()) return Deserialize(decryptor.TransformFinalBlock(body, 16, body.Length - 16));
                }
            }
            catch
            {
                return null;
            }
        }

        private static byte[] Serialize(AuthenticationTicket ticket)
        {
            var stream = new MemoryStream();
            using (var w = new BinaryWriter(new DeflateStream(stream, CompressionLevel.Optimal), Encoding.UTF8))
            {
                void Write(string s) { w.Write(s != null); if (s != null) w.Write(s); }
                var identity = ticket.Identity;
                Write(identity.AuthenticationType);
                Write(identity.NameClaimType);
                Write(identity.RoleClaimType);
                var claims = identity.Claims.ToList();
                w.Write(claims.Count);
                foreach (var c in claims) { Write(c.Type); Write(c.Value); Write(c.ValueType); Write(c.Issuer); Write(c.OriginalIssuer); }
                w.Write(ticket.Properties.Dictionary.Count);
                foreach (var p in ticket.Properties.Dictionary) { Write(p.Key); Write(p.Value); }
            }
            return stream.ToArray();
        }

        private static AuthenticationTicket Deserialize(byte[] data)
        {
            using (var r = new BinaryReader(new DeflateStream(new MemoryStream(data), CompressionMode.Decompress), Encoding.UTF8))
            {
                string Read() => r.ReadBoolean() ? r.ReadString() : null;
                string authenticationType = Read(), nameType = Read(), roleType = Read();
                var claims = Enumerable.Range(0, r.ReadInt32()).Select(_ => new Claim(Read(), Read(), Read(), Read(), Read())).ToList();
                var properties = new Dictionary<string, string>(StringComparer.Ordinal);
                for (var i = r.ReadInt32(); i > 0; i--) properties[Read()] = Read();
                return new AuthenticationTicket(new ClaimsIdentity(claims, authenticationType, nameType, roleType), new AuthenticationProperties(properties));
            }
        }
    }
}

namespace Microsoft.Owin.Security.Infrastructure
{
    public interface IAuthenticationTokenProvider
    {
        void Create(AuthenticationTokenCreateContext context);
        Task CreateAsync(AuthenticationTokenCreateContext context);
        void Receive(AuthenticationTokenReceiveContext context);
        Task ReceiveAsync(AuthenticationTokenReceiveContext context);
    }

    public class AuthenticationTokenCreateContext
    {
        private readonly TicketDataFormat _format;

        public AuthenticationTokenCreateContext(IOwinContext context, TicketDataFormat format, AuthenticationTicket ticket)
        {
            OwinContext = context;
            _format = format;
            Ticket = ticket;
        }

        public IOwinContext OwinContext { get; }
        public AuthenticationTicket Ticket { get; }
        public string Token { get; private set; }
        public string SerializeTicket() => _format.Protect(Ticket);
        public void SetToken(string tokenValue) => Token = tokenValue;
    }

    public class AuthenticationTokenReceiveContext
    {
        private readonly TicketDataFormat _format;

        public AuthenticationTokenReceiveContext(IOwinContext context, TicketDataFormat format, string token)
        {
            OwinContext = context;
            _format = format;
            Token = token;
        }

        public IOwinContext OwinContext { get; }
        public string Token { get; }
        public AuthenticationTicket Ticket { get; private set; }
        public void DeserializeTicket(string protectedData) => Ticket = _format.Unprotect(protectedData);
    }
}
