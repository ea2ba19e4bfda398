using System.Web.Mvc;
using System.Web.Optimization;
using System.Web.Routing;
using Autofac.Integration.Mvc;
using Xunit;

namespace MvcApplication.Tests
{
  public class StartTests
  {
    private class Application : RENRIRA.Web45.MvcApplication
    {
      public void Start()
      {
        Application_Start();
      }
    }

    [Fact]
    public void StartRegistersRoutesBundlesFiltersAndTheContainer()
    {
      new Application().Start();

      Assert.NotEmpty(RouteTable.Routes);
      Assert.Equal(4, BundleTable.Bundles.Count);
      Assert.Contains(GlobalFilters.Filters, f => f.Instance is HandleErrorAttribute);
      Assert.IsType<AutofacDependencyResolver>(DependencyResolver.Current);
    }
  }
}
