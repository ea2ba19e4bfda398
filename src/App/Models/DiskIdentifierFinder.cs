/*
 * Finds disk identifiers by asking WMI for every disk drive's serial number; each non-null value,
 * trimmed, becomes an identifier typed "Disk".
 */
namespace App.Models
{
  /// <summary>
  /// Identifier finder for disk identifiers.
  /// </summary>
  internal class DiskIdentifierFinder : IdentifierFinderBase
  {
    private string m_query = "SELECT SerialNumber FROM Win32_DiskDrive";

    public override string Name
    {
      get { return "Disk"; }
    }

    public override void FindIdentifiers()
    {
      FindWmiIdentifiers(m_query, "SerialNumber");
    }
  }
}
