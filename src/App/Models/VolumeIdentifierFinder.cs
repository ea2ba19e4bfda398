namespace App.Models
{
  /// <summary>
  /// Identifier finder for volume identifiers.
  /// </summary>
  internal class VolumeIdentifierFinder : IdentifierFinderBase
  {
    private string m_query = "";
  }
}
