/*
 * Builds a downloadable CSV export for one of six record sets, chosen by the posted
 * ExportViewModel's SelectedValue: employees, departments, companies, log entries, time entries or
 * mail. Each switch case defines an in-memory DataTable with a fixed column list, enumerates the
 * matching UnitOfWork set, copies each record field by field into a new row, then wraps the table
 * in a CsvActionResult with a fixed download file name. The cases share no state, and each table
 * exists only for the one request. Only the employee and department cases filter rows; the other
 * four export every record in their set.
 */
using MvcApplication.KendoUIViewModel;
using System;
using System.Data;
using System.Linq;
using System.Web.Mvc;
using RENRIRA.Web45;
using RENRIRA.Web45.Code.Component;
using RENRIRA.Web45.Code.Entity;

namespace MvcApplication.Controllers
{
    public partial class AdminController : MyController
    {
        #region List Export Controller Methods

        /// <summary>
        /// MVC model binding fills exportViewModel from the request, so the export is chosen
        /// entirely by the client-supplied Selection. The result is always either a CsvActionResult
        /// carrying a freshly built DataTable, or null when no case matches.
        /// </summary>
        public ActionResult ExportEmployeeListToCsv(ExportViewModel exportViewModel)
        {
            // Selection is an enum, so a request can carry a numeric value that matches none of
            // the six cases below; such a value falls through to the final return null.
            Selection selection = exportViewModel.SelectedValue;
            // Every case ends in its own return, so no case falls through into the next one.
            switch (selection)
            {
                // Employee export has the widest table; the row-filling loop below must write a
                // value for each column added here, using the same column name strings.
                case Selection.Employee:

                    #region dtEmployee

                    // Column order in the DataTable follows the order of the Columns.Add calls, so
                    // reordering these lines changes the column order of the table handed to
                    // CsvActionResult.
                    DataTable dtEmployee = new DataTable();

                    // Columns are identified by these exact name strings; the dr["..."]
                    // assignments in the loop must match them character for character, or the row
                    // indexer throws because the column does not exist.
                    dtEmployee.Columns.Add("SCode", typeof(String));
                    dtEmployee.Columns.Add("Pass", typeof(String));
                    dtEmployee.Columns.Add("Title", typeof(String));
                    dtEmployee.Columns.Add("FirstName", typeof(String));
                    dtEmployee.Columns.Add("MiddleName", typeof(String));
                    dtEmployee.Columns.Add("LastName", typeof(String));
                    dtEmployee.Columns.Add("Suffix", typeof(String));
                    // Active and the other bool columns hold typed values, so the value assigned
                    // from the employee record must be convertible to bool.
                    dtEmployee.Columns.Add("Active", typeof(bool));
                    // HireDate, LeftDate and BirthDate are declared as String columns rather than
                    // DateTime, which is why the loop can substitute an empty string when the
                    // record value is null.
                    dtEmployee.Columns.Add("HireDate", typeof(String));
                    dtEmployee.Columns.Add("LeftDate", typeof(String));
                    dtEmployee.Columns.Add("Address1", typeof(String));
                    dtEmployee.Columns.Add("Address2", typeof(String));
                    dtEmployee.Columns.Add("City", typeof(String));
                    dtEmployee.Columns.Add("State", typeof(String));
                    dtEmployee.Columns.Add("ZipCode", typeof(String));
                    dtEmployee.Columns.Add("HomeArea", typeof(String));
                    dtEmployee.Columns.Add("HomePhone", typeof(String));
                    dtEmployee.Columns.Add("MobileArea", typeof(String));
                    dtEmployee.Columns.Add("MobilePhone", typeof(String));
                    // MaritalState, MaritalFederal, the Dep columns and Sex are Int32 columns; the
                    // matching employee properties are copied as-is, so a value that cannot
                    // convert to Int32 makes the row assignment throw.
                    dtEmployee.Columns.Add("MaritalState", typeof(Int32));
                    dtEmployee.Columns.Add("MaritalFederal", typeof(Int32));
                    dtEmployee.Columns.Add("MaritialName", typeof(String));
                    dtEmployee.Columns.Add("BirthDate", typeof(String));
                    dtEmployee.Columns.Add("TaxId", typeof(String));
                    dtEmployee.Columns.Add("Dep0", typeof(Int32));
                    dtEmployee.Columns.Add("Dep1", typeof(Int32));
                    dtEmployee.Columns.Add("Dep2", typeof(Int32));
                    dtEmployee.Columns.Add("Dep3", typeof(Int32));
                    dtEmployee.Columns.Add("Dep4", typeof(Int32));
                    dtEmployee.Columns.Add("Sex", typeof(Int32));
                    dtEmployee.Columns.Add("Memo", typeof(String));
                    // OvertimeCalc and the seven OvertimeDay columns are decimal, matching the
                    // numeric overtime settings copied from each employee record.
                    dtEmployee.Columns.Add("OvertimeCalc", typeof(decimal));
                    // Each overtime, break and lunch setting appears as a bool flag column
                    // prefixed with B followed by its Int32 amount column, and the loop copies
                    // both halves separately.
                    dtEmployee.Columns.Add("BPayDailyOvertime1", typeof(bool));
                    dtEmployee.Columns.Add("PayDailyOvertime1", typeof(Int32));
                    dtEmployee.Columns.Add("BPayPeriodOvertime1", typeof(bool));
                    dtEmployee.Columns.Add("PayPeriodOvertime1", typeof(Int32));
                    dtEmployee.Columns.Add("BPayDailyOvertime2", typeof(bool));
                    dtEmployee.Columns.Add("PayDailyOvertime2", typeof(Int32));
                    dtEmployee.Columns.Add("BPayPeriodOvertime2", typeof(bool));
                    dtEmployee.Columns.Add("PayPeriodOvertime2", typeof(Int32));
                    dtEmployee.Columns.Add("OvertimeDay1", typeof(decimal));
                    dtEmployee.Columns.Add("OvertimeDay2", typeof(decimal));
                    dtEmployee.Columns.Add("OvertimeDay3", typeof(decimal));
                    dtEmployee.Columns.Add("OvertimeDay4", typeof(decimal));
                    dtEmployee.Columns.Add("OvertimeDay5", typeof(decimal));
                    dtEmployee.Columns.Add("OvertimeDay6", typeof(decimal));
                    dtEmployee.Columns.Add("OvertimeDay7", typeof(decimal));
                    dtEmployee.Columns.Add("BDbreak", typeof(bool));
                    dtEmployee.Columns.Add("BreakA", typeof(Int32));
                    dtEmployee.Columns.Add("DBreak", typeof(Int32));
                    dtEmployee.Columns.Add("BDBreak2", typeof(bool));
                    dtEmployee.Columns.Add("DBreak2", typeof(Int32));
                    dtEmployee.Columns.Add("DBreak2A", typeof(Int32));
                    dtEmployee.Columns.Add("BDLunch", typeof(bool));
                    dtEmployee.Columns.Add("DLunch", typeof(Int32));
                    dtEmployee.Columns.Add("DLunchA", typeof(Int32));
                    dtEmployee.Columns.Add("BClockInSpot", typeof(bool));
                    // Roundingintrim and RoundingOutTrim are String columns placed between their
                    // clock-spot flag and value columns; the column order here, not the property
                    // order, fixes their position.
                    dtEmployee.Columns.Add("Roundingintrim", typeof(String));
                    dtEmployee.Columns.Add("ClockInSpot", typeof(Int32));
                    dtEmployee.Columns.Add("BClockOutSpot", typeof(bool));
                    dtEmployee.Columns.Add("RoundingOutTrim", typeof(String));
                    dtEmployee.Columns.Add("ClockOutSpot", typeof(Int32));
                    dtEmployee.Columns.Add("DisableMail", typeof(bool));
                    dtEmployee.Columns.Add("BClockInSpot_1", typeof(bool));
                    dtEmployee.Columns.Add("BClockOutSpot_1", typeof(bool));
                    dtEmployee.Columns.Add("ClockInSpot_1", typeof(Int32));
                    dtEmployee.Columns.Add("ClockOutSpot_1", typeof(Int32));
                    dtEmployee.Columns.Add("MemoSpot", typeof(String));
                    dtEmployee.Columns.Add("ClockSend", typeof(bool));
                    // EmpNo is the last column, so it ends up as the rightmost column of the
                    // exported table.
                    dtEmployee.Columns.Add("EmpNo", typeof(String));

                    // The query is deferred and only runs when the foreach below enumerates it; it
                    // excludes any employee whose SCode is exactly "!Ready" and any employee
                    // flagged PermAdmin.
                    var employees = from c in UnitOfWork.dbEmployees where c.SCode != "!Ready" && c.PermAdmin == false select c;

                    // One DataRow is built per employee returned by the query; if the query yields
                    // nothing, the table keeps its columns but has zero rows and an empty table is
                    // still returned.
                    foreach (var employee in employees)
                    {
                        // NewRow creates a row with this table's schema but does not attach it; it
                        // only becomes part of the table at Rows.Add after all fields are set.
                        var dr = dtEmployee.NewRow();

                        dr["SCode"] = employee.SCode;
                        dr["Pass"] = employee.Pass;
                        dr["Title"] = employee.Title;
                        dr["FirstName"] = employee.FirstName;
                        dr["MiddleName"] = employee.MiddleName;
                        dr["LastName"] = employee.LastName;
                        dr["Suffix"] = employee.Suffix;
                        dr["Active"] = employee.Active;
                        // A null HireDate is written as an empty string, so the String column
                        // always receives text for this field.
                        dr["HireDate"] = employee.HireDate != null ? employee.HireDate : "";
                        // Same null-to-empty substitution as HireDate, written with the comparison
                        // reversed; the outcome is identical.
                        dr["LeftDate"] = employee.LeftDate == null ? "" : employee.LeftDate;

                        dr["Address1"] = employee.Address1;
                        dr["Address2"] = employee.Address2;
                        dr["City"] = employee.City;
                        dr["State"] = employee.State;
                        dr["ZipCode"] = employee.ZipCode;
                        dr["HomeArea"] = employee.HomeArea;
                        dr["HomePhone"] = employee.HomePhone;
                        dr["MobileArea"] = employee.MobileArea;
                        dr["MobilePhone"] = employee.MobilePhone;
                        dr["MaritalState"] = employee.MaritalState;
                        dr["MaritalFederal"] = employee.MaritalFederal;
                        dr["MaritialName"] = employee.MaritialName;
                        // BirthDate gets the same treatment: null becomes an empty string, any
                        // other value is copied unchanged.
                        dr["BirthDate"] = employee.BirthDate == null ? "" : employee.BirthDate;
                        dr["TaxId"] = employee.TaxId;
                        dr["Dep0"] = employee.Dep0;
                        dr["Dep1"] = employee.Dep1;
                        dr["Dep2"] = employee.Dep2;
                        dr["Dep3"] = employee.Dep3;
                        dr["Dep4"] = employee.Dep4;
                        dr["Sex"] = employee.Sex;
                        // Memo is only passed to HtmlRemoval.StripTagsRegex when it is non-null; a
                        // null Memo is written as an empty string without calling that helper.
                        dr["Memo"] = employee.Memo == null ? "" : HtmlRemoval.StripTagsRegex(employee.Memo);
                        dr["OvertimeCalc"] = employee.OvertimeCalc;
                        dr["BPayDailyOvertime1"] = employee.BPayDailyOvertime1;
                        dr["PayDailyOvertime1"] = employee.PayDailyOvertime1;
                        dr["BPayPeriodOvertime1"] = employee.BPayPeriodOvertime1;
                        dr["PayPeriodOvertime1"] = employee.PayPeriodOvertime1;
                        dr["BPayDailyOvertime2"] = employee.BPayDailyOvertime2;
                        dr["PayDailyOvertime2"] = employee.PayDailyOvertime2;
                        dr["BPayPeriodOvertime2"] = employee.BPayPeriodOvertime2;
                        dr["PayPeriodOvertime2"] = employee.PayPeriodOvertime2;
                        dr["OvertimeDay1"] = employee.OvertimeDay1;
                        dr["OvertimeDay2"] = employee.OvertimeDay2;
                        dr["OvertimeDay3"] = employee.OvertimeDay3;
                        dr["OvertimeDay4"] = employee.OvertimeDay4;
                        dr["OvertimeDay5"] = employee.OvertimeDay5;
                        dr["OvertimeDay6"] = employee.OvertimeDay6;
                        dr["OvertimeDay7"] = employee.OvertimeDay7;
                        dr["BDbreak"] = employee.BDbreak;
                        dr["BreakA"] = employee.BreakA;
                        dr["DBreak"] = employee.DBreak;
                        dr["BDBreak2"] = employee.BDBreak2;
                        dr["DBreak2"] = employee.DBreak2;
                        dr["DBreak2A"] = employee.DBreak2A;
                        dr["BDLunch"] = employee.BDLunch;
                        dr["DLunch"] = employee.DLunch;
                        dr["DLunchA"] = employee.DLunchA;
                        dr["BClockInSpot"] = employee.BClockInSpot;
                        dr["Roundingintrim"] = employee.Roundingintrim;
                        dr["ClockInSpot"] = employee.ClockInSpot;
                        dr["BClockOutSpot"] = employee.BClockOutSpot;
                        dr["RoundingOutTrim"] = employee.RoundingOutTrim;
                        dr["ClockOutSpot"] = employee.ClockOutSpot;
                        dr["DisableMail"] = employee.DisableMail;
                        dr["BClockInSpot_1"] = employee.BClockInSpot;
                        dr["BClockOutSpot_1"] = employee.BClockOutSpot;
                        dr["ClockInSpot_1"] = employee.ClockInSpot;
                        dr["ClockOutSpot_1"] = employee.ClockOutSpot;
                        // MemoSpot follows the same rule as Memo: an empty string for null,
                        // otherwise the value returned by HtmlRemoval.StripTagsRegex.
                        dr["MemoSpot"] = employee.MemoSpot == null ? "" : HtmlRemoval.StripTagsRegex(employee.MemoSpot);
                        dr["ClockSend"] = employee.ClockSend;
                        dr["EmpNo"] = employee.EmpNo;

                        // Adding the row last means a conversion failure on any earlier assignment
                        // aborts the request before a partial row enters the table.
                        dtEmployee.Rows.Add(dr);
                    }
                    // The completed table is handed to CsvActionResult, which turns it into the
                    // response; the name set next determines the file name offered to the browser.
                    var csvEmployees = new CsvActionResult(dtEmployee);
                    csvEmployees.FileDownloadName = "Employee_List.csv";
                    return csvEmployees;

                #endregion dtEmployee

                // Department export writes only the numeric Code and the Name of each department.
                case Selection.Department:

                    #region dtDepartment

                    var dtDepartment = new DataTable();
                    dtDepartment.Columns.Add("Code", typeof(Int32));
                    dtDepartment.Columns.Add("Name", typeof(String));

                    // Departments whose Name equals the empty string are left out of the export;
                    // all others are included.
                    var departments = from c in UnitOfWork.dbDepts where c.Name != "" select c;

                    // Same row pattern as the employee loop: create, fill both columns, then add.
                    foreach (var department in departments)
                    {
                        var dr = dtDepartment.NewRow();
                        dr["Code"] = department.Code;
                        dr["Name"] = department.Name;

                        dtDepartment.Rows.Add(dr);
                    }
                    // Wrapped and named the same way as the employee export, with its own download
                    // file name.
                    var csvDepts = new CsvActionResult(dtDepartment);
                    csvDepts.FileDownloadName = "Department_List.csv";
                    return csvDepts;

                #endregion dtDepartment

                // Company export copies every company record with no filter, one row per record,
                // all as String columns.
                case Selection.Company:

                    #region dtCompany

                    // City is added after Email rather than next to the other address columns, so
                    // it appears in that position in the table.
                    var dtCompany = new DataTable();
                    dtCompany.Columns.Add("CompanyName", typeof(String));
                    dtCompany.Columns.Add("TradeName", typeof(String));
                    dtCompany.Columns.Add("Address1", typeof(String));
                    dtCompany.Columns.Add("Address2", typeof(String));
                    dtCompany.Columns.Add("State", typeof(String));
                    dtCompany.Columns.Add("Zip", typeof(String));
                    dtCompany.Columns.Add("Tel1", typeof(String));
                    dtCompany.Columns.Add("Tel2", typeof(String));
                    dtCompany.Columns.Add("Fax1", typeof(String));
                    dtCompany.Columns.Add("Fax2", typeof(String));
                    dtCompany.Columns.Add("Website", typeof(String));
                    dtCompany.Columns.Add("Email", typeof(String));
                    dtCompany.Columns.Add("City", typeof(String));
                    dtCompany.Columns.Add("FederalTax", typeof(String));
                    dtCompany.Columns.Add("StateTax", typeof(String));
                    dtCompany.Columns.Add("LocalTax", typeof(String));
                    dtCompany.Columns.Add("ClientCaption", typeof(String));

                    // The set is enumerated directly without a query, so every company record
                    // becomes a row.
                    var companies = UnitOfWork.dbCompanies;
                    foreach (var company in companies)
                    {
                        var dr = dtCompany.NewRow();
                        dr["CompanyName"] = company.CompanyName;
                        dr["TradeName"] = company.TradeName;
                        dr["Address1"] = company.Address1;
                        dr["Address2"] = company.Address2;
                        dr["State"] = company.State;
                        dr["Zip"] = company.Zip;
                        dr["Tel1"] = company.Tel1;
                        dr["Tel2"] = company.Tel2;
                        dr["Fax1"] = company.Fax1;
                        dr["Fax2"] = company.Fax2;
                        dr["Website"] = company.Website;
                        dr["Email"] = company.Email;
                        dr["City"] = company.City;
                        dr["FederalTax"] = company.FederalTax;
                        dr["StateTax"] = company.StateTax;
                        dr["LocalTax"] = company.LocalTax;
                        dr["ClientCaption"] = company.ClientCaption;
                        dtCompany.Rows.Add(dr);
                    }

                    // Returned under its own fixed download name, like the other cases.
                    var csvCompany = new CsvActionResult(dtCompany);
                    csvCompany.FileDownloadName = "Company_List.csv";
                    return csvCompany;

                #endregion dtCompany

                // Log export writes the timestamp, action text and user name of each log entry.
                case Selection.Log:

                    #region dtLog

                    // DDateTime is a DateTime column, so log timestamps stay typed values in the
                    // table rather than preformatted text.
                    var dtLog = new DataTable();
                    dtLog.Columns.Add("DDateTime", typeof(DateTime));
                    dtLog.Columns.Add("Action", typeof(String));
                    dtLog.Columns.Add("UserName", typeof(String));

                    // No filter is applied; all log entries are exported in whatever order the set
                    // enumerates them.
                    var logs = UnitOfWork.dbLogs;
                    foreach (var log in logs)
                    {
                        var dr = dtLog.NewRow();
                        dr["DDateTime"] = log.DDateTime;
                        dr["Action"] = log.Action;
                        dr["UserName"] = log.UserName;

                        dtLog.Rows.Add(dr);
                    }

                    // The log table is wrapped and returned like the others.
                    var csvLog = new CsvActionResult(dtLog);
                    csvLog.FileDownloadName = "Log_List.csv";
                    return csvLog;

                #endregion dtLog

                // Time list export writes one row per time entry, with clock-in and clock-out
                // times, reasons, flags and the employee and department identifiers.
                case Selection.TimeList:

                    #region dtTimeList

                    // DateIn and DateOut are DateTime columns; DateOut is nullable on the record,
                    // handled in the loop.
                    var dtTimeList = new DataTable();
                    dtTimeList.Columns.Add("DateIn", typeof(DateTime));
                    dtTimeList.Columns.Add("DateOut", typeof(DateTime));
                    dtTimeList.Columns.Add("ReasonIn", typeof(String));
                    dtTimeList.Columns.Add("ReasonOut", typeof(String));
                    dtTimeList.Columns.Add("Pause", typeof(bool));
                    dtTimeList.Columns.Add("Otor1", typeof(bool));
                    dtTimeList.Columns.Add("Otor2", typeof(bool));
                    dtTimeList.Columns.Add("EmployeeId", typeof(String));
                    dtTimeList.Columns.Add("DeptId", typeof(Int32));

                    // Every time entry is exported; there is no filtering by employee, department
                    // or date.
                    var timeLists = UnitOfWork.dbTimeLists;
                    // The loop variable is typed explicitly as dbTimeList, so each element of the
                    // set is cast to that type as it is enumerated.
                    foreach (dbTimeList timeList in timeLists)
                    {
                        var dr = dtTimeList.NewRow();
                        dr["DateIn"] = timeList.DateIn;
                        // An entry without a DateOut is written as DateTime.MinValue, so the
                        // DateOut column always holds a date and an open entry shows as that
                        // minimum value rather than an empty cell.
                        dr["DateOut"] = timeList.DateOut.HasValue ? timeList.DateOut : DateTime.MinValue;
                        // ReasonIn and ReasonOut follow the same pattern as the employee memos:
                        // empty string for null, otherwise the value returned by
                        // HtmlRemoval.StripTagsRegex.
                        dr["ReasonIn"] = timeList.ReasonIn == null ? "" : HtmlRemoval.StripTagsRegex(timeList.ReasonIn);
                        dr["ReasonOut"] = timeList.ReasonOut == null ? "" : HtmlRemoval.StripTagsRegex(timeList.ReasonOut);
                        dr["Pause"] = timeList.Pause;
                        dr["Otor1"] = timeList.Otor1;
                        dr["Otor2"] = timeList.Otor2;
                        dr["EmployeeId"] = timeList.EmployeeId;
                        dr["DeptId"] = timeList.DeptId;

                        dtTimeList.Rows.Add(dr);
                    }

                    // The time list table is wrapped and returned under its own download name.
                    var csvTimeList = new CsvActionResult(dtTimeList);
                    csvTimeList.FileDownloadName = "TimeList_List.csv";
                    return csvTimeList;

                #endregion dtTimeList

                // Email export writes each stored mail's subject, body, send date, read flag and
                // the sender and recipient values.
                case Selection.Email:

                    #region dtEmail

                    // SendDate is a DateTime column and Readed a bool column; the others are text.
                    var dtEmail = new DataTable();
                    dtEmail.Columns.Add("Subject", typeof(String));
                    dtEmail.Columns.Add("Body", typeof(String));
                    dtEmail.Columns.Add("SendDate", typeof(DateTime));
                    dtEmail.Columns.Add("Readed", typeof(bool));
                    dtEmail.Columns.Add("EmployeeTo", typeof(String));
                    dtEmail.Columns.Add("EmployeeFrom", typeof(String));

                    // All mail records are exported with no filter.
                    var mails = UnitOfWork.dbMails;
                    // The loop variable is typed explicitly as dbMail, so each element of the set
                    // is cast to that type as it is enumerated.
                    foreach (dbMail mail in mails)
                    {
                        var dr = dtEmail.NewRow();
                        dr["Subject"] = mail.Subject;
                        // Only Body goes through HtmlRemoval.StripTagsRegex; Subject is copied as
                        // stored, and a null Body becomes an empty string.
                        dr["Body"] = mail.Body == null ? "" : HtmlRemoval.StripTagsRegex(mail.Body);
                        dr["SendDate"] = mail.SendDate;
                        dr["Readed"] = mail.Readed;
                        dr["EmployeeTo"] = mail.EmployeeTo;
                        dr["EmployeeFrom"] = mail.EmployeeFrom;

                        dtEmail.Rows.Add(dr);
                    }

                    // The mail table is wrapped and returned under its own download name.
                    var csvEmail = new CsvActionResult(dtEmail);
                    csvEmail.FileDownloadName = "Email_List.csv";
                    return csvEmail;

                #endregion dtEmail
            }

            // Reached only when SelectedValue matches none of the six cases, so the action returns
            // null and no file is produced.
            return null;
        }

        #endregion List Export Controller Methods
    }
}
