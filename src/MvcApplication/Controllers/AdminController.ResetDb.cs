/*
 * Wipes the application's working data and can reseed a small demo data set. ResetDb deletes every
 * department, time list, mail and log row, plus every employee except those with SCode
 * "could_not_be_removed_administrator" or PermAdmin true. Each group of deletions is saved before
 * the next table is queried. When the posted model's sample flag is set, it then adds 23 numbered
 * departments and two sample employees, each placed in role "10001", and replaces all company rows
 * with a single blank company. In either case it renders the ResetDb view, so callers get the same
 * page whether or not sample data was requested.
 */
#region
using System;
using System.Linq;
using System.Web.Mvc;
using System.Web.Security;
using MvcApplication.Component;
using MvcApplication.Models;
using MvcApplication.CustomizeMembership;
using RENRIRA.Web45;
using RENRIRA.Web45.Code.Entity;
using RENRIRA.Utils;
#endregion

namespace MvcApplication.Controllers {
  public partial class AdminController : MyController {

    /// <summary>
    /// The only input read from the model is its sample flag. Nothing here checks the caller's
    /// permissions or the HTTP verb, so any such check must come from attributes or base-class
    /// behaviour outside this method.
    /// </summary>
    public ActionResult ResetDb(ResetModel model)
    {
      // Departments are removed first. Each block below follows the same pattern: enumerate a
      // table, mark every row for removal through UnitOfWork, then call SaveChanges before moving
      // to the next table.
      var depts = UnitOfWork.dbDepts;
      foreach (dbDept dept in depts) {
        UnitOfWork.Remove(dept);
      }
      // Saving here, rather than once at the end, commits department removals before time lists
      // are queried and removed.
      UnitOfWork.SaveChanges();

      var timeLists = UnitOfWork.dbTimeLists;
      foreach (dbTimeList timelist in timeLists) {
        UnitOfWork.Remove(timelist);
      }
      UnitOfWork.SaveChanges();

      var mails = UnitOfWork.dbMails;
      foreach (dbMail mail in mails) {
        UnitOfWork.Remove(mail);
      }
      UnitOfWork.SaveChanges();

      // The two Where filters must both hold for a row to be deleted. For example, an employee
      // with SCode "10001" and PermAdmin false is removed, while one with PermAdmin true, or the
      // one with the special SCode, is kept regardless of its other fields.
      var employees = UnitOfWork.dbEmployees.Where(emp => emp.SCode != "could_not_be_removed_administrator").Where(emp => emp.PermAdmin == false);
      foreach (dbEmployee emp in employees) {
        UnitOfWork.Remove(emp);
      }
      UnitOfWork.SaveChanges();

      // Logs are cleared last among the deletions, after employees, with their own SaveChanges.
      var logs = UnitOfWork.dbLogs;
      foreach (dbLog log in logs) {
        UnitOfWork.Remove(log);
      }
      UnitOfWork.SaveChanges();

      // Everything from here to the end of the block runs only when sample is true. When it is
      // false, departments end up empty and company rows are left untouched.
      if (model.sample) {
        // Seeds departments with Code 1 through 23 in order; only codes 1 to 3 and 21 to 23 get
        // names, and all HourNormal, HourOT1 and HourOT2 values start at 0.
        var dept = new dbDept {
          Code = 1,
          Name = "Chemistry",
          HourNormal = 0,
          HourOT1 = 0,
          HourOT2 = 0,
          IsReadOnly = false
        };
        UnitOfWork.Add(dept);
        dept = new dbDept {
          Code = 2,
          Name = "Economics",
          HourNormal = 0,
          HourOT1 = 0,
          HourOT2 = 0,
          IsReadOnly = false
        };
        UnitOfWork.Add(dept);
        dept = new dbDept {
          Code = 3,
          Name = "Biology",
          HourNormal = 0,
          HourOT1 = 0,
          HourOT2 = 0,
          IsReadOnly = false
        };
        UnitOfWork.Add(dept);
        // Codes 4 through 20 are created with an empty Name and IsReadOnly false, so the
        // department numbering stays contiguous up to 20.
        dept = new dbDept {
          Code = 4,
          Name = "",
          HourNormal = 0,
          HourOT1 = 0,
          HourOT2 = 0,
          IsReadOnly = false
        };
        UnitOfWork.Add(dept);
        dept = new dbDept {
          Code = 5,
          Name = "",
          HourNormal = 0,
          HourOT1 = 0,
          HourOT2 = 0,
          IsReadOnly = false
        };
        UnitOfWork.Add(dept);
        dept = new dbDept {
          Code = 6,
          Name = "",
          HourNormal = 0,
          HourOT1 = 0,
          HourOT2 = 0,
          IsReadOnly = false
        };
        UnitOfWork.Add(dept);
        dept = new dbDept {
          Code = 7,
          Name = "",
          HourNormal = 0,
          HourOT1 = 0,
          HourOT2 = 0,
          IsReadOnly = false
        };
        UnitOfWork.Add(dept);
        dept = new dbDept {
          Code = 8,
          Name = "",
          HourNormal = 0,
          HourOT1 = 0,
          HourOT2 = 0,
          IsReadOnly = false
        };
        UnitOfWork.Add(dept);
        dept = new dbDept {
          Code = 9,
          Name = "",
          HourNormal = 0,
          HourOT1 = 0,
          HourOT2 = 0,
          IsReadOnly = false
        };
        UnitOfWork.Add(dept);
        dept = new dbDept {
          Code = 10,
          Name = "",
          HourNormal = 0,
          HourOT1 = 0,
          HourOT2 = 0,
          IsReadOnly = false
        };
        UnitOfWork.Add(dept);
        dept = new dbDept {
          Code = 11,
          Name = "",
          HourNormal = 0,
          HourOT1 = 0,
          HourOT2 = 0,
          IsReadOnly = false
        };
        UnitOfWork.Add(dept);
        dept = new dbDept {
          Code = 12,
          Name = "",
          HourNormal = 0,
          HourOT1 = 0,
          HourOT2 = 0,
          IsReadOnly = false
        };
        UnitOfWork.Add(dept);
        dept = new dbDept {
          Code = 13,
          Name = "",
          HourNormal = 0,
          HourOT1 = 0,
          HourOT2 = 0,
          IsReadOnly = false
        };
        UnitOfWork.Add(dept);
        dept = new dbDept {
          Code = 14,
          Name = "",
          HourNormal = 0,
          HourOT1 = 0,
          HourOT2 = 0,
          IsReadOnly = false
        };
        UnitOfWork.Add(dept);
        dept = new dbDept {
          Code = 15,
          Name = "",
          HourNormal = 0,
          HourOT1 = 0,
          HourOT2 = 0,
          IsReadOnly = false
        };
        UnitOfWork.Add(dept);
        dept = new dbDept {
          Code = 16,
          Name = "",
          HourNormal = 0,
          HourOT1 = 0,
          HourOT2 = 0,
          IsReadOnly = false
        };
        UnitOfWork.Add(dept);
        dept = new dbDept {
          Code = 17,
          Name = "",
          HourNormal = 0,
          HourOT1 = 0,
          HourOT2 = 0,
          IsReadOnly = false
        };
        UnitOfWork.Add(dept);
        dept = new dbDept {
          Code = 18,
          Name = "",
          HourNormal = 0,
          HourOT1 = 0,
          HourOT2 = 0,
          IsReadOnly = false
        };
        UnitOfWork.Add(dept);
        dept = new dbDept {
          Code = 19,
          Name = "",
          HourNormal = 0,
          HourOT1 = 0,
          HourOT2 = 0,
          IsReadOnly = false
        };
        UnitOfWork.Add(dept);
        dept = new dbDept {
          Code = 20,
          Name = "",
          HourNormal = 0,
          HourOT1 = 0,
          HourOT2 = 0,
          IsReadOnly = false
        };
        UnitOfWork.Add(dept);
        // Codes 21, 22 and 23 are the only seeded departments with IsReadOnly set to true.
        dept = new dbDept {
          Code = 21,
          Name = "View Only",
          HourNormal = 0,
          HourOT1 = 0,
          HourOT2 = 0,
          IsReadOnly = true
        };
        UnitOfWork.Add(dept);
        dept = new dbDept {
          Code = 22,
          Name = "Import",
          HourNormal = 0,
          HourOT1 = 0,
          HourOT2 = 0,
          IsReadOnly = true
        };
        UnitOfWork.Add(dept);
        dept = new dbDept {
          Code = 23,
          Name = "Automation",
          HourNormal = 0,
          HourOT1 = 0,
          HourOT2 = 0,
          IsReadOnly = true
        };
        UnitOfWork.Add(dept);
        // One SaveChanges persists all 23 departments together, after they have all been added.
        UnitOfWork.SaveChanges();

        // Because the cleanup above removed every employee whose PermAdmin is false, an employee
        // with SCode "10001" can only still exist here if its PermAdmin is true. In that case the
        // sample is not recreated and no role is assigned.
        if (
          UnitOfWork.dbEmployees.FirstOrDefault(emp => emp.SCode == "10001") ==
          null) {
          // The password is stored through CryptographyManager.Encrypt with the membership
          // provider's PasswordKey, matching how the membership code is given the key.
          // EmployeeRoleId expects a role row with SCode "10001"; if there is none, FirstOrDefault
          // returns null and reading RoleId throws, stopping the reset after the deletions were
          // already saved. Scheduling fields take the StaticVariable defaults, and every DateTime
          // field is set to the current time. Dep0 is 1, the same value as the first seeded
          // department's Code.
          var sample1 = new dbEmployee {
            SCode = "10001",
            Pass = CryptographyManager.Encrypt("teacher1", WelralioMembershipProvider.PasswordKey),
            EmployeeRoleId = UnitOfWork.dbRoles.FirstOrDefault(
              role => role.SCode == "10001").RoleId,
            PermAdmin = false,
            PermEmailAdmin = true,
            FirstName = "Teacher1",
            LastName = "Teacher1",
            MiddleName = "",
            Title = "",
            Active = StaticVariable.Active,
            BirthDate = "",
            HireDate = "",
            HomeArea = "",
            HomePhone = "",
            MobileArea = "",
            MobilePhone = "",
            LeftDate = "",
            Address1 = "",
            Address2 = "",
            AutoClockinBreak1 = DateTime.Now,
            AutoClockinLunch = DateTime.Now,
            MaritalFederal = 0,
            MaritalState = 0,
            Memo = "",
            MaritialName = "",
            DLunch = StaticVariable.DLunch,
            Dep0 = 1,
            Dep1 = 0,
            Dep2 = 0,
            Dep3 = 0,
            Dep4 = 0,
            OvertimeCalc = StaticVariable.OvertimeCalc,
            AutoClockinBreak2 = DateTime.Now,
            AutoClockintime = DateTime.Now,
            AutoClockoutBreak1 = DateTime.Now,
            AutoClockoutBreak2 = DateTime.Now,
            AutoClockoutLunch = DateTime.Now,
            AutoClockoutTime = DateTime.Now,
            BreakA = StaticVariable.BreakA,
            BClockInSpot = StaticVariable.BClockInSpot,
            BClockOutSpot = StaticVariable.BClockOutSpot,
            BDBreak2 = StaticVariable.BDBreak2,
            BDLunch = StaticVariable.BDLunch,
            BDbreak = StaticVariable.BDbreak,
            BPayDailyOvertime1 = StaticVariable.BPayDailyOvertime1,
            BPayDailyOvertime2 = StaticVariable.BPayDailyOvertime2,
            BPayPeriodOvertime1 = StaticVariable.BPayPeriodOvertime1,
            BPayPeriodOvertime2 = StaticVariable.BPayPeriodOvertime2,
            DBreak = StaticVariable.DBreak,
            DBreak2 = StaticVariable.DBreak2,
            DBreak2A = StaticVariable.DBreak2A,
            DLunchA = StaticVariable.DLunchA,
            NeedToWorkMinHoursDaily =
              StaticVariable.NeedToWorkMinHoursDaily,
            NeedToWorkOtHoursDaily =
              StaticVariable.NeedToWorkOtHoursDaily,
            OvertimeDay1 = StaticVariable.OvertimeDay1,
            OvertimeDay2 = StaticVariable.OvertimeDay2,
            OvertimeDay3 = StaticVariable.OvertimeDay3,
            OvertimeDay4 = StaticVariable.OvertimeDay4,
            OvertimeDay5 = StaticVariable.OvertimeDay5,
            OvertimeDay6 = StaticVariable.OvertimeDay6,
            OvertimeDay7 = StaticVariable.OvertimeDay7,
            ClockOutSpot = StaticVariable.ClockOutSpot,
            City = "",
            ClockInSpot = StaticVariable.ClockInSpot,
            ClockSend = StaticVariable.ClockSend,
            NeedClockInBy = StaticVariable.NeedClockInBy,
            NeedClockOutBy = StaticVariable.NeedClockOutBy,
            NeedToWorkMinHoursWeekly =
              StaticVariable.NeedToWorkMinHoursWeekly,
            NeedToWorkOtHoursWeekly =
              StaticVariable.NeedToWorkOtHoursWeekly,
            RoundingClockIn = StaticVariable.RoundingClockIn,
            RoundingClockOut = StaticVariable.RoundingClockOut,
            RoundingOutTrim = "",
            RoundingStart = DateTime.Now,
            RoundingStop = DateTime.Now,
            Roundingintrim = "",
            PayDailyOvertime1 = StaticVariable.PayDailyOvertime1,
            PayDailyOvertime2 = StaticVariable.PayDailyOvertime2,
            PayPeriodOvertime1 = StaticVariable.PayPeriodOvertime1,
            PayPeriodOvertime2 = StaticVariable.PayPeriodOvertime2,
            Sex = StaticVariable.Sex,
            State = "",
            Suffix = "",
            TaxId = "",
            ZipCode = "",
            DisableMail = StaticVariable.DisableMail,
          };
          // The employee is saved before Roles.AddUserToRole runs, so the row with this SCode is
          // persisted before the role provider is asked to link it to role "10001".
          UnitOfWork.Add(sample1);
          UnitOfWork.SaveChanges();
          Roles.AddUserToRole(sample1.SCode, "10001");
        }

        // Same existence rule as for "10001": this sample is only skipped if an employee with
        // SCode "10002" survived the cleanup with PermAdmin not false.
        if (UnitOfWork.dbEmployees.FirstOrDefault(emp => emp.SCode == "10002") ==
            null) {
          // Built with the same field values as the first sample, except SCode, the first and last
          // names, and PermEmailAdmin, which is false here and true for the first sample. It uses
          // the same encrypted password value and the same role lookup by SCode "10001".
          var sample2 = new dbEmployee {
            SCode = "10002",
            Pass = CryptographyManager.Encrypt("teacher1", WelralioMembershipProvider.PasswordKey),
            EmployeeRoleId = UnitOfWork.dbRoles.FirstOrDefault(
              role => role.SCode == "10001").RoleId,
            PermAdmin = false,
            PermEmailAdmin = false,
            FirstName = "Teacher2",
            LastName = "Teacher2",
            MiddleName = "",
            Title = "",
            Active = StaticVariable.Active,
            BirthDate = "",
            HireDate = "",
            HomeArea = "",
            HomePhone = "",
            MobileArea = "",
            MobilePhone = "",
            LeftDate = "",
            Address1 = "",
            Address2 = "",
            AutoClockinBreak1 = DateTime.Now,
            AutoClockinLunch = DateTime.Now,
            MaritalFederal = 0,
            MaritalState = 0,
            Memo = "",
            MaritialName = "",
            DLunch = StaticVariable.DLunch,
            Dep0 = 1,
            Dep1 = 0,
            Dep2 = 0,
            Dep3 = 0,
            Dep4 = 0,
            OvertimeCalc = StaticVariable.OvertimeCalc,
            AutoClockinBreak2 = DateTime.Now,
            AutoClockintime = DateTime.Now,
            AutoClockoutBreak1 = DateTime.Now,
            AutoClockoutBreak2 = DateTime.Now,
            AutoClockoutLunch = DateTime.Now,
            AutoClockoutTime = DateTime.Now,
            BreakA = StaticVariable.BreakA,
            BClockInSpot = StaticVariable.BClockInSpot,
            BClockOutSpot = StaticVariable.BClockOutSpot,
            BDBreak2 = StaticVariable.BDBreak2,
            BDLunch = StaticVariable.BDLunch,
            BDbreak = StaticVariable.BDbreak,
            BPayDailyOvertime1 = StaticVariable.BPayDailyOvertime1,
            BPayDailyOvertime2 = StaticVariable.BPayDailyOvertime2,
            BPayPeriodOvertime1 = StaticVariable.BPayPeriodOvertime1,
            BPayPeriodOvertime2 = StaticVariable.BPayPeriodOvertime2,
            DBreak = StaticVariable.DBreak,
            DBreak2 = StaticVariable.DBreak2,
            DBreak2A = StaticVariable.DBreak2A,
            DLunchA = StaticVariable.DLunchA,
            NeedToWorkMinHoursDaily =
              StaticVariable.NeedToWorkMinHoursDaily,
            NeedToWorkOtHoursDaily =
              StaticVariable.NeedToWorkOtHoursDaily,
            OvertimeDay1 = StaticVariable.OvertimeDay1,
            OvertimeDay2 = StaticVariable.OvertimeDay2,
            OvertimeDay3 = StaticVariable.OvertimeDay3,
            OvertimeDay4 = StaticVariable.OvertimeDay4,
            OvertimeDay5 = StaticVariable.OvertimeDay5,
            OvertimeDay6 = StaticVariable.OvertimeDay6,
            OvertimeDay7 = StaticVariable.OvertimeDay7,
            ClockOutSpot = StaticVariable.ClockOutSpot,
            City = "",
            ClockInSpot = StaticVariable.ClockInSpot,
            ClockSend = StaticVariable.ClockSend,
            NeedClockInBy = StaticVariable.NeedClockInBy,
            NeedClockOutBy = StaticVariable.NeedClockOutBy,
            NeedToWorkMinHoursWeekly =
              StaticVariable.NeedToWorkMinHoursWeekly,
            NeedToWorkOtHoursWeekly =
              StaticVariable.NeedToWorkOtHoursWeekly,
            RoundingClockIn = StaticVariable.RoundingClockIn,
            RoundingClockOut = StaticVariable.RoundingClockOut,
            RoundingOutTrim = "",
            RoundingStart = DateTime.Now,
            RoundingStop = DateTime.Now,
            Roundingintrim = "",
            PayDailyOvertime1 = StaticVariable.PayDailyOvertime1,
            PayDailyOvertime2 = StaticVariable.PayDailyOvertime2,
            PayPeriodOvertime1 = StaticVariable.PayPeriodOvertime1,
            PayPeriodOvertime2 = StaticVariable.PayPeriodOvertime2,
            Sex = StaticVariable.Sex,
            State = "",
            Suffix = "",
            TaxId = "",
            ZipCode = "",
            DisableMail = StaticVariable.DisableMail,
          };
          // As with the first sample, the save comes before the role assignment for SCode "10002".
          UnitOfWork.Add(sample2);
          UnitOfWork.SaveChanges();
          Roles.AddUserToRole(sample2.SCode, "10001");
        }

        // Company rows are only cleared inside the sample branch, and only after both sample
        // employees have been handled.
        var companies = UnitOfWork.dbCompanies;
        foreach (dbCompany com in companies) {
          UnitOfWork.Remove(com);
        }
        UnitOfWork.SaveChanges();

        // The replacement company has Code 1 and an empty string in every text field, so after a
        // sample reset exactly one company row exists.
        var blankCompany = new dbCompany {
          Code = 1,
          CompanyName = "",
          TradeName = "",
          Address1 = "",
          Address2 = "",
          State = "",
          City = "",
          Zip = "",
          Tel1 = "",
          Tel2 = "",
          Fax1 = "",
          Fax2 = "",
          Website = "",
          Email = "",
          FederalTax = "",
          StateTax = "",
          LocalTax = "",
          ClientCaption = ""
        };

        UnitOfWork.Add(blankCompany);
        UnitOfWork.SaveChanges();
      }
      // The view name is given explicitly and does not depend on the sample flag or on which rows
      // were found, so the same page follows a plain wipe or a reseed.
      return View("ResetDb");
    }
  }
}
