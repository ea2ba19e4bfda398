/*
 * Gathers identifiers by passing its query and the VolumeSerialNumber property name to the
 * inherited FindWmiIdentifiers when FindIdentifiers is called.
 */
namespace App.Models
{
  /// <summary>
  /// Identifier finder for volume identifiers.
  /// </summary>
  internal class VolumeIdentifierFinder : IdentifierFinderBase
  {
    private string m_query = "";

    public override string Name
    {
      get { return "Volume"; }
    }

    public override void FindIdentifiers()
    {
      FindWmiIdentifiers(m_query, "VolumeSerialNumber");
    }
  }
}
