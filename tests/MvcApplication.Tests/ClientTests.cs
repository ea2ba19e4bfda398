/*
 * Drives ClientController actions as a signed-in employee through TestSite.Invoke. The tests cover
 * the licence stop on the home page, punching in, pausing and punching out with a password and a
 * department, time lists by dates, the mail box and addressee lists, password change, and the
 * employee list. Several tests seed time records straight through TimeLists and then read the
 * controller's JSON results. Punch and List wrap the repeated form posts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using System.Web.Security;
using Kendo.Mvc.UI;
using MvcApplication.Controllers;
using MvcApplication.KendoUIViewModel;
using RENRIRA.Web45.Code.Entity;
using Xunit;

namespace MvcApplication.Tests
{
  public class ClientTests
  {
    [Fact]
    public void TheLicenceCheckStopsTheEmployeeHomePage()
    {
      using (var site = new TestSite())
      {
        site.AddEmployee("E1", "pass1");
        // The home page is expected to fail with ArgumentException.
        var stop = Assert.Throws<ArgumentException>(() => site.Invoke(new ClientController(), "Index", "E1"));
        // The stack trace shows the failure comes from the licence check rather than from the page
        // itself.
        Assert.Contains("HtmlHelpers.Registered", stop.StackTrace);
      }
    }

    [Fact]
    public void ClockInPauseAndClockOutTakeTheRightPasswordAndADepartment()
    {
      using (var site = new TestSite())
      {
        site.AddEmployee("E1", "pass1", 3);
        // A wrong password is expected to send back to TimeListDetail with no message.
        Assert.Equal("TimeListDetail", Punch(site, "ClockIn", "wrong", "DeptCode", "3"));
        // Department 0 is refused the same way even with the right password.
        Assert.Equal("TimeListDetail", Punch(site, "ClockIn", "pass1", "DeptCode", "0"));
        // Neither refused punch may write a time record.
        Assert.Empty(site.Data.dbTimeLists);

        // Punch joins action and message, so "Index1" is action Index with message 1.
        Assert.Equal("Index1", Punch(site, "ClockIn", "pass1", "DeptCode", "3", "ReasonIn", "early"));
        // A wrong password on the out form is refused, and the status below shows the punch in
        // stands.
        Assert.Equal("TimeListDetail", Punch(site, "Out", "wrong", "command", "out"));
        Assert.Equal(TimeLists.TimeStatus.Working, TimeLists.CheckLastTimeStatusPause("E1"));
        // The Pause command moves the status to Lunching and redirects to Index with no message.
        Assert.Equal("Index", Punch(site, "Out", "pass1", "command", "Pause", "ReasonOut", "lunch"));
        Assert.Equal(TimeLists.TimeStatus.Lunching, TimeLists.CheckLastTimeStatusPause("E1"));
        // The out command with the right password gives action Index with message 2.
        Assert.Equal("Index2", Punch(site, "Out", "pass1", "command", "out", "ReasonOut", "home"));

        // Pause and out both end up on the one record the punch in started.
        dbTimeList time = site.Data.dbTimeLists.Single();
        Assert.Equal(new[] { "early", "home", "3" }, new[] { time.ReasonIn, time.ReasonOut, time.DeptId });
        Assert.Equal(TimeLists.TimeStatus.Off, TimeLists.CheckLastTimeStatusPause("E1"));
        // Three logs are expected, one for each accepted punch: in, pause and out.
        Assert.Equal(3, site.Data.dbLogs.Count());
      }
    }

    [Fact]
    public void OwnTimesByDatesKeepTheEmployeesTimesInsideTheDates()
    {
      using (var site = new TestSite())
      {
        site.AddEmployee("E1", "pass1");
        site.AddEmployee("E2", "pass2");
        var day = new DateTime(2024, 3, 5, 8, 0, 0);
        // Lasts 26 hours 5 minutes, shown below as "26:5:0", with no zero padding.
        TimeLists.CreateTimeList("E1", day, day.AddHours(26).AddMinutes(5), "", "", 1, false, false);
        // Starts before the range and is expected to be left out.
        TimeLists.CreateTimeList("E1", day.AddDays(-5), day.AddDays(-5).AddHours(1), "", "", 1, false, false);
        // Starts on the last day of the range but ends after it, and is expected to be left out.
        TimeLists.CreateTimeList("E1", day.AddDays(26), day.AddDays(27), "", "", 1, false, false);
        // An open record with no time out is listed with an empty Time.
        TimeLists.CreateTimeList("E1", day.AddDays(20), null, "", "", 1, false, false);
        // Another employee's record falls in the range but must not be listed.
        TimeLists.CreateTimeList("E2", day, day.AddHours(1), "", "", 1, false, false);

        var times = TestSite.Rows(site.Invoke(new ClientController(), "FilterAccountingTimeByDate", "E1", "GET",
          Values.Of("startDate", "2024-03-01", "endDate", "2024-03-31"))).Cast<AccountingTimesViewModel>().ToList();

        // Newest first, with times formatted as year/month/day hours:minutes.
        Assert.Equal(new[] { "2024/03/25 08:00", "2024/03/05 08:00" }, times.Select(t => t.DateIn1));
        Assert.Equal(new[] { "", "26:5:0" }, times.Select(t => t.Time));
      }
    }

    [Fact]
    public void AllOwnTimesListARecordWithoutATimeIn()
    {
      using (var site = new TestSite())
      {
        site.AddEmployee("E1", "pass1");
        var day = new DateTime(2024, 3, 5, 8, 0, 0);
        TimeLists.CreateTimeList("E1", day, day.AddHours(9), "", "", 1, false, false);
        // A record without a time in.
        TimeLists.CreateTimeList("E1", null, day.AddDays(1), "", "", 1, false, false);

        object answer = ((JsonResult)site.Invoke(new ClientController(), "GetAllAcountingTime", "E1")).Data;
        // Data is an anonymous object, so its model property is read by reflection.
        var model = (EmployeeViewModel)answer.GetType().GetProperty("Emploooi").GetValue(answer);
        // This list uses a day/month/year format with seconds, unlike the date filter, and gives
        // an empty string for the missing time in.
        Assert.Equal(new[] { "05/03/2024 08:00:00", "" }, model.AccountingTimes.Select(t => t.DateIn1));
      }
    }

    [Fact]
    public void TheMailBoxListsOwnMailsWithTheirSendersAndTheAddressees()
    {
      using (var site = new TestSite())
      {
        dbEmployee me = site.AddEmployee("E1", "pass1");
        site.AddEmployee("E2", "pass2").LastName = "Doe";
        // E3 turns off mail and is expected to be missing from the addressees.
        site.AddEmployee("E3", "pass3").DisableMail = true;
        site.Data.Add(new dbMail { Subject = "old", EmployeeFrom = "E2", EmployeeTo = "E1", SendDate = DateTime.Now.AddDays(-1) });
        // The sender matches no employee, so FromName comes back empty.
        site.Data.Add(new dbMail { Subject = "new", EmployeeFrom = "Gone", EmployeeTo = "E1", SendDate = DateTime.Now });
        // A mail that E1 sent is not part of E1's mail box.
        site.Data.Add(new dbMail { Subject = "other", EmployeeFrom = "E1", EmployeeTo = "E2", SendDate = DateTime.Now });
        site.Data.SaveChanges();

        var mails = TestSite.Rows(site.Invoke(new ClientController(), "GetMails", "E1")).Cast<MailViewModel>().ToList();
        // Newest mail first; the mail E1 sent is left out.
        Assert.Equal(new[] { "new", "old" }, mails.Select(m => m.Subject));
        Assert.Equal("", mails[0].FromName);
        Assert.EndsWith("E2  Doe  - E2", mails[1].FromName);

        var to = (List<EmployeeViewModel>)((JsonResult)site.Invoke(new ClientController(), "GetAllSenderTo", "E1")).Data;
        // Sorted before comparing because the order is not part of the check; Admin and E1 are
        // listed, E3 is not.
        Assert.Equal(new[] { "Admin", "E1", "E2" }, to.Select(e => e.SCode).OrderBy(c => c));
        me.PermEmailAdmin = true;
        site.Data.SaveChanges();
        to = (List<EmployeeViewModel>)((JsonResult)site.Invoke(new ClientController(), "GetAllSenderTo", "E1")).Data;
        // With mail admin permission, an INFORMATION entry is expected at the end of the list.
        Assert.Equal("INFORMATION", to.Last().SCode);

        object sender = ((JsonResult)site.Invoke(new ClientController(), "GetSenderMail", "E1", "POST", Values.Of("empCode", "E2"))).Data;
        // The sender's display name is expected to end with the last name and the code.
        Assert.EndsWith("Doe  - E2", (string)sender.GetType().GetProperty("FirstName").GetValue(sender));
      }
    }

    [Fact]
    public void ChangePasswordTakesTheOldPasswordOnly()
    {
      using (var site = new TestSite())
      {
        site.AddEmployee("E1", "pass1");
        var controller = new ClientController();
        var refused = (ViewResult)site.Invoke(controller, "ChangePasswordPost", "E1", "POST",
          Values.Of("OldPassword", "wrong", "NewPassword", "pass9", "ConfirmPassword", "pass9"));
        // The refused change shows the same view again and leaves an error in ModelState.
        Assert.Equal("ChangePassword", refused.ViewName);
        Assert.False(controller.ModelState.IsValid);

        var done = (RedirectToRouteResult)site.Invoke(new ClientController(), "ChangePasswordPost", "E1", "POST",
          Values.Of("OldPassword", "pass1", "NewPassword", "pass9", "ConfirmPassword", "pass9"));
        // The right old password redirects to ChangePasswordSuccess.
        Assert.Equal("ChangePasswordSuccess", done.RouteValues["action"]);
        // Membership accepts the new password afterwards.
        Assert.True(Membership.ValidateUser("E1", "pass9"));
        // The old password stops working once the change is saved.
        Assert.False(Membership.ValidateUser("E1", "pass1"));
      }
    }

    [Fact]
    public void TheEmployeeListSearchesSortsAndCountsTheEmployees()
    {
      using (var site = new TestSite())
      {
        site.AddEmployee("E1", "pass1").LastName = "Zed";
        site.AddEmployee("E2", "pass2").LastName = "Abe";
        site.Data.SaveChanges();
        // E2 is working, so the list below reports that status for E2.
        TimeLists.PunchIn("E2", DateTime.Now, "", 1);

        var all = List(site, "3", "1", "");
        // Sort 3 is expected to put E2 before E1; the Admin account is not listed.
        Assert.Equal(new[] { "E2", "E1" }, all.Select(e => e.SCode));
        Assert.Equal(TimeLists.TimeStatus.Working, all[0].EmployeeCurrentStatus);
        // Search type 1 with "Ze" is expected to find E1 alone.
        Assert.Equal(new[] { "E1" }, List(site, "1", "1", "Ze").Select(e => e.SCode));
        // A null search lists both, and sort 1 puts them in code order.
        Assert.Equal(new[] { "E1", "E2" }, List(site, "1", "1", null).Select(e => e.SCode));

        object total = ((JsonResult)site.Invoke(new ClientController(), "EmployeesTotalRead", "E1")).Data;
        // The total counts only the two employees.
        Assert.Equal(2, total.GetType().GetProperty("sum").GetValue(total));
      }
    }

    private static List<EmployeeViewModel> List(TestSite site, string sort, string searchType, string search)
    {
      return (List<EmployeeViewModel>)((JsonResult)site.Invoke(new ClientController(), "IndexEmployeeRead", "E1", "GET",
        Values.Of("CardSort", sort, "SearchType", searchType, "Search", search))).Data;
    }

    // Posts a punch form of employee E1 and gives the redirect's action and message.
    private static string Punch(TestSite site, string action, string pass, params string[] fields)
    {
      // fields are name/value pairs for the form.
      var values = Values.Of(fields);
      // The employee code and password are set after the extra fields, so they always override
      // them.
      values["ClientModel.SCode"] = "E1";
      values["ClientModel.Pass"] = pass;
      // The "s" format gives the sortable date and time that the form posts.
      values["datetime"] = DateTime.Now.ToString("s");
      var result = (RedirectToRouteResult)site.Invoke(new ClientController(), action, "E1", "POST", values);
      // The route message may be null; adding "" turns the pair into a single string such as
      // "Index1".
      return result.RouteValues["action"] + "" + result.RouteValues["msg"];
    }
  }
}
