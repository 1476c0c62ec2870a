using System;
using System.Security.Cryptography;
using System.Text;

namespace ZALVATIA.Utils.Common
{
    public static class CryptographyHelper
    {
        /// <summary>
        /// SHA-256 of the UTF-8 text as Base64; used for client secrets and refresh token ids.
        /// </summary>
        public static string GetHash(string input)
        {
            using (var sha = SHA256.Create())
            {
                return Convert.ToBase64String(sha.ComputeHash(Encoding.UTF8.GetBytes(input)));
            }
        }
    }
}
