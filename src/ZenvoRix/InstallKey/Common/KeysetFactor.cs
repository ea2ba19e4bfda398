/*
 * Converts a Guid into an install key string and back by passing both directions to a
 * FactorKeyCodec built from a 28-character factor; any other length throws ArgumentException. A
 * static property picks one entry from a multi-line vector table.
 */
using System;
using System.Collections.Generic;
using System.IO;
using App.Models;

namespace ZenvoRix.InstallKey.Common
{
    public class KeysetFactor
    {
        private IGuidCodec _kfi;        

        public KeysetFactor(string factor)
        {
            _kfi = new FactorKeyCodec(factor);
        }

        public string ConvertToInstallKey(Guid g)
        {
            return _kfi.ToCode(g);
        }

        public Guid ConvertFromInstallKey(string installKey)
        {
            return _kfi.FromCode(installKey);
        }

        public static string KeysetVector
        {
            get
            {
                // The position of a character in this seed string chooses which table line is
                // returned.
                string seed = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ";
                List<string> lv = new List<string>();

                using (StringReader sr = new StringReader(KeysetVectors.Vectors))
                {
                    string l = sr.ReadLine();
                    while (l != null)
                    {
                        if (l.Trim().Length != 0)
                        {
                            lv.Add(l.Trim());
                        }

                        l = sr.ReadLine();
                    }
                    sr.Close();
                }

                if (lv.Count == 0)
                {
                    throw new ApplicationException();
                }

                // For example, a first line starting with "c" gives index 2, so with 5 lines lv[2]
                // is returned. A first character not in seed gives -1 % 5 = -1, and the indexer
                // then throws ArgumentOutOfRangeException.
                int lp = seed.IndexOf(lv[0].Substring(0, 1)) % lv.Count;
                return lv[lp];
            }
        }
    }
}
