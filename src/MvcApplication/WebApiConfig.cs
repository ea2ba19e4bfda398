using System.Web.Http;
using App.Models;

namespace MvcApplication
{
  /// <summary>
  /// Registers the Web API routes.
  /// </summary>
  public static class WebApiConfig
  {
    /// <summary>
    /// Registers the Web API route
    /// </summary>
    /// <param name="config"></param>
    public static void Register(HttpConfiguration config)
    {
      // The id default is optional, so requests without an id value still match this route.
      config.Routes.MapHttpRoute(StringTable.je(2830), StringTable.je(2851), new { id = RouteParameter.Optional });
    }   // public static void Register(HttpConfiguration config)
  }   // public static class WebApiConfig
}
