/*
 * Encrypts and decrypts strings with RijndaelManaged, using a key and IV derived from SHA-256
 * hashes of two caller strings. The constructor fixes the key and IV once. Encrypt turns UTF-16
 * text into base64 ciphertext, and Decrypt reverses it. Both sides must therefore build their
 * Crypter from the same passkey and initVector.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Permissions;
using System.Text;

namespace ZenvoRix.InstallKey.Common
{
    /// <summary>
    /// The Crypter class provides a simple interface to the Rijndael encryption/decryption provider.
    /// </summary>
    public class Crypter
    {
        private List<byte> KeyValue;
        private List<byte> InitVector;

        /// <summary>
        /// Creates a Crypter instance such that the encryption/decryption key and initialization
        /// vector are derived from the passed key and initVector strings.
        /// </summary>
        public Crypter(string passkey, string initVector)
        {
            Hasher h = new Hasher(EnumHashSize.SHA256);

            // The IV hash is kept whole here; the constructor's last line cuts a 16-byte slice
            // from it.
            List<byte> IV = new List<byte>(h.ComputeHashToBytes(initVector));
            KeyValue = new List<byte>(h.ComputeHashToBytes(passkey));

            // The sum of the key hash bytes picks where that slice starts. For example, a sum of
            // 1000 gives 1000 % 16 = 8, so the IV is bytes 8 through 23 of the initVector hash.
            // The offset is at most 15, so the slice ends by byte 30, inside a 32-byte SHA-256
            // hash. Its 16 bytes match Rijndael's default 128-bit block.
            int CharPosition = 0;
            foreach (byte b in KeyValue)
            {
                CharPosition += (int)b;
            }

            InitVector = new List<byte>(IV.GetRange(CharPosition % 16, 16));
        }

        /// <summary>
        /// The Encrypt method of the Crypter class does the encryption trick.
        /// </summary>
        public string Encrypt(string str)
        {
            ICryptoTransform CryptTransform = null;
            MemoryStream CryptStream        = null;
            CryptoStream  CryptoStream      = null;
            // Encoding.Unicode gives two bytes per character, and Decrypt decodes with the same
            // encoding, so the two must change together.
            byte[] DataArray = Encoding.Unicode.GetBytes(str);

            RijndaelManaged CryptEngine = new RijndaelManaged();
            try
            {
                CryptTransform = CryptEngine.CreateEncryptor(keyValue, initVector);
                CryptStream    = new MemoryStream();
                CryptoStream   = new CryptoStream(CryptStream, CryptTransform, CryptoStreamMode.Write);
                
                CryptoStream.Write(DataArray, 0, DataArray.Length);
                // FlushFinalBlock writes the padded last block; without it, ToArray would return
                // ciphertext missing that block.
                CryptoStream.FlushFinalBlock();
                
                byte[] cypertext = CryptStream.ToArray();
                
                CryptoStream.Close();
                CryptStream.Close();

                return Convert.ToBase64String(cypertext);
            }
            finally
            {
                // The finally block releases whatever was created, even when an earlier step
                // throws partway.
                if (CryptoStream != null)
                    CryptoStream.Dispose();
                if (CryptStream != null)
                    CryptStream.Dispose();
                if (CryptTransform != null)
                    CryptTransform.Dispose();

                CryptEngine.Clear();
            }
        }

        /// <summary>
        /// The Decrypt method of the Crypter class does the decryption trick.
        /// </summary>
        public string Decrypt(string str)
        {
            ICryptoTransform CryptTransform = null;
            MemoryStream CryptStream        = null;
            CryptoStream CryptoStream       = null;

            byte[] DataArray = Convert.FromBase64String(str);

            RijndaelManaged CryptEngine = new RijndaelManaged();
            try
            {
                CryptTransform = CryptEngine.CreateDecryptor(keyValue, initVector);
                CryptStream    = new MemoryStream(DataArray);
                CryptoStream   = new CryptoStream(CryptStream, CryptTransform, CryptoStreamMode.Read);

                // A buffer as long as the ciphertext is always enough, because padding makes the
                // ciphertext at least as long as the plaintext.
                byte[] plainBytes = new byte[DataArray.Length];
                int DecryptedByteCount = CryptoStream.Read(plainBytes, 0, DataArray.Length);

                CryptoStream.Close();
                CryptStream.Close();

                List<byte> IV = new List<byte>(plainBytes);
                // Only the first DecryptedByteCount bytes hold text; the rest of the buffer stays
                // zero and is dropped before decoding.
                return Encoding.Unicode.GetString(IV.GetRange(0, DecryptedByteCount).ToArray());
            }
            finally
            {
                if (CryptoStream != null)
                    CryptoStream.Dispose();
                if (CryptStream != null)
                    CryptStream.Dispose();
                if (CryptTransform != null)
                    CryptTransform.Dispose();

                CryptEngine.Clear();
            }
        }

        /// <summary>
        /// Each access copies the list into a new array, which is handed to CreateEncryptor or
        /// CreateDecryptor.
        /// </summary>
        private byte[] keyValue
        {
            get { return KeyValue.ToArray(); }
        }
        private byte[] initVector
        {
            get { return InitVector.ToArray(); }
        }
    }
}
