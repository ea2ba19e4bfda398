/*
 * Drives the admin controller against the database: each test opens a TestSite in a using block,
 * which already holds an Admin account, seeds rows through site.Data with SaveChanges, and calls
 * an action through site.Invoke with a user name, an HTTP method and form values. Results are
 * checked by type, by route values or through their JSON and grid rows. Every change is then
 * confirmed by reading the database again through Stored. State-changing actions are posted, some
 * with values built by site.Posted, and two tests check that a plain GET to such an action throws.
 */
using System;
using System.Collections;
using System.Linq;
using System.Web.Mvc;
using Kendo.Mvc.UI;
using MvcApplication.Controllers;
using RENRIRA.Web45.Code.Entity;
using Xunit;
using WebApplication = RENRIRA.Web45.MvcApplication;

namespace MvcApplication.Tests
{
  public class AdminTests
  {
    // What the database holds now, read by a unit of work of its own.
    private static StoreModelsUnitOfWork Stored
    {
      // Each read makes a new unit of work whose identity map is empty, so queries return the rows
      // as saved rather than the instances site.Data already holds. Tests keep it in a local where
      // several queries should share one.
      get { return WebApplication.LightSpeedContext.CreateUnitOfWork(); }
    }

    /// <summary>
    /// Reads a property by name off a JsonResult's Data by reflection, whatever type Data has. A
    /// result that is not a JsonResult throws InvalidCastException, and a missing property throws
    /// NullReferenceException.
    /// </summary>
    private static object Field(ActionResult result, string name)
    {
      object data = ((JsonResult)result).Data;
      return data.GetType().GetProperty(name).GetValue(data);
    }

    /// <summary>
    /// Saves each record at once through site.Data. A null dateOut leaves an open record with no
    /// clock-out, and dept defaults to "1".
    /// </summary>
    private static void AddTime(TestSite site, string code, string dateIn, string dateOut, string dept = "1")
    {
      var time = new dbTimeList { EmployeeId = code, DateIn = DateTime.Parse(dateIn), DateOut = dateOut == null ? (DateTime?)null : DateTime.Parse(dateOut), DeptId = dept };
      site.Data.Add(time);
      site.Data.SaveChanges();
    }

    [Fact]
    public void AnAdminPageStopsAtTheLicenceCheck()
    {
      using (var site = new TestSite())
      {
        Assert.Throws<ArgumentException>(() => site.Invoke(new AdminController(), "Index", "Admin"));
      }
    }

    [Fact]
    public void AnEmployeeOrAStrangerIsSentAwayFromAnAdminPage()
    {
      using (var site = new TestSite())
      {
        site.AddEmployee("E1", "pw");
        // An employee of the role basic is refused by the admin role (forms authentication then sends them to sign in).
        Assert.IsType<HttpUnauthorizedResult>(site.Invoke(new AdminController(), "Index", "E1"));
        // A null user name means nobody is signed in, and the result is the same 401 as for the
        // employee.
        Assert.IsType<HttpUnauthorizedResult>(site.Invoke(new AdminController(), "Index", null));
      }
    }

    [Fact]
    public void RemovingAnEmployeeTakesTheirTimesMailsAndLogs()
    {
      using (var site = new TestSite())
      {
        site.AddEmployee("E1", "pw");
        site.AddEmployee("E2", "pw");
        AddTime(site, "E1", "2024-03-01 08:00", "2024-03-01 17:00");
        AddTime(site, "E2", "2024-03-01 08:00", null);
        site.Data.Add(new dbMail { EmployeeFrom = "E2", EmployeeTo = "E1", Subject = "s", SendDate = DateTime.Now });
        site.Data.SaveChanges();
        Logs.Create("E1", "in", "E1", "", new TestRequest("GET", null));

        // A link (a plain GET) removes nobody: the page posts the removal with its anti-forgery token.
        Assert.Throws<InvalidOperationException>(() => site.Invoke(new AdminController(), "EmployeeRemove", "Admin", "GET", Values.Of("id", "E1")));
        // The three are Admin, E1 and E2, so the GET removed nobody.
        Assert.Equal(3, Stored.dbEmployees.Count());
        Assert.IsType<RedirectToRouteResult>(site.Invoke(new AdminController(), "EmployeeRemove", "Admin", "POST", site.Posted("Admin", "id", "E1")));

        var stored = Stored;
        // After the post, E1's time record and the mail E2 sent to E1 are gone, while E2's open
        // record stays.
        Assert.Equal(new[] { "Admin", "E2" }, stored.dbEmployees.Select(e => e.SCode).OrderBy(c => c));
        Assert.Equal("E2", stored.dbTimeLists.Single().EmployeeId);
        Assert.Empty(stored.dbMails);
        Assert.Equal("Admin", stored.dbLogs.Single().ObjEmployee);
      }
    }

    [Fact]
    public void AdministratorsAreListedAndRemovedButNotOneself()
    {
      using (var site = new TestSite())
      {
        site.AddEmployee("E1", "pw");
        var second = site.AddEmployee("A2", "pw");
        second.PermAdmin = true;
        site.Data.SaveChanges();
        // E1 is not listed. The order is asserted as given, A2 before Admin, though Admin was
        // stored first.
        Assert.Equal(new object[] { "A2", "Admin" }, TestSite.Rows(site.Invoke(new AdminController(), "SysAdminRead", "Admin")).Select(r => r.GetType().GetProperty("SCode").GetValue(r)));

        // An account of the admin role without the administrator flag removes nobody.
        var roleOnly = site.AddEmployee("R1", "pw");
        roleOnly.EmployeeRoleId = site.Data.dbRoles.First(r => r.SCode == "admin").RoleId;
        site.Data.SaveChanges();
        // R1's result is not checked; the count of four (Admin, E1, A2, R1) shows that A2 was
        // kept.
        site.Invoke(new AdminController(), "SysAdminRemove", "R1", "POST", site.Posted("R1", "id", "A2"));
        Assert.Equal(4, Stored.dbEmployees.Count());

        // Admin's removal of itself does nothing, while its removal of A2 goes through, as the
        // list below shows.
        site.Invoke(new AdminController(), "SysAdminRemove", "Admin", "POST", site.Posted("Admin", "id", "Admin"));
        site.Invoke(new AdminController(), "SysAdminRemove", "Admin", "POST", site.Posted("Admin", "id", "A2"));

        Assert.Equal(new[] { "Admin", "E1", "R1" }, Stored.dbEmployees.Select(e => e.SCode).OrderBy(c => c));
      }
    }

    [Fact]
    public void OwnPasswordChangesOnlyWithTheRightOldPassword()
    {
      using (var site = new TestSite())
      {
        var wrong = new AdminController();
        // A wrong old password brings back the view with an invalid model state and leaves the
        // password as it was.
        Assert.IsType<ViewResult>(site.Invoke(wrong, "ChangePassword", "Admin", "POST", Values.Of("OldPassword", "nope", "NewPassword", "secret", "ConfirmPassword", "secret")));
        Assert.False(wrong.ModelState.IsValid);
        Assert.False(System.Web.Security.Membership.ValidateUser("Admin", "secret"));

        // The seeded Admin password is admin; the right one redirects to ChangePasswordSuccess,
        // and the new password then validates.
        var right = (RedirectToRouteResult)site.Invoke(new AdminController(), "ChangePassword", "Admin", "POST", Values.Of("OldPassword", "admin", "NewPassword", "secret", "ConfirmPassword", "secret"));
        Assert.Equal("ChangePasswordSuccess", right.RouteValues["action"]);
        Assert.True(System.Web.Security.Membership.ValidateUser("Admin", "secret"));
      }
    }

    [Fact]
    public void DepartmentNamesAreUpdatedByCodeAndTheNamedOnesReadBack()
    {
      using (var site = new TestSite())
      {
        site.AddEmployee("E1", "pw", 1);
        site.Data.Add(new dbDept { Code = 2, Name = "" });
        site.Data.SaveChanges();

        // The keys Controls[0].Code and so on bind an indexed list of code and name pairs; code 5
        // has no row yet.
        site.Invoke(new AdminController(), "DeptUpdate", "Admin", "POST", Values.Of("Controls[0].Code", "1", "Controls[0].Name", "Sales", "Controls[1].Code", "5", "Controls[1].Name", "Stock"));

        // The three are codes 1, 2 and 5: the post added 5, and the read below leaves out 2
        // because its name is empty.
        Assert.Equal(3, Stored.dbDepts.Count());
        var read = TestSite.Rows(site.Invoke(new AdminController(), "GetDeptRead", "Admin")).Cast<KendoUIViewModel.DeptViewModel>();
        Assert.Equal(new[] { "1 Sales", "5 Stock" }, read.Select(d => d.Code + " " + d.Name).OrderBy(n => n));
      }
    }

    [Fact]
    public void TimeRecordsAreListedByEmployeeAndDatesAndAddedWithClockOutAfterClockIn()
    {
      using (var site = new TestSite())
      {
        site.AddEmployee("E1", "pw");
        site.AddEmployee("E2", "pw");
        AddTime(site, "E1", "2024-02-10 08:00", "2024-02-10 17:00");
        AddTime(site, "E2", "2024-03-02 08:00", "2024-03-02 17:00");
        AddTime(site, "E1", "2024-04-02 08:00", null);

        // A clock-out of 08:00 before a clock-in of 17:00 is refused: the TimeListCreate view
        // comes back and the record count stays at three.
        var late = (ViewResult)site.Invoke(new AdminController(), "TimeListCreatePost", "Admin", "POST", Values.Of("Employee", "E1", "DateIn1", "2024-03-01 17:00", "DateOut1", "2024-03-01 08:00", "DeptCode", "1"));
        Assert.Equal("TimeListCreate", late.ViewName);
        Assert.Equal(3, Stored.dbTimeLists.Count());
        // The same times in order are added, and the redirect carries the employee's code as id.
        var added = (RedirectToRouteResult)site.Invoke(new AdminController(), "TimeListCreatePost", "Admin", "POST", Values.Of("Employee", "E1", "DateIn1", "2024-03-01 08:00", "DateOut1", "2024-03-01 17:00", "DeptCode", "1", "ReasonIn", "late"));
        Assert.Equal("E1", added.RouteValues["id"]);
        Assert.Equal("late", Stored.dbTimeLists.Single(t => t.DateIn == new DateTime(2024, 3, 1, 8, 0, 0)).ReasonIn);

        // E1 now has three records: February, the open one of April and the March one just added.
        // E2's record is not counted.
        Assert.Equal(3, TestSite.Rows(site.Invoke(new AdminController(), "GetAllAcountingTimeByEmployee", "Admin", "GET", Values.Of("Employee", "E1"))).Length);
        // The open record of April lies after the dates and is left out; a row keeps its clock-in for the grid's sorting.
        var march = TestSite.Rows(site.Invoke(new AdminController(), "FilterAccountingTimeByDate", "Admin", "GET", Values.Of("Employee", "E1", "startDate", "2024-03-01", "endDate", "2024-03-31")));
        Assert.Equal("late", ((KendoUIViewModel.AccountingTimesViewModel)march.Single()).ReasonIn);
        Assert.Equal(new DateTime(2024, 3, 1, 8, 0, 0), ((KendoUIViewModel.AccountingTimesViewModel)march.Single()).DateIn);
      }
    }

    [Fact]
    public void DesignateBreaksRoundingAndOvertimeSettingsGoToAllEmployees()
    {
      using (var site = new TestSite())
      {
        site.AddEmployee("E1", "pw");
        site.AddEmployee("E2", "pw");
        // OvertimeDay7 is posted as 3 here and as 2 by the designate call next. The check below
        // expects 2, so the later call's value stands.
        Assert.IsType<JsonResult>(site.Invoke(new AdminController(), "ApplyOverTimeCalForAllEmployees", "Admin", "POST", site.Posted("Admin", "OvertimeCalc", "1", "BPayDailyOvertime1", "True", "PayDailyOvertime1", "8", "OvertimeDay7", "3")));
        site.Invoke(new AdminController(), "ApplyDesignateForAllEmployees", "Admin", "POST", site.Posted("Admin", "OvertimeDay1", "1", "OvertimeDay7", "2"));
        site.Invoke(new AdminController(), "ApplyTimeBreakForAllEmployees", "Admin", "POST", site.Posted("Admin", "BDLunch", "True", "DLunch", "30"));
        site.Invoke(new AdminController(), "ApplyTimeRoundingBreakForAllEmployees", "Admin", "POST", site.Posted("Admin", "BClockInSpot", "True", "RoundingInTrim", "up", "ClockInSpot", "15"));
        // A link (a plain GET) changes no setting.
        Assert.Throws<InvalidOperationException>(() => site.Invoke(new AdminController(), "ApplyDesignateForAllEmployees", "Admin", "GET", Values.Of("OvertimeDay1", "5")));

        // Admin is left out of the check. Each other employee must hold every posted value, and
        // OvertimeDay1 stays 1 after the refused GET of 5.
        foreach (var e in Stored.dbEmployees.Where(e => e.SCode != "Admin"))
        {
          // Boxed values compare by type as well as by value, so the decimal settings are written
          // 1m and 2m: an int 1 would not equal a stored decimal.
          Assert.Equal(new object[] { 1m, true, 8, 1m, 2m, true, 30, true, "up", 15 },
            new object[] { e.OvertimeCalc, e.BPayDailyOvertime1, e.PayDailyOvertime1, e.OvertimeDay1, e.OvertimeDay7, e.BDLunch, e.DLunch, e.BClockInSpot, e.Roundingintrim, e.ClockInSpot });
        }
      }
    }

    [Fact]
    public void TheAuditLogReadsNewestFirstAndRemovesOneOrAll()
    {
      using (var site = new TestSite())
      {
        site.Data.Add(new dbLog { Action = "old", ObjEmployee = "Admin", DDateTime = DateTime.Now.AddDays(-2) });
        site.Data.Add(new dbLog { Action = "new", ObjEmployee = "Admin", DDateTime = DateTime.Now.AddDays(-1) });
        // The middle entry is added last, so the read order below comes from the dates, not from
        // insertion.
        var middle = new dbLog { Action = "middle", ObjEmployee = "Admin", DDateTime = DateTime.Now.AddDays(-1.5) };
        site.Data.Add(middle);
        site.Data.SaveChanges();

        var read = TestSite.Rows(site.Invoke(new AdminController(), "Logs_read", "Admin")).Cast<KendoUIViewModel.LogViewModel>();
        Assert.Equal(new[] { "new", "middle", "old" }, read.Select(l => l.Action));

        // middle.Id is read after SaveChanges, which is when the database assigns it.
        site.Invoke(new AdminController(), "RemoveLog", "Admin", "POST", site.Posted("Admin", "logCode", middle.Id.ToString()));
        Assert.Equal(new[] { "new", "old" }, Stored.dbLogs.Select(l => l.Action).OrderBy(a => a));

        // The seeded logs all name Admin, so this checks only that exactly one log remains after
        // removing all.
        site.Invoke(new AdminController(), "RemoveAllLog", "Admin", "POST", site.Posted("Admin"));
        Assert.Equal("Admin", Stored.dbLogs.Single().ObjEmployee);
      }
    }

    [Fact]
    public void ReportDatesAreKeptAndAReportIsValidatedAgainstItsRecords()
    {
      using (var site = new TestSite())
      {
        try
        {
          // With a date, each read stores and returns it; without one, it returns the date stored
          // last.
          Assert.Equal("2024-03-01", ((JsonResult)site.Invoke(new AdminController(), "StartDate_read", "Admin", "GET", Values.Of("date", "2024-03-01"))).Data);
          Assert.Equal("2024-03-01", ((JsonResult)site.Invoke(new AdminController(), "EndDate_read", "Admin")).Data);
          // Each date is set on its own: the other one stays.
          Assert.Equal("2024-03-31", ((JsonResult)site.Invoke(new AdminController(), "EndDate_read", "Admin", "GET", Values.Of("date", "2024-03-31"))).Data);
          Assert.Equal("2024-03-01", ((JsonResult)site.Invoke(new AdminController(), "StartDate_read", "Admin")).Data);
          Assert.Equal("2024-03-02", ((JsonResult)site.Invoke(new AdminController(), "StartDate_read", "Admin", "GET", Values.Of("date", "2024-03-02"))).Data);
          Assert.Equal("2024-03-31", ((JsonResult)site.Invoke(new AdminController(), "EndDate_read", "Admin")).Data);
        }
        finally
        {
          // The dates are kept in settings.config under TestSite.AppData. Deleting it in finally
          // keeps them from reaching other tests, even when an assertion fails.
          System.IO.File.Delete(System.IO.Path.Combine(TestSite.AppData, "settings.config"));
        }

        site.AddEmployee("E1", "pw");
        AddTime(site, "E1", "2024-03-05 08:00", "2024-03-05 17:00", "2");
        // Each call keeps dateto at 2024-03-31. The only record is E1's day of 2024-03-05 in
        // department 2.
        Func<string, string, string, object> validate = (report, from, dept) => Field(site.Invoke(new AdminController(), "ReportsValidate", "Admin", "GET",
          Values.Of("reportno", report, "datefrom", from, "dateto", "2024-03-31", "dept", dept)), "result");
        Assert.Equal("OK", validate("0", "2024-03-01", "2"));
        // Department 1 has no records in the range.
        Assert.Equal("No data to open", validate("0", "2024-03-01", "1"));
        // A range from 2024-03-06 starts after the one record.
        Assert.Equal("No data to open", validate("3", "2024-03-06", "2"));
        Assert.Equal("No data to open", validate("4", "2024-03-01", "2"));
      }
    }

    [Fact]
    public void ResettingTheDatabaseKeepsTheAdministratorsAndCanAddSampleData()
    {
      using (var site = new TestSite())
      {
        site.AddEmployee("E1", "pw");
        AddTime(site, "E1", "2024-03-05 08:00", null);
        Logs.Create("Admin", "x", "Admin", "", new TestRequest("GET", null));

        // Without sample data only Admin survives. Departments, time records and logs are emptied,
        // the log just written for Admin included.
        Assert.Equal("ResetDb", ((ViewResult)site.Invoke(new AdminController(), "ResetDb", "Admin", "POST", Values.Of("sample", "false"))).ViewName);
        var stored = Stored;
        Assert.Equal("Admin", stored.dbEmployees.Single().SCode);
        Assert.Empty(stored.dbDepts);
        Assert.Empty(stored.dbTimeLists);
        Assert.Empty(stored.dbLogs);

        site.Invoke(new AdminController(), "ResetDb", "Admin", "POST", Values.Of("sample", "true"));
        stored = Stored;
        Assert.Equal(new[] { "10001", "10002", "Admin" }, stored.dbEmployees.Select(e => e.SCode).OrderBy(c => c));
        Assert.Equal(23, stored.dbDepts.Count());
        Assert.Single(stored.dbCompanies);
        Assert.True(System.Web.Security.Membership.ValidateUser("10001", "teacher1"));
      }
    }

    [Fact]
    public void TheJsonReadsGiveEmployeesTheirDepartmentsAndTotals()
    {
      using (var site = new TestSite())
      {
        site.AddEmployee("E2", "pw", 1);
        var e1 = site.AddEmployee("E1", "pw", 2);
        e1.Dep1 = 1;
        site.Data.Add(new dbMail { EmployeeFrom = "E1", EmployeeTo = "E2", Subject = "s", SendDate = DateTime.Now });
        site.Data.SaveChanges();
        Func<object, object> code = row => row.GetType().GetProperty("SCode").GetValue(row);

        // EmployeeRead's order is asserted as given: E1 before E2, though E2 was added first.
        // Admin is not among the rows.
        Assert.Equal(new object[] { "E1", "E2" }, TestSite.Rows(site.Invoke(new AdminController(), "EmployeeRead", "Admin")).Select(code));
        Assert.Equal(new object[] { "E1", "E2" }, TestSite.Rows(site.Invoke(new AdminController(), "GetEmployeeRead", "Admin")).Select(code).OrderBy(c => c));
        // Field gives a boxed object, so the count must be an int to equal 2; a long would fail.
        // Admin is not counted.
        Assert.Equal(2, Field(site.Invoke(new AdminController(), "EmployeesTotalRead", "Admin"), "count"));
        Assert.Equal(1, Field(site.Invoke(new AdminController(), "EmailsTotalRead", "Admin"), "count"));
        var depts = TestSite.Rows(site.Invoke(new AdminController(), "GetDeptEmployeeRead", "Admin", "GET", Values.Of("id", "E1"))).Cast<KendoUIViewModel.DeptViewModel>();
        // E1's departments are the 2 given to AddEmployee and the 1 set as Dep1.
        Assert.Equal(new[] { 1, 2 }, depts.Select(d => d.Code).OrderBy(c => c));
      }
    }
  }
}
