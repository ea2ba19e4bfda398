using System;
using System.Collections.Generic;

namespace App.Models
{
    /// <summary>
    /// The FactorKeyCodec class converts between identifiers and install keys using a 28-character factor
    /// split into seven 4-character segments.
    /// </summary>
    internal partial class FactorKeyCodec : IGuidCodec
    {
        private List<string> _Segments;
        private string _Factor;

        public FactorKeyCodec(string factor)
        {
            _Factor = factor;
            // Any length other than 28 is rejected before splitting, so the seven Substring calls
            // below never run past the end.
            if (factor.Length != 28)
            {
                throw new ArgumentException();
            }

            _Segments = new List<string>(7);
            for (int i = 0; i < 7; i++)
            {
                // Segment i covers characters i*4 through i*4+3. The last segment starts at 24.
                _Segments.Add(factor.Substring(i * 4, 4));
            }
        }

        private static string CodeAlphabet = StringTable.GetString(21561);
    }
}
