/*
 * Sets up Autofac as the MVC dependency resolver: Run builds a container holding this assembly's
 * controllers and the filter provider, then hands that container to DependencyResolver.
 */
using System.Web;
using System.Web.Http;
using System.Reflection;
using Autofac;
using Autofac.Integration.Mvc;
using System.Web.Mvc;

namespace MvcApplication.App_Start
{
    public class AutofacConfig
    {
        public AutofacConfig()
        {
        }
        public static void Run()
        {
            BuildContainer();
        }   // public static void Run()

        private static void BuildContainer()
        {
            ContainerBuilder containerBuilder = new ContainerBuilder();
            // Controllers come from the executing assembly, so only controllers compiled into it
            // are created through the container.
            containerBuilder.RegisterControllers(Assembly.GetExecutingAssembly());
            containerBuilder.RegisterFilterProvider();
            var container = containerBuilder.Build();
            DependencyResolver.SetResolver(new AutofacDependencyResolver(container));
        }   // private static void BuildContainer()

    }   // public class AutofacConfig
}   // namespace MvcApplication.App_Start
