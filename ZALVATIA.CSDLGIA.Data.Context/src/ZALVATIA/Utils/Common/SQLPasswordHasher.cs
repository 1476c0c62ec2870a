/*
 * Checks passwords against two stored forms: a three-part string split on '|', whose first part is
 * a Base64 hash and third a Base64 salt, and any other string, which goes to the Identity base
 * hasher. New hashes always come from the base hasher. A match in the three-part form returns
 * SuccessRehashNeeded, so the caller can store the password again in the base form.
 */
using Microsoft.AspNet.Identity;
using System;
using System.Security.Cryptography;
using System.Text;

namespace ZALVATIA.Utils.Common
{
    public class SQLPasswordHasher : PasswordHasher
    {
        public override string HashPassword(string password)
        {
            return base.HashPassword(password);
        }

        /// <summary>
        /// Base64 output never contains '|', so a base-format hash splits into one part and goes to
        /// the base hasher; a string such as H|X|S is checked here, with its middle part ignored
        /// and format 1 always used. A null hashedPassword throws at Split.
        /// </summary>
        public override PasswordVerificationResult VerifyHashedPassword(string hashedPassword, string providedPassword)
        {
            string[] passwordProperties = hashedPassword.Split('|');
            if (passwordProperties.Length != 3)
            {
                return base.VerifyHashedPassword(hashedPassword, providedPassword);
            }
            else
            {
                string passwordHash = passwordProperties[0];
                int passwordFormat = 1;
                string salt = passwordProperties[2];
                if (String.Equals(EncryptPassword(providedPassword, passwordFormat, salt), passwordHash, StringComparison.CurrentCultureIgnoreCase))
                {
                    return PasswordVerificationResult.SuccessRehashNeeded;
                }
                else
                {
                    return PasswordVerificationResult.Failed;
                }
            }
        }

        private string EncryptPassword(string pass, int passwordFormat, string salt)
        {
            if (passwordFormat == 0) // MembershipPasswordFormat.Clear
                return pass;

            // The password becomes UTF-16 bytes, two per character; the salt must be valid Base64
            // or FromBase64String throws FormatException.
            byte[] bIn = Encoding.Unicode.GetBytes(pass);
            byte[] bSalt = Convert.FromBase64String(salt);
            byte[] bRet = null;

            if (passwordFormat == 1)
            { // MembershipPasswordFormat.Hashed 
                HashAlgorithm hm = HashAlgorithm.Create("SHA1");
                // A keyed algorithm gets the salt fitted to its key length: used as is when equal,
                // cut when longer, repeated when shorter.
                if (hm is KeyedHashAlgorithm)
                {
                    KeyedHashAlgorithm kha = (KeyedHashAlgorithm)hm;
                    if (kha.Key.Length == bSalt.Length)
                    {
                        kha.Key = bSalt;
                    }
                    else if (kha.Key.Length < bSalt.Length)
                    {
                        byte[] bKey = new byte[kha.Key.Length];
                        Buffer.BlockCopy(bSalt, 0, bKey, 0, bKey.Length);
                        kha.Key = bKey;
                    }
                    else
                    {
                        // With a 64-byte key and a 20-byte salt, the loop copies 20, 20, 20 and
                        // then 4 bytes.
                        byte[] bKey = new byte[kha.Key.Length];
                        for (int iter = 0; iter < bKey.Length;)
                        {
                            int len = Math.Min(bSalt.Length, bKey.Length - iter);
                            Buffer.BlockCopy(bSalt, 0, bKey, iter, len);
                            iter += len;
                        }
                        kha.Key = bKey;
                    }
                    bRet = kha.ComputeHash(bIn);
                }
                else
                {
                    // Salt bytes come first, then password bytes: a 16-byte salt and the password
                    // "ab" (4 bytes) give 20 bytes to hash.
                    byte[] bAll = new byte[bSalt.Length + bIn.Length];
                    Buffer.BlockCopy(bSalt, 0, bAll, 0, bSalt.Length);
                    Buffer.BlockCopy(bIn, 0, bAll, bSalt.Length, bIn.Length);
                    bRet = hm.ComputeHash(bAll);
                }
            }

            return Convert.ToBase64String(bRet);
        }
    }
}
