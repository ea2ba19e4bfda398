using System;
using System.Security.Cryptography;
using System.Text;

namespace ZenvoRix.InstallKey.Common
{
    /// <summary>
    /// The EnumHashSize enumeration holds the hash sizes the Hasher class computes.
    /// </summary>
    public enum EnumHashSize
    {
        SHA256
    }

    /// <summary>
    /// The Hasher class computes SHA-256 hashes of strings, plain and salted.
    /// </summary>
    public class Hasher
    {
        private const int HashLength = 44;     // base64 of a 32-byte hash

        /// <summary>
        /// Creates a Hasher of the passed size; SHA256 is the only one.
        /// </summary>
        public Hasher(EnumHashSize hashSize)
        {
        }

        /// <summary>
        /// Computes the 32-byte SHA-256 hash of the UTF-8 bytes of the passed string.
        /// </summary>
        public byte[] ComputeHashToBytes(string str)
        {
            using (SHA256Managed sha = new SHA256Managed())
            {
                return sha.ComputeHash(Encoding.UTF8.GetBytes(str));
            }
        }

        /// <summary>
        /// Computes the base64 encoded SHA-256 hash (44 characters) of the passed string.
        /// </summary>
        public string ComputeHash(string str)
        {
            return Convert.ToBase64String(ComputeHashToBytes(str));
        }

        /// <summary>
        /// Tells whether the passed salted hash belongs to the value. A salted hash is the hash of the value
        /// followed by the salt, and then the salt; one shorter than a hash throws ArgumentOutOfRangeException.
        /// </summary>
        public bool IsHashWithSaltMatch(string value, string saltedHash)
        {
            string salt = saltedHash.Substring(HashLength);
            return ComputeHash(value + salt) == saltedHash.Substring(0, HashLength);
        }
    }
}
