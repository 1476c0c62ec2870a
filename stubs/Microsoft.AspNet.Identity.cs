// Stand-in for the Microsoft.AspNet.Identity.Core package (not served): PasswordHasher in Identity's format (base64 of
// 0x00 | 16-byte salt | 32-byte PBKDF2 subkey, Rfc2898DeriveBytes with 1000 iterations), PasswordVerificationResult,
// IIdentityMessageService, IdentityMessage and GetUserId<T>.
using System;
using System.Globalization;
using System.Linq;
using System.Security.Claims;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Threading.Tasks;

namespace Microsoft.AspNet.Identity
{
    public enum PasswordVerificationResult { Failed = 0, Success = 1, SuccessRehashNeeded = 2 }

    /// <summary>
    /// Unlike Identity's PasswordHasher, this class does not implement IPasswordHasher, so it
    /// cannot be passed where that interface is expected.
    /// </summary>
    public class PasswordHasher
    {
        private const int SaltSize = 16, SubkeySize = 32, Iterations = 1000;

        public virtual string HashPassword(string password)
        {
            if (password == null) throw new ArgumentNullException(nameof(password));
            using (var kdf = new Rfc2898DeriveBytes(password, SaltSize, Iterations))
                return Convert.ToBase64String(new byte[] { 0 }.Concat(kdf.Salt).Concat(kdf.GetBytes(SubkeySize)).ToArray());
        }

        /// <summary>Failed for a null hash or one not in this format.</summary>
        public virtual PasswordVerificationResult VerifyHashedPassword(string hashedPassword, string providedPassword)
        {
            if (providedPassword == null) throw new ArgumentNullException(nameof(providedPassword));
            byte[] stored;
            try { stored = Convert.FromBase64String(hashedPassword ?? string.Empty); }
            catch (FormatException) { return PasswordVerificationResult.Failed; }
            if (stored.Length != 1 + SaltSize + SubkeySize || stored[0] != 0) return PasswordVerificationResult.Failed;
            byte[] subkey;
            using (var kdf = new Rfc2898DeriveBytes(providedPassword, stored.Skip(1).Take(SaltSize).ToArray(), Iterations)) subkey = kdf.GetBytes(SubkeySize);
            var diff = 0;
            for (var i = 0; i < SubkeySize; i++) diff |= subkey[i] ^ stored[1 + SaltSize + i];
            return diff == 0 ? PasswordVerificationResult.Success : PasswordVerificationResult.Failed;
        }
    }

    public class IdentityMessage
    {
        public virtual string Destination { get; set; }
        public virtual string Subject { get; set; }
        public virtual string Body { get; set; }
    }

    public interface IIdentityMessageService
    {
        Task SendAsync(IdentityMessage message);
    }

    public static class IdentityExtensions
    {
        /// <summary>The NameIdentifier claim converted to T, or default(T) when there is none.</summary>
        public static T GetUserId<T>(this IIdentity identity) where T : IConvertible
        {
            if (identity == null) throw new ArgumentNullException(nameof(identity));
            var id = (identity as ClaimsIdentity)?.FindFirst(ClaimTypes.NameIdentifier)?.Value;
            return id == null ? default(T) : (T)Convert.ChangeType(id, typeof(T), CultureInfo.InvariantCulture);
        }
    }
}
