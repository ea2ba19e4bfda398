using ZenvoRix.InstallKey.Common;
using System;
using System.Collections.Generic;

namespace CustomIdentifiers
{
  /// <summary>
  /// Identifier finder to get the Machine Name.
  /// </summary>
  public class MachineNameFinder : IIdentifierFinder
  {
    #region IIdentifierFinder Members

    /// <summary>
    /// Return the name of the identifier to be used as a key in the
    /// Dictionary collection.
    /// </summary>
    public string Name
    {
      // The same constant is used as the returned identifier's name, so the finder name and the
      // identifier key stay equal.
      get { return ZenvoRix.InstallKey.Common.Constants.CttMachine; }
    }

    /// <summary>
    /// Returns a list of key-value pairs to be used in validation.
    /// </summary>
    /// <returns>
    /// List of key-value pairs
    /// </returns>
    public System.Collections.Generic.IList<ZenvoRix.InstallKey.Common.InstallIdentifier> GetIdentifiers()
    {
      List<InstallIdentifier> list = new List<InstallIdentifier>();
      // Always returns exactly one identifier. Renaming the machine changes the value compared
      // against stored sureties.
      InstallIdentifier identifier = new InstallIdentifier(Constants.CttMachine, System.Environment.MachineName);
      list.Add(identifier);
      return list;
    }

    #endregion
  }
}
