using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Security.Principal;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using System.Web.Security;
using RENRIRA.Utils;
using RENRIRA.Web45.Code.Entity;
using WebApplication = RENRIRA.Web45.MvcApplication;

namespace MvcApplication.Tests
{
  /// <summary>
  /// A fresh SQLite database made from the shipped schema and data, opened as the start opens it, and a request
  /// for the unit of work scope and the forms cookie. Disposing removes the database.
  /// </summary>
  public class TestSite : IDisposable
  {
    public static readonly string AppData = Path.Combine(Path.GetDirectoryName(typeof(TestSite).Assembly.Location), "App_Data");
    private readonly string _file = Path.Combine(Path.GetTempPath(), "timeclock-" + Guid.NewGuid().ToString("N") + ".db");

    static TestSite()
    {
      // What the host gives a web application: its folder and virtual path, without which System.Web reads no configuration.
      AppDomain.CurrentDomain.SetData(".appPath", Path.GetDirectoryName(typeof(TestSite).Assembly.Location) + Path.DirectorySeparatorChar);
      AppDomain.CurrentDomain.SetData(".appVPath", "/");
      // Outside a host Mono reads no application Web.config: the membership and role providers that Web.config registers are set here.
      var membership = new MvcApplication.CustomizeMembership.WelralioMembershipProvider();
      membership.Initialize("WelralioMembershipProvider", new NameValueCollection());
      typeof(Membership).GetField("provider", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, membership);
      var memberships = new MembershipProviderCollection();
      memberships.Add(membership);
      typeof(Membership).GetField("providers", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, memberships);
      var roles = new MvcApplication.CustomizeMembership.WelralioRoleProvider();
      roles.Initialize("WelralioRoleProvider", new NameValueCollection());
      var providers = new RoleProviderCollection();
      providers.Add(roles);
      typeof(Roles).GetField("config", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, new System.Web.Configuration.RoleManagerSection { Enabled = true, DefaultProvider = roles.Name });
      typeof(Roles).GetField("providersCollection", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, providers);
    }

    public TestSite()
    {
      HttpContext.Current = new HttpContext(new HttpRequest("", "http://localhost/", ""), new HttpResponse(new StringWriter()));
      WebApplication.OpenDatabase("Data Source=" + _file + ";Version=3", AppData);
    }

    public StoreModelsUnitOfWork Data
    {
      get { return WebApplication._unitOfWorkScope.Current; }
    }

    /// <summary>Adds an employee of the basic role with a department, signed in with the password it is given.</summary>
    public dbEmployee AddEmployee(string code, string password, int dept = 1)
    {
      var employee = new dbEmployee { SCode = code, FirstName = code, Pass = CryptographyManager.Encrypt(password, MvcApplication.CustomizeMembership.WelralioMembershipProvider.PasswordKey), Active = true, Dep0 = dept };
      employee.EmployeeRoleId = Data.dbRoles.First(r => r.SCode == "basic").RoleId;
      Data.Add(employee);
      if (!Data.dbDepts.Any(d => d.Code == dept))
      {
        Data.Add(new dbDept { Code = dept, Name = "Dept " + dept });
      }
      Data.SaveChanges();
      return employee;
    }

    /// <summary>Calls an action as MVC does: action selection, filters, model binding from the values; the result is returned, not run.</summary>
    public ActionResult Invoke(Controller controller, string action, string user, string method = "GET", NameValueCollection values = null)
    {
      values = values ?? new NameValueCollection();
      var httpContext = new TestHttpContext(method, values, user == null ? null : new RolesOfProvider(user));
      var routeData = new RouteData();
      routeData.Values["controller"] = controller.GetType().Name.Replace("Controller", "");
      routeData.Values["action"] = action;
      controller.ControllerContext = new ControllerContext(httpContext, routeData, controller);
      controller.Url = new UrlHelper(controller.ControllerContext.RequestContext, RouteTable.Routes);
      controller.ValueProvider = new NameValueCollectionValueProvider(values, CultureInfo.InvariantCulture);
      var invoker = new Invoker();
      if (!invoker.InvokeAction(controller.ControllerContext, action))
      {
        throw new InvalidOperationException("no action " + action);
      }
      return invoker.Result;
    }

    /// <summary>
    /// The values of a form that a page of the program posts for the user: its anti-forgery token goes on the request
    /// as the browser sends it, in the cookie and in the form, where [ValidateAntiForgeryToken] reads them.
    /// </summary>
    public NameValueCollection Posted(string user, params string[] pairs)
    {
      HttpContext.Current.User = new RolesOfProvider(user);
      string cookie, token;
      System.Web.Helpers.AntiForgery.GetTokens(null, out cookie, out token);
      HttpContext.Current.Request.Cookies.Set(new HttpCookie(System.Web.Helpers.AntiForgeryConfig.CookieName, cookie));
      // The request's form is read-only, and once read by the validation, a lazy wrapper of the form it had.
      object form = HttpContext.Current.Request.Form;
      form = form.GetType().GetField("wrapped", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(form) ?? form;
      typeof(NameObjectCollectionBase).GetProperty("IsReadOnly", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, false);
      ((NameValueCollection)form)["__RequestVerificationToken"] = token;
      return Values.Of(pairs);
    }

    /// <summary>The rows of a JSON action's answer: a grid's page or a plain list.</summary>
    public static object[] Rows(ActionResult result)
    {
      object data = ((JsonResult)result).Data;
      return ((System.Collections.IEnumerable)(data is Kendo.Mvc.UI.DataSourceResult ? ((Kendo.Mvc.UI.DataSourceResult)data).Data : data)).Cast<object>().ToArray();
    }

    public void Dispose()
    {
      HttpContext.Current = null;
      File.Delete(_file);
    }

    private class Invoker : ControllerActionInvoker
    {
      public ActionResult Result;

      protected override void InvokeActionResult(ControllerContext controllerContext, ActionResult actionResult)
      {
        Result = actionResult;
      }
    }
  }

  /// <summary>The signed-in user's roles as the role manager gives them: the role provider's, in any case.</summary>
  public class RolesOfProvider : GenericPrincipal
  {
    public RolesOfProvider(string user) : base(new GenericIdentity(user), new MvcApplication.CustomizeMembership.WelralioRoleProvider().GetRolesForUser(user))
    {
    }

    public override bool IsInRole(string role)
    {
      return (new MvcApplication.CustomizeMembership.WelralioRoleProvider().GetRolesForUser(Identity.Name) ?? new string[0]).Contains(role, StringComparer.OrdinalIgnoreCase);
    }
  }

  public class TestHttpContext : HttpContextBase
  {
    private readonly TestRequest _request;
    private readonly HttpResponseBase _response = new HttpResponseWrapper(HttpContext.Current.Response);

    public TestHttpContext(string method, NameValueCollection values, IPrincipal user)
    {
      _request = new TestRequest(method, values);
      User = user ?? new GenericPrincipal(new GenericIdentity(""), new string[0]);
      HttpContext.Current.User = User;
    }

    public override HttpRequestBase Request { get { return _request; } }
    public override HttpResponseBase Response { get { return _response; } }
    public override System.Collections.IDictionary Items { get { return HttpContext.Current.Items; } }
    public override IPrincipal User { get; set; }
    public override HttpSessionStateBase Session { get { return null; } }
    public override HttpServerUtilityBase Server { get { return new TestServer(); } }
  }

  /// <summary>Maps an application path into the folder the tests run from, the application's folder here.</summary>
  public class TestServer : HttpServerUtilityBase
  {
    public override string MapPath(string path)
    {
      return Path.Combine(Path.GetDirectoryName(typeof(TestSite).Assembly.Location), path.TrimStart('~', '/'));
    }
  }

  public class TestRequest : HttpRequestBase
  {
    private readonly string _method;
    private readonly NameValueCollection _values;

    public TestRequest(string method, NameValueCollection values)
    {
      _method = method;
      _values = values;
    }

    public override string HttpMethod { get { return _method; } }
    public override NameValueCollection Form { get { return _values; } }
    public override NameValueCollection QueryString { get { return _values; } }
    public override NameValueCollection Headers { get { return new NameValueCollection(); } }
    public override NameValueCollection ServerVariables { get { return new NameValueCollection(); } }
    public override string UserHostAddress { get { return "127.0.0.1"; } }
    public override string ApplicationPath { get { return "/"; } }
    public override string AppRelativeCurrentExecutionFilePath { get { return "~/"; } }
    public override string PathInfo { get { return ""; } }
    public override Uri Url { get { return new Uri("http://localhost/"); } }
    public override HttpCookieCollection Cookies { get { return new HttpCookieCollection(); } }
    public override void ValidateInput() { }
  }

  internal static class Values
  {
    public static NameValueCollection Of(params string[] pairs)
    {
      var values = new NameValueCollection();
      for (int i = 0; i < pairs.Length; i += 2)
      {
        values[pairs[i]] = pairs[i + 1];
      }
      return values;
    }
  }
}
