namespace App.Models
{
  /// <summary>
  /// Identifier finder for system identifiers.
  /// </summary>
  internal class SystemIdentifierFinder : IdentifierFinderBase
  {
    private string m_query = "SELECT UUID FROM Win32_ComputerSystemProduct";
    private string m_property = "UUID";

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
