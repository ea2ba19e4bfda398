using System;

namespace App.Models
{
    internal partial class SegmentKeyCodec
    {
        /// <summary>
        /// Writes the identifier as an install key, as FactorKeyCodec does for the factor of the segments.
        /// </summary>
        public string ToCode(Guid guid)
        {
            return new FactorKeyCodec(string.Concat(_Segments)).ToCode(guid);
        }

        /// <summary>
        /// Reads the identifier back from an install key, as FactorKeyCodec does for the factor of the segments.
        /// </summary>
        public Guid FromCode(string code)
        {
            return new FactorKeyCodec(string.Concat(_Segments)).FromCode(code);
        }
    }
}
