namespace App.Models
{
  /// <summary>
  /// Internal class only accessable in this assembly. Holds the license settings used in this assembly.
  /// </summary>
  internal static partial class ConfigStrings
	{
    /// <summary>
    /// First license setting
    /// </summary>
    /// <returns></returns>
    private static string LicenseSetting1
    {
      // A null lookup result is returned as an empty string, so this setting is never null.
      get
      {
        string s = StringTable.je(1901);
        if (s == null)
        {
          return string.Empty;
        }
        return s;
      }
    }   // LicenseSetting1
    
    /// <summary>
    /// Second license setting
    /// </summary>
    /// <returns></returns>
    private static string LicenseSetting2
    {
      get
      {
        string s = StringTable.je(1916);
        if ( s == null)
        {
          return string.Empty;
        }
        return s;
      }
    }   // LicenseSetting2
    
    /// <summary>
    /// Third license setting
    /// </summary>
    /// <returns></returns>
    private static string LicenseSetting3
    {
      get
      {
        string s = StringTable.je(1959);
        if (s == null)
        {
          return string.Empty;
        }
        return s;
      }
    }
    
    /// <summary>
    /// Same rule as the other settings: a null lookup result becomes an empty string.
    /// </summary>
    private static string LicenseSetting4
    {
      get
      {
        string s = StringTable.je(2313);
        if (s == null)
        {
          return string.Empty;
        }
        return s;
      }
    }
  }
}
