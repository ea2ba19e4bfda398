using System;
using System.Security.Cryptography;
using System.Text;

namespace RENRIRA.Utils
{
    /// <summary>
    /// Reversible encryption of the stored passwords: Triple DES under the MD5 hash of the key, as base64 text.
    /// The same text and key always give the same result.
    /// </summary>
    public static class CryptographyManager
    {
        public static string Encrypt(string text, string key)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            using (var des = Create(key))
            {
                return Convert.ToBase64String(des.CreateEncryptor().TransformFinalBlock(bytes, 0, bytes.Length));
            }
        }

        public static string Decrypt(string text, string key)
        {
            byte[] bytes = Convert.FromBase64String(text);
            using (var des = Create(key))
            {
                return Encoding.UTF8.GetString(des.CreateDecryptor().TransformFinalBlock(bytes, 0, bytes.Length));
            }
        }

        private static TripleDESCryptoServiceProvider Create(string key)
        {
            using (var md5 = new MD5CryptoServiceProvider())
            {
                return new TripleDESCryptoServiceProvider
                {
                    Key = md5.ComputeHash(Encoding.UTF8.GetBytes(key)),
                    Mode = CipherMode.ECB,
                    Padding = PaddingMode.PKCS7
                };
            }
        }
    }
}
