// Stand-in for Autofac.Integration.Mvc (the Autofac.Mvc5 package, which no registry serves): the members that
// AutofacConfig calls, built on the served Autofac. Controllers are resolved from the container; filter
// attributes get their unset properties injected.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Web.Mvc;

namespace Autofac.Integration.Mvc
{
  public static class RegistrationExtensions
  {
    /// <summary>
    /// Returns nothing, where Autofac's RegisterControllers returns the registration builder so
    /// that more settings can be chained.
    /// </summary>
    public static void RegisterControllers(this ContainerBuilder builder, params Assembly[] controllerAssemblies)
    {
      builder.RegisterAssemblyTypes(controllerAssemblies)
        .Where(t => typeof(IController).IsAssignableFrom(t) && t.Name.EndsWith("Controller", StringComparison.Ordinal))
        .AsSelf()
        .ExternallyOwned();
    }

    public static void RegisterFilterProvider(this ContainerBuilder builder)
    {
      foreach (var provider in FilterProviders.Providers.OfType<FilterAttributeFilterProvider>().ToList())
      {
        FilterProviders.Providers.Remove(provider);
      }
      FilterProviders.Providers.Add(new AutofacFilterProvider());
    }
  }

  public class AutofacFilterProvider : FilterAttributeFilterProvider
  {
    public override IEnumerable<Filter> GetFilters(ControllerContext controllerContext, ActionDescriptor actionDescriptor)
    {
      var filters = base.GetFilters(controllerContext, actionDescriptor).ToList();
      var resolver = DependencyResolver.Current as AutofacDependencyResolver;
      if (resolver != null)
      {
        foreach (var filter in filters)
        {
          resolver.Container.InjectUnsetProperties(filter.Instance);
        }
      }
      return filters;
    }
  }

  public class AutofacDependencyResolver : IDependencyResolver
  {
    public AutofacDependencyResolver(IContainer container)
    {
      Container = container;
    }

    public IContainer Container { get; private set; }

    /// <summary>
    /// Resolves from the root container, where Autofac's resolver resolves from a lifetime scope
    /// made for each request.
    /// </summary>
    public object GetService(Type serviceType)
    {
      return Container.ResolveOptional(serviceType);
    }

    public IEnumerable<object> GetServices(Type serviceType)
    {
      var enumerableType = typeof(IEnumerable<>).MakeGenericType(serviceType);
      return (IEnumerable<object>)Container.Resolve(enumerableType);
    }
  }
}
