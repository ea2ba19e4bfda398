using ZenvoRix.InstallKey.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZenvoRix.InstallKey.ClientSide
{
  /// <summary>
  /// Default class use to perform full validation on identifiers. The
  /// local and surety identifier lists must match exactly, in the count
  /// and values of the identifiers> VALUES == HASH
  /// </summary>
  public class ExactClientIdentifierMatch : IClientIdentifierMatch
  { 
    /// <summary>
    /// Perform checks for inclusion of the surety identifier
    /// set with the client identifier set, which must be an exact
    /// match.
    /// </summary>
    /// <param name="suretyIdentifierSet">set of Identifiers from the 
    /// server-side validated Surety</param>
    /// <param name="currentIdentifierSet">current set of identifiers produced from
    /// sensing the client-side identifier finders</param>
    /// <returns></returns>
    public bool IsMatch(IList<InstallIdentifier> suretyIdentifierSet, IList<InstallIdentifier> currentIdentifierSet)
    {
      //for an exact match, the count of identifiers must be equal
      if (suretyIdentifierSet.Count != currentIdentifierSet.Count)
      {
        // Unlike MinCountClientIdentifierMatch, adding or removing any identifier fails the match.
        return false;
      }

      //check for inclusion of the currentIdentifiers in the suretySet
      List<string> keysOnly = new List<string>();

      foreach (var identifier in suretyIdentifierSet)
      {
        // Only hashed values are compared, and identifier names play no part.
        keysOnly.Add(identifier.HashedValue);
      }

      foreach (var identifier in currentIdentifierSet)
      {
        // A single current value missing from the surety fails the whole match.
        if (!keysOnly.Contains(identifier.HashedValue))
        {
          return false;
        }
      }

      return true;
    }
  }
}
