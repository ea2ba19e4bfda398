/*
 * Gathers identifiers by passing its query and the MACAddress property name to the inherited
 * FindWmiIdentifiers when FindIdentifiers is called.
 */
namespace App.Models
{
  /// <summary>
  /// Identifier finder for network identifiers.
  /// </summary>
  internal class NetworkIdentifierFinder : IdentifierFinderBase
  {
    private string m_query = "";

    public override string Name
    {
      get { return "Network"; }
    }

    public override void FindIdentifiers()
    {
      FindWmiIdentifiers(m_query, "MACAddress");
    }
  }
}
