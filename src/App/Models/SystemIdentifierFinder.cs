/*
 * Gathers identifiers by passing its stored query and property name to the inherited
 * FindWmiIdentifiers whenever FindIdentifiers is called.
 */
namespace App.Models
{
  /// <summary>
  /// Identifier finder for system identifiers.
  /// </summary>
  internal class SystemIdentifierFinder : IdentifierFinderBase
  {
    private string m_query = "";
    private string m_property = "";

    public override string Name
    {
      get { return "System"; }
    }

    public override void FindIdentifiers()
    {
      FindWmiIdentifiers(m_query, m_property);
    }
  }
}
