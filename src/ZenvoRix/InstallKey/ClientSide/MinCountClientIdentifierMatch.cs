using ZenvoRix.InstallKey.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZenvoRix.InstallKey.ClientSide
{
  /// <summary>
  /// Identifier matching mode that applies a default policy for clarifying 
  /// whether enough information exists to consider the software "Installed"
  /// in accordance to the InstallKey associated with a keyset
  /// </summary>
  public class MinCountClientIdentifierMatch : IClientIdentifierMatch
  {
    private int m_minMatches;

    /// <summary>
    /// Set the minimum required to declare the currentIdentifierSet
    /// the same as the suretyIdentifierSet, as signed on the server.
    /// This allows some calibration over time to satisfy the validation
    /// criteria where the hardware evolves or changes out on the target
    /// system.
    /// </summary>
    /// <param name="minMatches">The number of matches required to "match"</param>
    public MinCountClientIdentifierMatch(int minMatches)
    {
      // No range check is made. Any value of 1 or less still needs one match, because the count is
      // tested only after a match is found.
      this.MinMatches = minMatches;
    }

    /// <summary>
    /// Gets or sets the number of matches required between the surety identifiers and the
    /// currentIdentifierSet
    /// </summary>
    public int MinMatches { get { return this.m_minMatches; } set { this.m_minMatches = value; } }

    /// <summary>
    /// Perform checks for inclusion of the surety identifier
    /// set with the client identifier set, which must match in values to 
    /// the minimum count provided.
    /// </summary>
    /// <param name="suretyIdentifierSet">set of Identifiers from the 
    /// server-side validated Surety</param>
    /// <param name="currentIdentifierSet">current set of identifiers produced from
    /// sensing the client-side identifier finders, which occurs as a "late binding" step</param>
    /// <returns></returns>
    public bool IsMatch(IList<InstallIdentifier> suretyIdentifierSet, IList<InstallIdentifier> currentIdentifierSet)
    {
      List<string> keysOnly = new List<string>();

      foreach (var identifier in suretyIdentifierSet)
      {
        keysOnly.Add(identifier.HashedValue);
      }

      //just need one or some number of matches to pass validation for this identifier - simple scheme
      int matches = 0;

      // Counts current identifiers whose hashed value appears anywhere in the surety. Order and
      // names are ignored.
      foreach (var identifier in currentIdentifierSet)
      {
        if (keysOnly.Contains(identifier.HashedValue))
        {
          matches++;

          // Returns as soon as the threshold is reached. With 3 required and matches on the first
          // three of five identifiers, the last two are never examined.
          if (matches >= this.MinMatches) //could cache the safe state, but unlikely needed
          {
            return true;
          }
        }
      }

      // This is also the result for an empty current set, even when MinMatches is 0 or less.
      return false;
    }
  }
}
