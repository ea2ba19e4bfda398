using System;
using System.IO;
using System.Web;
using System.Web.Http;
using System.Web.Mvc;
using System.Web.Optimization;
using System.Web.Routing;
using System.Xml.Linq;
using App.Models;
using MvcApplication;
using MvcApplication.App_Start;
using MvcApplication.Helpers;

namespace RENRIRA.Web45
{
  /// <summary>
  /// The application: registers areas, Web API, filters, routes, bundles, authentication and the container.
  /// </summary>
  public class MvcApplication : HttpApplication
  {
    protected void Application_Start()
    {
      AreaRegistration.RegisterAllAreas();
      WebApiConfig.Register(GlobalConfiguration.Configuration);
      FilterConfig.RegisterGlobalFilters(GlobalFilters.Filters);
      RouteConfig.RegisterRoutes(RouteTable.Routes);
      BundleConfig.RegisterBundles(BundleTable.Bundles);
      AuthConfig.RegisterAuth();
      AutofacConfig.Run();
    }

    /// <summary>
    /// The trial days left, counted from the start date that HtmlHelpers keeps in its encrypted file (today while
    /// there is none); 0 when the trial is over, as HtmlHelpers.RegisteredDays has it after 30 days.
    /// </summary>
    public static int RegisteredDays()
    {
      string file = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + StringTable.je(1162);
      DateTime start = DateTime.Now.Date;
      if (File.Exists(file))
      {
        string date = XElement.Parse(HtmlHelpers.DecryptAndDeserialize(file)).Value;
        if (date.Length > 0)
        {
          start = Convert.ToDateTime(date).Date;
        }
      }
      int days = (DateTime.Now.Date - start).Days;
      return days > 30 ? 0 : 31 - days;
    }
  }
}
