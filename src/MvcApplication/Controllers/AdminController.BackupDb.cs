/*
 * Exports the timekeeping data as eight in-memory DataTables and returns them in a single download
 * named after the company and today's date. Each table is filled the same way: declare typed
 * columns keyed by Layouts constants, query the matching UnitOfWork set, and copy one row per
 * entity. Null text fields are written as empty strings, and free-text fields go through
 * HtmlRemoval.StripTagsRegex first. Non-admin employees get a full-detail table, and admin
 * employees get a short separate one. The tables are passed in a fixed order to
 * CsvBackupActionResult, which is the action's result.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Web.Mvc;
using RENRIRA.Web45;
using RENRIRA.Web45.Code.Component;
using RENRIRA.Web45.Code.Entity;

namespace MvcApplication.Controllers
{
    public partial class AdminController : MyController
    {
        /// <summary>
        /// Does everything in one request and holds every table in memory together. Log, time, mail
        /// and role rows are read without any filter, so memory use and response time grow with the
        /// whole history.
        /// </summary>
        public ActionResult BackupDb()
        {
            // Full employee detail for non-admin employees only; admins go to employeeTable
            // further down.
            var empTable = new System.Data.DataTable();

            // Column names come from Layouts constants, and each row assignment below must use the
            // same constant. A name set here and missing there makes the indexer throw.
            empTable.Columns.Add(Layouts.Scode, typeof(string));
            empTable.Columns.Add(Layouts.Pass, typeof(string));
            empTable.Columns.Add(Layouts.Title, typeof(string));
            empTable.Columns.Add(Layouts.FirstName, typeof(string));
            empTable.Columns.Add(Layouts.MiddleName, typeof(string));
            empTable.Columns.Add(Layouts.LastName, typeof(string));
            empTable.Columns.Add(Layouts.Suffix, typeof(string));

            empTable.Columns.Add(Layouts.Active, typeof(bool));
            // Hire, leave and birth dates are stored as text columns, not DateTime. The row code
            // fills a null value with an empty string.
            empTable.Columns.Add(Layouts.HireDate, typeof(string));
            empTable.Columns.Add(Layouts.LeftDate, typeof(string));
            empTable.Columns.Add(Layouts.Address1, typeof(string));
            empTable.Columns.Add(Layouts.Address2, typeof(string));
            empTable.Columns.Add(Layouts.City, typeof(string));
            empTable.Columns.Add(Layouts.State, typeof(string));
            empTable.Columns.Add(Layouts.Zipcode, typeof(string));

            empTable.Columns.Add(Layouts.HomeArea, typeof(string));
            empTable.Columns.Add(Layouts.HomePhone, typeof(string));
            empTable.Columns.Add(Layouts.MobileArea, typeof(string));
            empTable.Columns.Add(Layouts.MobilePhone, typeof(string));
            // The marital status fields and the Dep0 to Dep4 and Sex columns are typed int. Each
            // source value must convert to int when it is assigned to the row.
            empTable.Columns.Add(Layouts.MaritalState, typeof(int));
            empTable.Columns.Add(Layouts.MaritalFederal, typeof(int));
            empTable.Columns.Add(Layouts.MaritialName, typeof(string));
            empTable.Columns.Add(Layouts.BirthDate, typeof(string));
            empTable.Columns.Add(Layouts.TaxId, typeof(string));

            empTable.Columns.Add(Layouts.Dep0, typeof(int));
            empTable.Columns.Add(Layouts.Dep1, typeof(int));
            empTable.Columns.Add(Layouts.Dep2, typeof(int));
            empTable.Columns.Add(Layouts.Dep3, typeof(int));
            empTable.Columns.Add(Layouts.Dep4, typeof(int));
            empTable.Columns.Add(Layouts.Sex, typeof(int));
            empTable.Columns.Add(Layouts.Memo, typeof(string));
            // Overtime settings are pairs: a bool column that switches a rule on and an int or
            // decimal value for it. OvertimeDay1 to OvertimeDay7 hold one decimal per day.
            empTable.Columns.Add(Layouts.OvertimeCalc, typeof(decimal));
            empTable.Columns.Add(Layouts.BPayDailyOvertime1, typeof(bool));
            empTable.Columns.Add(Layouts.PayDailyOvertime1, typeof(int));
            empTable.Columns.Add(Layouts.BPayPeriodOvertime1, typeof(bool));
            empTable.Columns.Add(Layouts.PayPeriodOvertime1, typeof(int));
            empTable.Columns.Add(Layouts.BPayDailyOvertime2, typeof(bool));
            empTable.Columns.Add(Layouts.PayDailyOvertime2, typeof(int));
            empTable.Columns.Add(Layouts.BPayPeriodOvertime2, typeof(bool));
            empTable.Columns.Add(Layouts.PayPeriodOvertime2, typeof(int));
            empTable.Columns.Add(Layouts.OvertimeDay1, typeof(decimal));
            empTable.Columns.Add(Layouts.OvertimeDay2, typeof(decimal));
            empTable.Columns.Add(Layouts.OvertimeDay3, typeof(decimal));
            empTable.Columns.Add(Layouts.OvertimeDay4, typeof(decimal));
            empTable.Columns.Add(Layouts.OvertimeDay5, typeof(decimal));
            empTable.Columns.Add(Layouts.OvertimeDay6, typeof(decimal));
            empTable.Columns.Add(Layouts.OvertimeDay7, typeof(decimal));
            empTable.Columns.Add(Layouts.BDbreak, typeof(bool));
            empTable.Columns.Add(Layouts.BreakA, typeof(int));
            empTable.Columns.Add(Layouts.DBreak, typeof(int));
            empTable.Columns.Add(Layouts.BDBreak2, typeof(bool));
            empTable.Columns.Add(Layouts.DBreak2, typeof(int));
            empTable.Columns.Add(Layouts.DBreak2A, typeof(int));
            empTable.Columns.Add(Layouts.BDLunch, typeof(bool));
            empTable.Columns.Add(Layouts.DLunch, typeof(int));
            empTable.Columns.Add(Layouts.DLunchA, typeof(int));
            empTable.Columns.Add(Layouts.BclockInSpot, typeof(bool));
            empTable.Columns.Add(Layouts.RoudningInTrim, typeof(string));
            empTable.Columns.Add(Layouts.ClockInSpot, typeof(int));
            empTable.Columns.Add(Layouts.BclockOutSpot, typeof(bool));
            empTable.Columns.Add(Layouts.RoudningOutTrim, typeof(string));
            empTable.Columns.Add(Layouts.ClockOutSpot, typeof(int));
            empTable.Columns.Add(Layouts.DisableMail, typeof(bool));
            // These four columns are filled from the same BClockInSpot, BClockOutSpot, ClockInSpot
            // and ClockOutSpot properties as the earlier spot columns. Each of those values is
            // therefore exported twice under different names.
            empTable.Columns.Add(Layouts.ClockinSpotActive, typeof(bool));
            empTable.Columns.Add(Layouts.ClockOutSpotActive, typeof(bool));
            empTable.Columns.Add(Layouts.ClockInSpotCode, typeof(int));
            empTable.Columns.Add(Layouts.ClockOutSpotCode, typeof(int));
            empTable.Columns.Add(Layouts.MemoSpot, typeof(string));
            empTable.Columns.Add(Layouts.ClockSend, typeof(bool));

            // EmpNo is the last column, separate from Scode, which holds the SCode login value.
            empTable.Columns.Add(Layouts.EmpNo, typeof(string));

            // Both filters must hold. An employee with SCode "ADMIN" but PermAdmin false appears
            // in neither employee table, because the admin query below only checks PermAdmin.
            var employees = UnitOfWork.dbEmployees.Where(p => p.SCode != "ADMIN").Where(p2 => p2.PermAdmin == false);
            // Loads the employees into a list before the loop, so the query has finished running
            // before any rows are built.
            var employeesList = employees.ToList();

            foreach (var employee in employeesList)
            {
                // NewRow only creates a row with this table's schema. The row does not become part
                // of the table until Rows.Add at the end of the loop.
                var infoRow = empTable.NewRow();
                infoRow[Layouts.Scode] = employee.SCode;
                infoRow[Layouts.Pass] = employee.Pass;
                infoRow[Layouts.Title] = employee.Title;
                infoRow[Layouts.FirstName] = employee.FirstName;
                infoRow[Layouts.MiddleName] = employee.MiddleName;
                infoRow[Layouts.LastName] = employee.LastName;
                infoRow[Layouts.Suffix] = employee.Suffix;
                infoRow[Layouts.Active] = employee.Active;
                // The null-coalescing operator turns a missing date into an empty string, not a
                // null cell.
                infoRow[Layouts.HireDate] = employee.HireDate ?? "";
                infoRow[Layouts.LeftDate] = employee.LeftDate ?? "";
                infoRow[Layouts.Address1] = employee.Address1;
                infoRow[Layouts.Address2] = employee.Address2;
                infoRow[Layouts.City] = employee.City;
                infoRow[Layouts.State] = employee.State;
                infoRow[Layouts.Zipcode] = employee.ZipCode;
                infoRow[Layouts.HomeArea] = employee.HomeArea;
                infoRow[Layouts.HomePhone] = employee.HomePhone;
                infoRow[Layouts.MobileArea] = employee.MobileArea;
                infoRow[Layouts.MobilePhone] = employee.MobilePhone;
                infoRow[Layouts.MaritalState] = employee.MaritalState;
                infoRow[Layouts.MaritalFederal] = employee.MaritalFederal;
                infoRow[Layouts.MaritialName] = employee.MaritialName;
                infoRow[Layouts.BirthDate] = employee.BirthDate ?? "";
                infoRow[Layouts.TaxId] = employee.TaxId;
                infoRow[Layouts.Dep0] = employee.Dep0;
                infoRow[Layouts.Dep1] = employee.Dep1;
                infoRow[Layouts.Dep2] = employee.Dep2;
                infoRow[Layouts.Dep3] = employee.Dep3;
                infoRow[Layouts.Dep4] = employee.Dep4;
                infoRow[Layouts.Sex] = employee.Sex;
                // A null Memo becomes an empty string. Any other value is passed through
                // HtmlRemoval.StripTagsRegex before it is stored.
                infoRow[Layouts.Memo] = employee.Memo == null ? "" : HtmlRemoval.StripTagsRegex(employee.Memo);
                infoRow[Layouts.OvertimeCalc] = employee.OvertimeCalc;
                infoRow[Layouts.BPayDailyOvertime1] = employee.BPayDailyOvertime1;
                infoRow[Layouts.PayDailyOvertime1] = employee.PayDailyOvertime1;
                infoRow[Layouts.BPayPeriodOvertime1] = employee.BPayPeriodOvertime1;
                infoRow[Layouts.PayPeriodOvertime1] = employee.PayPeriodOvertime1;
                infoRow[Layouts.BPayDailyOvertime2] = employee.BPayDailyOvertime2;
                infoRow[Layouts.PayDailyOvertime2] = employee.PayDailyOvertime2;
                infoRow[Layouts.BPayPeriodOvertime2] = employee.BPayPeriodOvertime2;
                infoRow[Layouts.PayPeriodOvertime2] = employee.PayPeriodOvertime2;
                infoRow[Layouts.OvertimeDay1] = employee.OvertimeDay1;
                infoRow[Layouts.OvertimeDay2] = employee.OvertimeDay2;
                infoRow[Layouts.OvertimeDay3] = employee.OvertimeDay3;
                infoRow[Layouts.OvertimeDay4] = employee.OvertimeDay4;
                infoRow[Layouts.OvertimeDay5] = employee.OvertimeDay5;
                infoRow[Layouts.OvertimeDay6] = employee.OvertimeDay6;
                infoRow[Layouts.OvertimeDay7] = employee.OvertimeDay7;
                infoRow[Layouts.BDbreak] = employee.BDbreak;
                infoRow[Layouts.BreakA] = employee.BreakA;
                infoRow[Layouts.DBreak] = employee.DBreak;
                infoRow[Layouts.BDBreak2] = employee.BDBreak2;
                infoRow[Layouts.DBreak2] = employee.DBreak2;
                infoRow[Layouts.DBreak2A] = employee.DBreak2A;
                infoRow[Layouts.BDLunch] = employee.BDLunch;
                infoRow[Layouts.DLunch] = employee.DLunch;
                infoRow[Layouts.DLunchA] = employee.DLunchA;
                infoRow[Layouts.BclockInSpot] = employee.BClockInSpot;
                infoRow[Layouts.RoudningInTrim] = employee.Roundingintrim;
                infoRow[Layouts.ClockInSpot] = employee.ClockInSpot;
                infoRow[Layouts.BclockOutSpot] = employee.BClockOutSpot;
                infoRow[Layouts.RoudningOutTrim] = employee.RoundingOutTrim;
                infoRow[Layouts.ClockOutSpot] = employee.ClockOutSpot;
                infoRow[Layouts.DisableMail] = employee.DisableMail;
                // These columns repeat the BClockInSpot, BClockOutSpot, ClockInSpot and
                // ClockOutSpot values written above.
                infoRow[Layouts.ClockinSpotActive] = employee.BClockInSpot;
                infoRow[Layouts.ClockOutSpotActive] = employee.BClockOutSpot;
                infoRow[Layouts.ClockInSpotCode] = employee.ClockInSpot;
                infoRow[Layouts.ClockOutSpotCode] = employee.ClockOutSpot;
                // MemoSpot follows the same rule as Memo: null becomes an empty string, anything
                // else is stripped.
                infoRow[Layouts.MemoSpot] = employee.MemoSpot == null ? "" : HtmlRemoval.StripTagsRegex(employee.MemoSpot);
                infoRow[Layouts.ClockSend] = employee.ClockSend;
                infoRow[Layouts.EmpNo] = employee.EmpNo;
                // Without this Rows.Add call the row is discarded and the employee is missing from
                // the export.
                empTable.Rows.Add(infoRow);
            }

            // Departments have two columns: the int Code that TimeList rows refer to through
            // DeptId, and the name.
            var deptTable = new System.Data.DataTable();
            deptTable.Columns.Add(Layouts.Code, typeof(int));
            deptTable.Columns.Add(Layouts.Name, typeof(string));
            // Leaves out departments whose name equals the empty string.
            var depts = UnitOfWork.dbDepts.Where(p => p.Name != "");
            var deptsList = depts.ToList();
            foreach (var dept in deptsList)
            {
                var infoRow = deptTable.NewRow();
                infoRow[Layouts.Code] = dept.Code;
                infoRow[Layouts.Name] = dept.Name;
                deptTable.Rows.Add(infoRow);
            }

            // Company columns are declared in their own order, with City after Email rather than
            // beside the address. Any reader of this table must go by column name, not position.
            var compTable = new System.Data.DataTable();

            compTable.Columns.Add(Layouts.CompanyName, typeof(string));
            compTable.Columns.Add(Layouts.Tradename, typeof(string));
            compTable.Columns.Add(Layouts.Address1, typeof(string));
            compTable.Columns.Add(Layouts.Address2, typeof(string));
            compTable.Columns.Add(Layouts.State, typeof(string));
            compTable.Columns.Add(Layouts.Zip, typeof(string));
            compTable.Columns.Add(Layouts.Tel1, typeof(string));
            compTable.Columns.Add(Layouts.Tel2, typeof(string));
            compTable.Columns.Add(Layouts.Fax1, typeof(string));
            compTable.Columns.Add(Layouts.Fax2, typeof(string));
            compTable.Columns.Add(Layouts.Website, typeof(string));
            compTable.Columns.Add(Layouts.Email, typeof(string));
            compTable.Columns.Add(Layouts.City, typeof(string));
            compTable.Columns.Add(Layouts.FederalTax, typeof(string));
            compTable.Columns.Add(Layouts.StateTax, typeof(string));
            compTable.Columns.Add(Layouts.LocalTax, typeof(string));
            compTable.Columns.Add(Layouts.ClientCaption, typeof(string));

            // Every company row is exported, with no filter, and the set is enumerated directly
            // rather than loaded into a list first.
            var companies = UnitOfWork.dbCompanies;
            foreach (var company in companies)
            {
                var infoRow = compTable.NewRow();
                infoRow[Layouts.CompanyName] = company.CompanyName;
                infoRow[Layouts.Tradename] = company.TradeName;
                infoRow[Layouts.Address1] = company.Address1;
                infoRow[Layouts.Address2] = company.Address2;
                infoRow[Layouts.State] = company.State;
                infoRow[Layouts.Zip] = company.Zip;
                infoRow[Layouts.Tel1] = company.Tel1;
                infoRow[Layouts.Tel2] = company.Tel2;
                infoRow[Layouts.Fax1] = company.Fax1;
                infoRow[Layouts.Fax2] = company.Fax2;
                infoRow[Layouts.Website] = company.Website;
                infoRow[Layouts.Email] = company.Email;
                infoRow[Layouts.City] = company.City;
                infoRow[Layouts.FederalTax] = company.FederalTax;
                infoRow[Layouts.StateTax] = company.StateTax;
                infoRow[Layouts.LocalTax] = company.LocalTax;
                infoRow[Layouts.ClientCaption] = company.ClientCaption;
                compTable.Rows.Add(infoRow);
            }

            // The audit log table: a timestamp, window title, action text, user name and machine
            // name for each entry.
            var logTable = new System.Data.DataTable();

            logTable.Columns.Add(Layouts.DDateTime, typeof(DateTime));
            logTable.Columns.Add(Layouts.TitleOfWindow, typeof(string));
            logTable.Columns.Add(Layouts.Action, typeof(string));
            logTable.Columns.Add(Layouts.Username, typeof(string));
            logTable.Columns.Add(Layouts.MachineName, typeof(string));

            // The whole log set is enumerated, so every log entry ends up in memory in logTable.
            var logs = UnitOfWork.dbLogs;
            foreach (var log in logs)
            {
                var infoRow = logTable.NewRow();
                infoRow[Layouts.DDateTime] = log.DDateTime;
                infoRow[Layouts.TitleOfWindow] = log.TitleOfWindow;
                infoRow[Layouts.Action] = log.Action;
                infoRow[Layouts.Username] = log.UserName;
                infoRow[Layouts.MachineName] = log.MachineName;
                logTable.Rows.Add(infoRow);
            }

            // Time entries refer to the employee table through EmployeeId and to the department
            // table through DeptId. The related tables are exported separately and are not joined
            // here.
            var timeListTable = new System.Data.DataTable();

            timeListTable.Columns.Add(Layouts.DateIn, typeof(DateTime));
            timeListTable.Columns.Add(Layouts.DateOut, typeof(DateTime));
            timeListTable.Columns.Add(Layouts.ReasonIn, typeof(string));
            timeListTable.Columns.Add(Layouts.ReasonOut, typeof(string));
            timeListTable.Columns.Add(Layouts.Paused, typeof(bool));
            timeListTable.Columns.Add(Layouts.Otor1, typeof(bool));
            timeListTable.Columns.Add(Layouts.Otor2, typeof(bool));
            timeListTable.Columns.Add(Layouts.EmployeeId, typeof(string));
            timeListTable.Columns.Add(Layouts.DeptId, typeof(int));

            var timeLists = UnitOfWork.dbTimeLists;
            foreach (var timeList in timeLists)
            {
                var infoRow = timeListTable.NewRow();
                infoRow[Layouts.DateIn] = timeList.DateIn;
                // DateOut is nullable on the entity, but the column is a DateTime. An entry with
                // no clock-out is written as DateTime.MinValue, so readers must treat that value
                // as "not clocked out".
                infoRow[Layouts.DateOut] = timeList.DateOut ?? DateTime.MinValue;
                // Both reason texts follow the memo rule: null becomes an empty string, anything
                // else is stripped.
                infoRow[Layouts.ReasonIn] = timeList.ReasonIn == null ? "" : HtmlRemoval.StripTagsRegex(timeList.ReasonIn);
                infoRow[Layouts.ReasonOut] = timeList.ReasonOut == null ? "" : HtmlRemoval.StripTagsRegex(timeList.ReasonOut);
                infoRow[Layouts.Paused] = timeList.Pause;
                infoRow[Layouts.Otor1] = timeList.Otor1;
                infoRow[Layouts.Otor2] = timeList.Otor2;
                infoRow[Layouts.EmployeeId] = timeList.EmployeeId;
                infoRow[Layouts.DeptId] = timeList.DeptId;
                timeListTable.Rows.Add(infoRow);
            }

            // Internal messages between employees. EmployeeTo and EmployeeFrom are stored as
            // strings.
            var mailTable = new System.Data.DataTable();
            mailTable.Columns.Add(Layouts.Subject, typeof(string));
            mailTable.Columns.Add(Layouts.Body, typeof(string));
            mailTable.Columns.Add(Layouts.SendDate, typeof(DateTime));
            mailTable.Columns.Add(Layouts.Readed, typeof(bool));
            mailTable.Columns.Add(Layouts.EmployeeTo, typeof(string));
            mailTable.Columns.Add(Layouts.EmployeeFrom, typeof(string));
            var mails = UnitOfWork.dbMails;
            foreach (var mail in mails)
            {
                var infoRow = mailTable.NewRow();
                infoRow[Layouts.Subject] = mail.Subject;
                // Only the body is stripped of tags. The subject is copied unchanged.
                infoRow[Layouts.Body] = mail.Body == null ? "" : HtmlRemoval.StripTagsRegex(mail.Body);
                infoRow[Layouts.SendDate] = mail.SendDate;
                infoRow[Layouts.Readed] = mail.Readed;
                infoRow[Layouts.EmployeeTo] = mail.EmployeeTo;
                infoRow[Layouts.EmployeeFrom] = mail.EmployeeFrom;
                mailTable.Rows.Add(infoRow);
            }

            // Role rows keep the Id and SCode, plus a ScodeList column whose name is a literal
            // string rather than a Layouts constant.
            var roleTable = new System.Data.DataTable();

            roleTable.Columns.Add(Layouts.Id, typeof(int));
            roleTable.Columns.Add(Layouts.Scode, typeof(string));
            roleTable.Columns.Add("ScodeList", typeof(string));
            var roles = UnitOfWork.dbRoles;
            foreach (var role in roles)
            {
                var infoRow = roleTable.NewRow();
                infoRow[Layouts.Id] = role.Id;
                infoRow[Layouts.Scode] = role.SCode;
                // ScodeList is written as an empty string for every role.
                infoRow["ScodeList"] = "";
                roleTable.Rows.Add(infoRow);
            }

            // A reduced table for admin employees, with seven identity and login columns and none
            // of the pay or clock settings.
            var employeeTable = new System.Data.DataTable();

            employeeTable.Columns.Add(Layouts.EmployeeId, typeof(string));
            employeeTable.Columns.Add(Layouts.Pass, typeof(string));
            employeeTable.Columns.Add(Layouts.Title, typeof(string));
            employeeTable.Columns.Add(Layouts.FirstName, typeof(string));
            employeeTable.Columns.Add(Layouts.MiddleName, typeof(string));
            employeeTable.Columns.Add(Layouts.LastName, typeof(string));
            employeeTable.Columns.Add(Layouts.Active, typeof(bool));
            // Reuses the employees variable for a new query; it is assigned a Where over the same
            // set, so the type matches. This selects only PermAdmin employees, whatever their
            // SCode.
            employees = UnitOfWork.dbEmployees.Where(p => p.PermAdmin == true);
            var employeesList2 = employees.ToList();
            foreach (var employee in employeesList2)
            {
                var infoRow = employeeTable.NewRow();
                // The admin's SCode is stored under the EmployeeId column here, where the
                // non-admin table names it Scode.
                infoRow[Layouts.EmployeeId] = employee.SCode;
                infoRow[Layouts.Pass] = employee.Pass;
                infoRow[Layouts.Title] = employee.Title;
                infoRow[Layouts.FirstName] = employee.FirstName;
                infoRow[Layouts.MiddleName] = employee.MiddleName;
                infoRow[Layouts.LastName] = employee.LastName;
                infoRow[Layouts.Active] = employee.Active;
                employeeTable.Rows.Add(infoRow);
            }

            // The company with Code 1 supplies the name used in the file name. If there is no such
            // company, the name part is an empty string.
            var firm = UnitOfWork.dbCompanies.FirstOrDefault(p => p.Code == 1);
            // The date parts use local server time and are not zero-padded. With month 3 and day 7
            // the name ends in "-3-7.zip", and with no company Code 1 the file name begins with
            // "-".
            var fileName = (firm != null ? firm.CompanyName : "") + "-" + DateTime.Now.Year + "-" + DateTime.Now.Month + "-" + DateTime.Now.Day+".zip";

            // The constructor arguments are positional, so this order matters: company,
            // department, role, non-admin employee, time list, log, mail, admin employee. It
            // differs from the order in which the tables were built.
            var csvResult = new CsvBackupActionResult(compTable, deptTable, roleTable, empTable, timeListTable, logTable, mailTable, employeeTable);
            // Sets FileDownloadName, which becomes the name of the file the browser downloads.
            csvResult.FileDownloadName = fileName;

            // The action returns the CsvBackupActionResult.
            return csvResult;
        }
    }
}
