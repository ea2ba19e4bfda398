using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Security;
using System.Text;
using System.Diagnostics;


namespace ZenvoRix.InstallKey.Common
{
    /// <summary>
    /// The StrongNameCallDemand class provides for identification of invocations between assemblies signed
    /// with different keys.
    /// </summary>
    public static class StrongNameCallDemand
    {
        /// <summary>
        /// The Demand method of the StrongNameCallDemand class makes a check as to whether the containing
        /// assembly and the containing assembly of the calling method reside in distinct assemblies and are
        /// signed with the same key.
        /// </summary>
        public static void Demand()
        {
            // Frame 1 is the method that called Demand, and frame 2 is that method's caller. An
            // added wrapper method or inlining would change which assemblies are compared.
            StackFrame sf = new StackFrame(1);
            Assembly asm1 = sf.GetMethod().Module.Assembly;

            sf = new StackFrame(2);
            Assembly asm2 = sf.GetMethod().Module.Assembly;

            CheckStrongNameAssemblies(asm1, asm2);
        }

        private static void CheckStrongNameAssemblies(Assembly l, Assembly c)
        {
            // if the callee and called are in the same assembly we're done

            List<string> Ignores = new List<string>();
            Ignores.Add("App_Web_z-sxum1m");
            Ignores.Add("CommonInterfaces");

            AssemblyName aln = l.GetName();
            AssemblyName acn = c.GetName();            

            // A matching full name means the same assembly, so no key comparison is needed.
            if (acn.FullName == aln.FullName)
            {
                return;
            }

            // If either side's simple name is in the ignore list, the check is skipped.
            if (Ignores.Contains(aln.Name))
            {
                return;
            }

            if (Ignores.Contains(acn.Name))
            {
                return;
            }

            // These are hex strings of the full public keys from GetPublicKey. An unsigned
            // assembly on either side throws before the comparison.
            string c1 = GetPublicToken(acn);
            string c2 = GetPublicToken(aln);

            if (c1 != c2)
            {
                throw new SecurityException("calling assembly (" + acn.Name + ") doesn't match called assembly (" + aln.Name);
            }
        }

        private static string GetPublicToken(AssemblyName asmName)
        {
            byte[] pt = asmName.GetPublicKey();
            if (pt.Length == 0)
            {
                throw new SecurityException(asmName.Name + " is not signed with a strong name");
            }

            StringBuilder sb = new StringBuilder(pt.Length * 2);
            foreach (byte b in pt)
            {
                // The x2 format already produces lowercase hex, so the ToLowerInvariant call below
                // does not change the result.
                sb.Append(b.ToString("x2"));
            }

            return sb.ToString().ToLowerInvariant();
        }
    }
}
