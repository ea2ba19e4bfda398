/*
 * Registers URL routes built from strings that StringTable.je returns for fixed numbers: one
 * ignored pattern, then nine named MVC routes. All nine share the URL pattern from 2559 and the
 * controller from 2612, and they differ only in route name and default action. Routes are tried in
 * the order they are added.
 */
using System.Web.Mvc;
using System.Web.Routing;
using App.Models;

namespace MvcApplication
{
  /// <summary>
  /// Registers the routes of the application.
  /// </summary>
  public class RouteConfig
  {
    /// <summary>
    /// Default constructor
    /// </summary>
    public RouteConfig()
    {
    }

    /// <summary>
    /// Registers the routes
    /// </summary>
    /// <param name="routes"></param>
    public static void RegisterRoutes(RouteCollection routes)
    {
      // The ignore rule is added first, so requests it matches leave MVC routing before any mapped
      // route is tried.
      routes.IgnoreRoute(StringTable.je(2491));
      // This first route is the only one whose default action differs from its name. It has no
      // constraints and shares the pattern with the rest, so incoming URLs that fit the pattern
      // resolve to it.
      routes.MapRoute(StringTable.je(2544), StringTable.je(2559), new { controller = StringTable.je(2612), action = StringTable.je(2623), id = UrlParameter.Optional });
      // From here on each route name also serves as its default action. These later routes take
      // effect when a URL is generated by route name.
      routes.MapRoute(StringTable.je(2634), StringTable.je(2559), new { controller = StringTable.je(2612), action = StringTable.je(2634), id = UrlParameter.Optional });
      routes.MapRoute(StringTable.je(2663), StringTable.je(2559), new { controller = StringTable.je(2612), action = StringTable.je(2663), id = UrlParameter.Optional });
      routes.MapRoute(StringTable.je(2692), StringTable.je(2559), new { controller = StringTable.je(2612), action = StringTable.je(2692), id = UrlParameter.Optional });
      routes.MapRoute(StringTable.je(2713), StringTable.je(2559), new { controller = StringTable.je(2612), action = StringTable.je(2713), id = UrlParameter.Optional });
      routes.MapRoute(StringTable.je(2734), StringTable.je(2559), new { controller = StringTable.je(2612), action = StringTable.je(2734), id = UrlParameter.Optional });
      routes.MapRoute(StringTable.je(2763), StringTable.je(2559), new { controller = StringTable.je(2612), action = StringTable.je(2763), id = UrlParameter.Optional });
      routes.MapRoute(StringTable.je(2792), StringTable.je(2559), new { controller = StringTable.je(2612), action = StringTable.je(2792), id = UrlParameter.Optional });
      routes.MapRoute(StringTable.je(2811), StringTable.je(2559), new { controller = StringTable.je(2612), action = StringTable.je(2811), id = UrlParameter.Optional });
    }   // public static void RegisterRoutes(RouteCollection routes)
  }   // public class RouteConfig
}
