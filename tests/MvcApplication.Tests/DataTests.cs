/*
 * Covers signing in and out through AccountController, the role provider, writing and deleting a
 * log, the punch status sequence and its rounding settings, and the DateTime rounding extensions.
 * Each test that touches data builds its own TestSite. The rounding test swaps the thread culture
 * and puts it back in finally, so later tests run in the culture they started with.
 */
using System.Linq;
using System.Web.Mvc;
using System.Web.Security;
using MvcApplication.Controllers;
using MvcApplication.CustomizeMembership;
using RENRIRA.Web45.Code.Entity;
using Xunit;

namespace MvcApplication.Tests
{
  public class DataTests
  {
    [Fact]
    public void SignInSendsAnAdministratorToTheAdminPagesAndAnEmployeeToTheirOwn()
    {
      using (var site = new TestSite())
      {
        site.AddEmployee("E1", "pw");

        // Admin with the right password goes to Admin/Index.
        var admin = (RedirectToRouteResult)site.Invoke(new AccountController(), "Login", null, "POST", Values.Of("UserName", "Admin", "Password", "admin"));
        Assert.Equal("Admin", admin.RouteValues["controller"]);
        Assert.Equal("Index", admin.RouteValues["action"]);
        // A successful sign-in sets the forms authentication cookie on the current response.
        Assert.NotNull(System.Web.HttpContext.Current.Response.Cookies[FormsAuthentication.FormsCookieName]);

        var employee = (RedirectToRouteResult)site.Invoke(new AccountController(), "Login", null, "POST", Values.Of("UserName", "E1", "Password", "pw"));
        // An employee's sign-in goes to the Client controller instead.
        Assert.Equal("Client", employee.RouteValues["controller"]);
      }
    }

    [Fact]
    public void SignInRefusesAWrongPasswordAndAnEmptyField()
    {
      using (var site = new TestSite())
      {
        var controller = new AccountController();
        // A wrong password gives the view back, with an error in ModelState.
        Assert.IsType<ViewResult>(site.Invoke(controller, "Login", null, "POST", Values.Of("UserName", "Admin", "Password", "wrong")));
        Assert.False(controller.ModelState.IsValid);
        // An empty user name or an empty password gives the view back as well.
        Assert.IsType<ViewResult>(site.Invoke(new AccountController(), "Login", null, "POST", Values.Of("UserName", "", "Password", "admin")));
        Assert.IsType<ViewResult>(site.Invoke(new AccountController(), "Login", null, "POST", Values.Of("UserName", "Admin", "Password", "")));
      }
    }

    [Fact]
    public void SignOutGoesBackToSignIn()
    {
      using (var site = new TestSite())
      {
        var result = (RedirectToRouteResult)site.Invoke(new AccountController(), "LogOff", "Admin");
        // Sign-out redirects to the Login action.
        Assert.Equal("Login", result.RouteValues["action"]);
      }
    }

    [Fact]
    public void RoleProviderKnowsTheAdministratorFromAnEmployee()
    {
      using (var site = new TestSite())
      {
        site.AddEmployee("E1", "pw");
        var roles = new WelralioRoleProvider();
        Assert.True(roles.IsUserInRole("Admin", "admin"));
        Assert.False(roles.IsUserInRole("E1", "admin"));
        Assert.True(roles.IsUserInRole("E1", "basic"));
        Assert.False(roles.IsUserInRole("nobody", "admin"));
        // Only the Admin account is in the admin role.
        Assert.Equal(new[] { "Admin" }, roles.GetUsersInRole("admin"));
        site.AddEmployee("E2", "pw");
        // Searching the basic role for "2" is expected to find E2 alone.
        Assert.Equal(new[] { "E2" }, roles.FindUsersInRole("basic", "2"));
        // A role that users hold is not deleted when the caller asks to be stopped.
        Assert.Throws<System.Configuration.Provider.ProviderException>(() => roles.DeleteRole("basic", true));
        Assert.True(roles.RoleExists("basic"));
      }
    }

    [Fact]
    public void ALogIsWrittenThenDeletedByItsCode()
    {
      using (var site = new TestSite())
      {
        // TestRequest supplies the address that is stored in IPAddress.
        dbLog log = Logs.Create("Admin", "action", "Admin", "title", new TestRequest("GET", null));
        Assert.Equal("127.0.0.1", site.Data.dbLogs.Single().IPAddress);

        // An id that matches no log gives false.
        Assert.False(Logs.DeleteLog("999"));
        // The new log's id is passed as text and gives true.
        Assert.True(Logs.DeleteLog(log.Id.ToString()));
        // A second site's context reads the store again and finds no logs.
        Assert.Empty(new TestSite().Data.dbLogs);
      }
    }

    [Fact]
    public void PunchInPauseAndPunchOutMoveTheStatus()
    {
      using (var site = new TestSite())
      {
        site.AddEmployee("E1", "pw");
        // With no record yet, the status is Off.
        Assert.Equal(TimeLists.TimeStatus.Off, TimeLists.CheckLastTimeStatusPause("E1"));
        TimeLists.PunchIn("E1", System.DateTime.Now.AddHours(-4), "in", 1);
        Assert.Equal(TimeLists.TimeStatus.Working, TimeLists.CheckLastTimeStatusPause("E1"));
        TimeLists.Pause("E1", System.DateTime.Now.AddHours(-2), "lunch");
        Assert.Equal(TimeLists.TimeStatus.Lunching, TimeLists.CheckLastTimeStatusPause("E1"));
        TimeLists.PunchOut("E1", System.DateTime.Now, "out");
        Assert.Equal(TimeLists.TimeStatus.Off, TimeLists.CheckLastTimeStatusPause("E1"));
        // The punch in, pause and out all land on a single record, which keeps the last reason.
        Assert.Equal("out", site.Data.dbTimeLists.Single().ReasonOut);
      }
    }

    [Fact]
    public void PunchInAndPunchOutSnapToTheRoundingSettingsInACultureWithDotsInItsDates()
    {
      var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
      try
      {
        // German dates use dots, so time settings must still be read correctly whatever the
        // culture.
        System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
        using (var site = new TestSite())
        {
          dbEmployee employee = site.AddEmployee("E1", "pw");
          // Punch ins within 10 minutes of 08:00 snap to it; punch outs within 5 minutes of 17:00
          // snap to 17:00.
          employee.Roundingintrim = "08:00";
          employee.BClockInSpot = true;
          employee.ClockInSpot = 10;
          employee.RoundingOutTrim = "17:00";
          employee.BClockOutSpot = true;
          employee.ClockOutSpot = 5;
          site.Data.SaveChanges();
          var day = new System.DateTime(2024, 5, 6);
          // 07:53 is 7 minutes before 08:00, which is inside the 10-minute spot, so 08:00 is
          // expected.
          TimeLists.PunchIn("E1", day.AddHours(7).AddMinutes(53), "in", 1);
          // 17:03 is 3 minutes after 17:00, which is inside the 5-minute spot, so 17:00 is
          // expected.
          TimeLists.PunchOut("E1", day.AddHours(17).AddMinutes(3), "out");
          dbTimeList time = site.Data.dbTimeLists.Single();
          Assert.Equal(new System.DateTime?[] { day.AddHours(8), day.AddHours(17) }, new[] { time.DateIn, time.DateOut });
        }
      }
      finally
      {
        // The saved culture is restored even when an assertion fails.
        System.Threading.Thread.CurrentThread.CurrentCulture = culture;
      }
    }

    [Fact]
    public void RoundingADateKeepsItsKind()
    {
      // A UTC time of 07:08 with a 15-minute step gives values whose Kind is checked.
      var date = new System.DateTime(2024, 5, 6, 7, 8, 0, System.DateTimeKind.Utc);
      var span = System.TimeSpan.FromMinutes(15);
      // Round, Round with a second span, Floor and Ceil must each keep the UTC kind.
      Assert.All(new[] { date.Round(span), date.Round(span, System.TimeSpan.FromMinutes(5)), date.Floor(span), date.Ceil(span) },
        rounded => Assert.Equal(System.DateTimeKind.Utc, rounded.Kind));
    }
  }
}
