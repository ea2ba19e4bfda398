using System.Web;
using System.Web.Mvc;

namespace MvcApplication
{
  /// <summary>
  /// Registers all the filters on the base of attribute
  /// </summary>
  /// <remarks>
  /// Default Filter is done. Error handeling.  
  /// </remarks>
  public class FilterConfig
	{
    /// <summary>
    /// Default constructor
    /// </summary>
    public FilterConfig()
    {
    }

    /// <summary>
    /// Registers the global filters
    /// </summary>
    /// <param name="filters"></param>
    public static void RegisterGlobalFilters(GlobalFilterCollection filters)
		{
			// Renders the error view for unhandled exceptions thrown by actions, but only while
			// custom errors are enabled in the web configuration.
			filters.Add(new HandleErrorAttribute());
		}   // public static void RegisterGlobalFilters(GlobalFilterCollection filters)
	}   // public class FilterConfig
}
