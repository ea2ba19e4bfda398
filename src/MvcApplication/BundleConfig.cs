using System.Web;
using System.Web.Optimization;
using App.Models;

namespace MvcApplication
{
  /// <summary>
  /// The configuration of all the bundles
  /// </summary>
  /// <remarks>
  /// In this file all the ASP.NET configurations of the bundles are done. 
  /// It also clears the current configuration in order to prevent duplicates.
  /// It also states the files that have to be ignored during the bundling process.
  /// </remarks>
  public class BundleConfig
	{
    /// <summary>
    /// Default Constructor
    /// </summary>
    public BundleConfig()
    {
    }
    
    /// <summary>
    /// Register all the bundles.
    /// </summary>
    /// <param name="bundles"></param>
    public static void RegisterBundles(BundleCollection bundles)
		{
      // Clear must come before the Add calls below, or it would remove the bundles registered
      // there.
      bundles.Clear();
      bundles.ResetAll();
      bundles.Add(new StyleBundle(StringTable.je(1)).Include(
				new string[] { StringTable.je(36) }
			));

			bundles.Add( new ScriptBundle(StringTable.je(97)).Include(
				new string[] {
					StringTable.je(130),
					StringTable.je(197),
					StringTable.je(250),
					StringTable.je(303),
					StringTable.je(364),
					StringTable.je(413),
					StringTable.je(452),
					StringTable.je(523),
					StringTable.je(594)
				}
			));

			bundles.Add(new StyleBundle(StringTable.je(659)).Include(
				new string[] {
					StringTable.je(690),
					StringTable.je(763),
					StringTable.je(838)
				}
			));

			bundles.Add(new ScriptBundle(StringTable.je(913)).Include(
				new string[] {
					StringTable.je(944),
					StringTable.je(1003)
				}
			));
			
			// The ignore list is emptied and rebuilt on every call. The first two patterns apply
			// in every mode; the third applies only while bundling optimizations are enabled.
			bundles.IgnoreList.Clear();
			bundles.IgnoreList.Ignore(StringTable.je(1068));
			bundles.IgnoreList.Ignore(StringTable.je(1103));
			bundles.IgnoreList.Ignore(StringTable.je(1124), OptimizationMode.WhenEnabled);
		}   // public static void RegisterBundles(BundleCollection bundles)
	}   // public class BundleConfig
}
