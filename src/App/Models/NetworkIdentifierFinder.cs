namespace App.Models
{
  /// <summary>
  /// Identifier finder for network identifiers.
  /// </summary>
  internal class NetworkIdentifierFinder : IdentifierFinderBase
  {
    private string m_query = "";
  }
}
