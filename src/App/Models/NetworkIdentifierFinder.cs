namespace App.Models
{
  /// <summary>
  /// Identifier finder for network identifiers.
  /// </summary>
  internal class NetworkIdentifierFinder : IdentifierFinderBase
  {
    private string m_query = "SELECT MACAddress FROM Win32_NetworkAdapterConfiguration WHERE IPEnabled = True";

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
