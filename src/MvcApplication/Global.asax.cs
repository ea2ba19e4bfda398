using System;
using System.Configuration;
using System.IO;
using System.Web;
using System.Web.Hosting;
using System.Web.Http;
using System.Web.Mvc;
using System.Web.Optimization;
using System.Web.Routing;
using System.Xml.Linq;
using App.Models;
using MvcApplication;
using MvcApplication.App_Start;
using Mindscape.LightSpeed;
using Mindscape.LightSpeed.Web;
using Mono.Data.Sqlite;
using RENRIRA.Web45.Code.Entity;
using MvcApplication.Helpers;

namespace RENRIRA.Web45
{
  /// <summary>
  /// The application: registers areas, Web API, filters, routes, bundles, authentication and the container.
  /// </summary>
  public class MvcApplication : HttpApplication
  {
    public static LightSpeedContext<StoreModelsUnitOfWork> LightSpeedContext;
    public static PerRequestUnitOfWorkScope<StoreModelsUnitOfWork> _unitOfWorkScope;

    protected void Application_Start()
    {
      AreaRegistration.RegisterAllAreas();
      WebApiConfig.Register(GlobalConfiguration.Configuration);
      FilterConfig.RegisterGlobalFilters(GlobalFilters.Filters);
      RouteConfig.RegisterRoutes(RouteTable.Routes);
      BundleConfig.RegisterBundles(BundleTable.Bundles);
      AuthConfig.RegisterAuth();
      AutofacConfig.Run();
      OpenDatabase(ConfigurationManager.ConnectionStrings["StoreModels"].ConnectionString, HostingEnvironment.MapPath("~/App_Data"));
    }

    /// <summary>
    /// Creates the database from App_Data's Schema.sql and Data.sql when its file does not exist yet, then opens
    /// the LightSpeed context and the per-request unit of work scope on it.
    /// </summary>
    public static void OpenDatabase(string connectionString, string appData)
    {
      connectionString = connectionString.Replace("|DataDirectory|", appData + Path.DirectorySeparatorChar);
      if (!File.Exists(new SqliteConnectionStringBuilder(connectionString).DataSource))
      {
        using (var connection = new SqliteConnection(connectionString))
        {
          connection.Open();
          foreach (var file in new[] { "Schema.sql", "Data.sql" })
          {
            using (var command = connection.CreateCommand())
            {
              command.CommandText = File.ReadAllText(Path.Combine(appData, file));
              command.ExecuteNonQuery();
            }
          }
        }
      }
      LightSpeedContext = new LightSpeedContext<StoreModelsUnitOfWork>(connectionString);
      _unitOfWorkScope = new PerRequestUnitOfWorkScope<StoreModelsUnitOfWork>(LightSpeedContext);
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
