using System;
using System.Collections.Generic;
using System.Management;
using ZenvoRix.InstallKey.Common;

namespace App.Models
{
  /// <summary>
  /// Base of the identifier finders: FindIdentifiers fills IdentifierList.
  /// </summary>
  internal abstract class IdentifierFinderBase : IIdentifierFinder
  {
    public abstract string Name { get; }

    /// <summary>
    /// The identifiers the last FindIdentifiers found.
    /// </summary>
    public IList<InstallIdentifier> IdentifierList { get; protected set; }

    public abstract void FindIdentifiers();

    public IList<InstallIdentifier> GetIdentifiers()
    {
      FindIdentifiers();
      return IdentifierList;
    }   // public IList<InstallIdentifier> GetIdentifiers()

    /// <summary>
    /// Sets IdentifierList to the values of a property in the results of a WMI query, one identifier each.
    /// A platform without WMI (Mono throws NotImplementedException) gives none.
    /// </summary>
    protected void FindWmiIdentifiers(string query, string property)
    {
      List<InstallIdentifier> list = new List<InstallIdentifier>();
      try
      {
        using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(query))
        {
          foreach (ManagementBaseObject result in searcher.Get())
          {
            object value = result[property];
            if (value != null)
            {
              list.Add(new InstallIdentifier(Name, value.ToString().Trim()));
            }
          }
        }
      }
      catch (NotImplementedException)
      {
      }
      IdentifierList = list;
    }   // protected void FindWmiIdentifiers(string query, string property)
  }
}
