using System.Collections.Generic;
using ZenvoRix.InstallKey.Common;

namespace App.Models
{
  /// <summary>
  /// Collects the identifiers of a set of identifier finders.
  /// </summary>
  internal class IdentifierCollector : IdentifierFinderBase
  {
    /// <summary>
    /// Holds a private copy of the finder list, so later changes to the caller's list do not change
    /// which finders run.
    /// </summary>
    private IList<IIdentifierFinder> m_finders;

    public IdentifierCollector(IList<IIdentifierFinder> finders)
    {
      List<IIdentifierFinder> copy = new List<IIdentifierFinder>();
      copy.AddRange(finders);
      m_finders = copy;
    }

    public override string Name
    {
      get { return "Collector"; }
    }

    /// <summary>
    /// Sets IdentifierList to the identifiers of all the finders.
    /// </summary>
    public override void FindIdentifiers()
    {
      List<InstallIdentifier> list = new List<InstallIdentifier>();
      foreach (IIdentifierFinder finder in m_finders)
      {
        // Identifiers are appended in finder order, and repeats across finders are kept.
        list.AddRange(finder.GetIdentifiers());
      }
      IdentifierList = list;
    }
  }
}
