using ZenvoRix.InstallKey.ClientSide;

namespace App.Models
{
  internal static partial class ConfigStrings
  {
    /// <summary>
    /// Builds the client license from the license settings: password, keyset name, validation code and factor code.
    /// </summary>
    /// <returns></returns>
    internal static ClientLicense ii()
    {
      return new ClientLicense(LicenseSetting1, LicenseSetting2, LicenseSetting3, LicenseSetting4);
    }
  }
}
