using System;
using System.Numerics;
using System.Text;
using ZenvoRix.InstallKey.Common;

namespace App.Models
{
    internal partial class FactorKeyCodec
    {
        /// <summary>
        /// Writes the identifier as an install key: its 128 bits as 28 digits of the code alphabet, lowest first,
        /// each shifted by the matching character of the factor, in seven groups of four joined by '-'.
        /// </summary>
        public string ToCode(Guid guid)
        {
            byte[] bytes = new byte[17];    // the last byte keeps the value positive
            guid.ToByteArray().CopyTo(bytes, 0);
            BigInteger value = new BigInteger(bytes);
            StringBuilder code = new StringBuilder();
            for (int i = 0; i < 28; i++)
            {
                if (i > 0 && i % 4 == 0)
                {
                    code.Append('-');
                }

                int digit = (int)(value % CodeAlphabet.Length);
                value /= CodeAlphabet.Length;
                code.Append(CodeAlphabet[(digit + _Segments[i / 4][i % 4]) % CodeAlphabet.Length]);
            }

            return code.ToString();
        }

        /// <summary>
        /// Reads the identifier back from an install key written by ToCode; a key of another form throws
        /// InstallKeyFormatException.
        /// </summary>
        public Guid FromCode(string code)
        {
            string[] groups = code.Split('-');
            if (groups.Length != 7 || Array.Exists(groups, g => g.Length != 4))
            {
                throw new InstallKeyFormatException("An install key has seven groups of four characters.");
            }

            BigInteger value = BigInteger.Zero;
            for (int i = 27; i >= 0; i--)
            {
                int index = CodeAlphabet.IndexOf(groups[i / 4][i % 4]);
                if (index < 0)
                {
                    throw new InstallKeyFormatException("The install key holds a character out of its alphabet.");
                }

                value = value * CodeAlphabet.Length + ((index - _Segments[i / 4][i % 4]) % CodeAlphabet.Length + CodeAlphabet.Length) % CodeAlphabet.Length;
            }

            if (value >> 128 != BigInteger.Zero)
            {
                throw new InstallKeyFormatException("The install key is out of range.");
            }

            byte[] bytes = value.ToByteArray();
            Array.Resize(ref bytes, 16);
            return new Guid(bytes);
        }
    }
}
