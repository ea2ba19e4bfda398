/*
 * Imports CSV exports into the database through the controller's UnitOfWork, with one method for
 * each kind of record: employees, accounting time entries, departments, the company record and
 * mails. Each CSV import resolves the given virtual path with Server.MapPath, reads typed rows
 * with CsvHelper, maps each row onto an entity, and then saves. Employees, time entries and mails
 * are only ever added, departments are matched by code and then updated or added, and the company
 * import only updates an existing row. Employee settings missing from the file fall back to
 * StaticVariable defaults. Two small mappers turn a dbDept into a DeptViewModel, and a nested
 * model carries the validated change-password input.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Security;
using RENRIRA.Web45.Code;
using System.ComponentModel.DataAnnotations;
using MvcApplication.Component;
using MvcApplication.Models;
using RENRIRA.Web45.Code.Entity;
using System.IO;
using CsvHelper;
using Entity.ExportEntity;
using MvcApplication.KendoUIViewModel;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using System.Linq.Expressions;

namespace MvcApplication.Controllers
{
    public partial class AdminController : RENRIRA.Web45.MyController
    {
        #region import csv to DB

        /// <summary>
        /// NonAction keeps MVC from routing requests to this public method, so it runs only when
        /// other controller code calls it with a virtual path such as one under the application
        /// root.
        /// </summary>
        [NonAction]
        public void ImportEmployeeCSV(string filePath)
        {
            using StreamReader streamReader = new StreamReader(HttpContext.Server.MapPath(filePath));
            CsvReader csvReader = new CsvReader(streamReader);
            // GetRecords is lazy, so rows are parsed while the loop runs and the reader must stay
            // open until the loop ends. A row that fails to parse throws before SaveChanges, so
            // nothing from that file is saved.
            var employeeList = csvReader.GetRecords<ExportEmployee>();
            foreach (var item in employeeList)
            {
                var newEmployee = new dbEmployee();

                // The CSV password is stored exactly as it is read.
                newEmployee.SCode = item.EmployeeCode;
                newEmployee.Pass = item.Password;
                // Imported employees start with an empty role, no admin or email-admin permission,
                // and Active set to true.
                newEmployee.EmployeeRoleId = "";
                newEmployee.PermAdmin = false;
                newEmployee.PermEmailAdmin = false;
                newEmployee.FirstName = item.FirstName;
                newEmployee.LastName = item.LastName;
                newEmployee.MiddleName = item.MiddleName;
                newEmployee.Title = item.Title;
                newEmployee.Active = true;
                // A date is written as text in yyyy/MM/dd form, and a missing date becomes "". For
                // example, 1985-03-07 becomes "1985/03/07". In a .NET custom format the '/' is the
                // current culture's date separator.
                newEmployee.BirthDate = item.BirthDate != null ? item.BirthDate.Value.ToString("yyyy/MM/dd") : "";
                newEmployee.HireDate = item.HireDate != null ? item.HireDate.Value.ToString("yyyy/MM/dd") : "";
                newEmployee.HomeArea = item.HomeArea;
                newEmployee.HomePhone = item.HomePhone;
                newEmployee.MobileArea = item.MobileArea;
                newEmployee.MobilePhone = item.MobilePhone;
                newEmployee.LeftDate = item.FireDate != null ? item.FireDate.Value.ToString("yyyy/MM/dd") : "";
                newEmployee.Address1 = item.Address1;
                newEmployee.Address2 = item.Address2;
                // The auto clock-in and clock-out values and the NeedToWork and NeedClock values
                // always come from StaticVariable. The other settings take the CSV value and fall
                // back to the StaticVariable default only when the column is null.
                newEmployee.AutoClockinBreak1 = StaticVariable.AutoClockinBreak1;
                newEmployee.AutoClockinLunch = StaticVariable.AutoClockinLunch;
                newEmployee.MaritalFederal = item.MaritialFederal ?? StaticVariable.MaritalFederal;
                newEmployee.MaritalState = item.MaritalState ?? StaticVariable.MaritalState;
                newEmployee.Memo = item.Memo;
                newEmployee.MaritialName = item.MaritialName;
                newEmployee.Dep0 = item.Dept1 ?? StaticVariable.Dep0;
                newEmployee.Dep1 = item.Dept2 ?? StaticVariable.Dep1;
                newEmployee.Dep2 = item.Dept3 ?? StaticVariable.Dep2;
                newEmployee.Dep3 = item.Dept4 ?? StaticVariable.Dep3;
                newEmployee.Dep4 = item.Dept5 ?? StaticVariable.Dep4;
                // The nullable CSV value, or the default, is converted to decimal to fit the
                // entity. The seven OvertimeDay fields below work the same way.
                newEmployee.OvertimeCalc = (decimal)(item.OverTime1 ?? StaticVariable.OvertimeCalc);
                newEmployee.AutoClockinBreak2 = StaticVariable.AutoClockinBreak2;
                newEmployee.AutoClockintime = StaticVariable.AutoClockinTime;
                newEmployee.AutoClockoutBreak1 = StaticVariable.AutoClockoutBreak1;
                newEmployee.AutoClockoutBreak2 = StaticVariable.AutoClockoutBreak2;
                newEmployee.AutoClockoutLunch = StaticVariable.AutoClockoutLunch;
                newEmployee.AutoClockoutTime = StaticVariable.AutoClockoutTime;
                newEmployee.BreakA = item.iBreakA ?? StaticVariable.BreakA;
                // BClockInSpot and RoundingClockIn are both filled from bRoundingClockIn, and the
                // clock-out pair both come from bRoundingClockOut.
                newEmployee.BClockInSpot = item.bRoundingClockIn ?? StaticVariable.BClockInSpot;
                newEmployee.BClockOutSpot = item.bRoundingClockOut ?? StaticVariable.BClockOutSpot;
                newEmployee.BDBreak2 = item.bDBreak2 ?? StaticVariable.BDBreak2;
                newEmployee.BDLunch = item.bDLunch ?? StaticVariable.BDLunch;
                newEmployee.BDbreak = item.bDbreak ?? StaticVariable.BDbreak;
                newEmployee.BPayDailyOvertime1 = item.bPayDailyOvertime1 ?? StaticVariable.BPayDailyOvertime1;
                newEmployee.BPayDailyOvertime2 = item.bPayDailyOvertime2 ?? StaticVariable.BPayDailyOvertime2;
                newEmployee.BPayPeriodOvertime1 = item.bPayPeriodOvertime1 ?? StaticVariable.BPayPeriodOvertime1;
                newEmployee.BPayPeriodOvertime2 = item.bPayPeriodOvertime2 ?? StaticVariable.BPayPeriodOvertime2;
                newEmployee.DBreak = item.iDbreak ?? StaticVariable.DBreak;
                newEmployee.DBreak2 = item.iDBreak2 ?? StaticVariable.DBreak2;
                newEmployee.DBreak2A = item.iDBreak2A ?? StaticVariable.DBreak2A;
                newEmployee.DLunchA = item.iDLunchA ?? StaticVariable.DLunchA;
                newEmployee.DLunch = item.iDLunch ?? StaticVariable.DLunch;
                newEmployee.NeedToWorkMinHoursDaily = StaticVariable.NeedToWorkMinHoursDaily;
                newEmployee.NeedToWorkOtHoursDaily = StaticVariable.NeedToWorkOtHoursDaily;
                newEmployee.OvertimeDay1 = (decimal)(item.fOvertimeDay1 ?? StaticVariable.OvertimeDay1);
                newEmployee.OvertimeDay2 = (decimal)(item.fOvertimeDay2 ?? StaticVariable.OvertimeDay2);
                newEmployee.OvertimeDay3 = (decimal)(item.fOvertimeDay3 ?? StaticVariable.OvertimeDay3);
                newEmployee.OvertimeDay4 = (decimal)(item.fOvertimeDay4 ?? StaticVariable.OvertimeDay4);
                newEmployee.OvertimeDay5 = (decimal)(item.fOvertimeDay5 ?? StaticVariable.OvertimeDay5);
                newEmployee.OvertimeDay6 = (decimal)(item.fOvertimeDay6 ?? StaticVariable.OvertimeDay6);
                newEmployee.OvertimeDay7 = (decimal)(item.fOvertimeDay7 ?? StaticVariable.OvertimeDay7);
                newEmployee.City = item.City;
                newEmployee.ClockInSpot = item.dtRoundingInGrace ?? StaticVariable.ClockInSpot;
                newEmployee.ClockOutSpot = item.dtRoundingOutGrace ?? StaticVariable.ClockOutSpot;
                newEmployee.ClockSend = item.bClockSend ?? StaticVariable.ClockSend;
                newEmployee.NeedClockInBy = StaticVariable.NeedClockInBy;
                newEmployee.NeedClockOutBy = StaticVariable.NeedClockOutBy;
                newEmployee.RoundingClockIn = item.bRoundingClockIn ?? StaticVariable.RoundingClockIn;
                newEmployee.RoundingClockOut = item.bRoundingClockOut ?? StaticVariable.RoundingClockOut;
                newEmployee.RoundingOutTrim = item.dtRoundingOutTrim;
                // RoundingStart and RoundingStop are both stamped with the import time, not with
                // values from the file.
                newEmployee.RoundingStart = System.DateTime.Now;
                newEmployee.RoundingStop = System.DateTime.Now;
                newEmployee.Roundingintrim = item.dtRoundingInTrim;
                newEmployee.PayDailyOvertime1 = item.iPayDailyOvertime1 ?? StaticVariable.PayDailyOvertime1;
                newEmployee.PayDailyOvertime2 = item.iPayDailyOvertime2 ?? StaticVariable.PayDailyOvertime2;
                newEmployee.PayPeriodOvertime1 = item.iPayPeriodOvertime1 ?? StaticVariable.PayPeriodOvertime1;
                newEmployee.PayPeriodOvertime2 = item.iPayPeriodOvertime2 ?? StaticVariable.PayPeriodOvertime2;
                newEmployee.Sex = item.Sex ?? StaticVariable.Sex;
                newEmployee.State = item.State;
                newEmployee.Suffix = item.Suffix;
                newEmployee.TaxId = item.TaxID;
                newEmployee.ZipCode = item.ZipCode;
                newEmployee.DisableMail = item.bMailAllow ?? StaticVariable.DisableMail;

                // Add only queues the entity. A single SaveChanges after the loop writes every
                // employee in the file together.
                UnitOfWork.Add(newEmployee);
            }

            UnitOfWork.SaveChanges();
            streamReader.Close();
        }

        [NonAction]
        public void ImportAccountingTimesCSV(string filePath)
        {
            // The date 1900-01-01 acts as the threshold. A DateIn or DateOut at or before it
            // counts as empty.
            DateTime calcDate = new DateTime(1900, 1, 1, 0, 0, 0);

            using StreamReader streamReader = new StreamReader(HttpContext.Server.MapPath(filePath));
            CsvReader csvReader = new CsvReader(streamReader);
            var timelists = csvReader.GetRecords<ExportAccountingTime>();

            foreach (var item in timelists)
            {
                // A row is kept only when it has a DateIn after the threshold. Other rows are
                // skipped without an error.
                if (item != null)
                {
                    if (item.DateIn != null && item.DateIn.Value > calcDate)
                    {
                        var newTimeList = new dbTimeList();
                        newTimeList.DateIn = item.DateIn.Value > calcDate ? item.DateIn.Value : DateTime.MinValue;

                        // DateOut is set only when it is after the threshold. For example,
                        // 1900-01-01 leaves DateOut unset, while 2015-06-01 08:00 is copied as it
                        // is.
                        if (item.DateOut != null && item.DateOut.Value > calcDate)
                        {
                            newTimeList.DateOut = (item.DateOut.HasValue) ? item.DateOut.Value : calcDate;
                        }

                        newTimeList.Otor1 = item.Otor1;
                        newTimeList.Otor2 = item.Otor2;
                        newTimeList.ReasonIn = item.ReasonIn;
                        newTimeList.ReasonOut = item.ReasonOut;
                        // The employee is linked by SCode, the same code the employee import
                        // stores in SCode, and the numeric DeptId is stored as a string.
                        newTimeList.EmployeeId = item.SCode;
                        newTimeList.DeptId = item.DeptId.ToString();
                        // Pause is true when DateOut is missing or not after the threshold. So an
                        // entry with no valid clock-out is marked as paused, and one with a valid
                        // DateOut is not.
                        newTimeList.Pause = (item.DateOut.HasValue) ? !(item.DateOut.Value > calcDate) : true;

                        UnitOfWork.Add(newTimeList);
                    }
                }

            }

            UnitOfWork.SaveChanges();
            streamReader.Close();
        }

        [NonAction]
        public void ImportDepartmentCSV(string filePath)
        {
            using StreamReader streamReader = new StreamReader(HttpContext.Server.MapPath(filePath));
            CsvReader csvReader = new CsvReader(streamReader);
            var deptList = csvReader.GetRecords<ExportDept>();

            foreach (var item in deptList)
            {
                if (item != null)
                {
                    // The department is looked up by code in the database. If one exists it is
                    // updated in place, and otherwise a new one is added.
                    var dept = UnitOfWork.dbDepts.FirstOrDefault(d => d.Code == item.DeptCode);
                    if (dept == null)
                    {
                        dept = new dbDept();
                        dept.Code = item.DeptCode;
                        dept.Name = item.DeptName;
                        // Both branches set Code, Name and the three hour totals. An existing
                        // department therefore has HourNormal, HourOT1 and HourOT2 reset to zero.
                        dept.HourNormal = 0;
                        dept.HourOT1 = 0;
                        dept.HourOT2 = 0;
                        UnitOfWork.Add(dept);
                    }
                    else
                    {
                        dept.Code = item.DeptCode;
                        dept.Name = item.DeptName;
                        dept.HourNormal = 0;
                        dept.HourOT1 = 0;
                        dept.HourOT2 = 0;
                    }
                }
            }

            // New departments are inserted, and changes to tracked existing ones are written, by
            // this single save.
            UnitOfWork.SaveChanges();
            streamReader.Close();
        }

        [NonAction]
        public void ImportCompanyCSV(string filePath)
        {
            using StreamReader streamReader = new StreamReader(HttpContext.Server.MapPath(filePath));
            CsvReader csvReader = new CsvReader(streamReader);
            var companies = csvReader.GetRecords<ExportCompany>();

            foreach (var item in companies)
            {
                if (item != null)
                {
                    // Every row updates the same company record, the one with Code 1, so when the
                    // file has several rows the last one wins.
                    var dbCompany = UnitOfWork.dbCompanies.FirstOrDefault(c => c.Code == 1);
                    dbCompany.CompanyName = item.CompanyName;
                    dbCompany.Address1 = item.Address1;
                    dbCompany.Address2 = item.Address2;
                    dbCompany.City = item.City;
                    // Only an empty string is replaced with "N/A". A null caption is stored as
                    // null.
                    dbCompany.ClientCaption = (item.ClientCaption != "") ? item.ClientCaption : "N/A";
                    dbCompany.Email = item.Email;
                    dbCompany.Fax1 = item.Fax1;
                    dbCompany.FederalTax = item.FederalTax;
                    dbCompany.LocalTax = item.LocalTax;
                    dbCompany.State = item.State;
                    dbCompany.StateTax = item.StateTax;
                    dbCompany.Fax2 = item.Fax2;
                    dbCompany.Tel1 = item.Tel1;
                    dbCompany.Tel2 = item.Tel2;
                    dbCompany.Website = item.Website;
                    dbCompany.TradeName = item.TradeName;
                    dbCompany.Zip = item.Zip;
                    // Here the save runs once for each row, unlike the other imports, which save
                    // once after the loop.
                    UnitOfWork.SaveChanges();
                }
            }
            streamReader.Close();
        }

        /// <summary>
        /// It takes an in-memory list rather than a file path.
        /// </summary>
        [NonAction]
        public void ImportLogs(IList<ExportLog> exportLogs)
        {
            foreach (var item in exportLogs)
            {
            }
        }

        [NonAction]
        public void ImportMailsCSV(string filePath)
        {
            using StreamReader streamReader = new StreamReader(HttpContext.Server.MapPath(filePath));
            CsvReader csvReader = new CsvReader(streamReader);
            var mails = csvReader.GetRecords<ExportEmail>();

            foreach (var item in mails)
            {
                if (item != null)
                {
                    // Imported mails are marked as read, and they link sender and recipient by the
                    // employees' SCode values.
                    dbMail dbmail = new dbMail()
                    {
                        Subject = item.Subject,
                        Body = item.Body,
                        SendDate = (item.Mail > DateTime.MinValue) ? item.Mail : System.DateTime.Now,
                        Readed = true,
                        EmployeeFrom = item.FromEmployeeSCode,
                        EmployeeTo = item.ToEmployeeSCode
                    };
                    UnitOfWork.Add(dbmail);
                }
            }

            UnitOfWork.SaveChanges();
            streamReader.Close();
        }

        #endregion

        /// <summary>
        /// Copies only Code and Name, so the other dbDept fields, such as the hour totals, do not
        /// reach the view model.
        /// </summary>
        private static DeptViewModel ToDeptViewModel(dbDept dept)
        {
            var deptViewModel = new DeptViewModel();
            deptViewModel.Code = dept.Code;
            deptViewModel.Name = dept.Name;
            return deptViewModel;
        }

        /// <summary>
        /// Builds a DeptViewModel the same way as ToDeptViewModel, from Code and Name only.
        /// </summary>
        private static DeptViewModel ToDeptKendoModel(dbDept dept)
        {
            var deptViewModel = new DeptViewModel();
            deptViewModel.Code = dept.Code;
            deptViewModel.Name = dept.Name;
            return deptViewModel;
        }

        #region Admin Change Password

        /// <summary>
        /// Form model for changing the admin password. MVC model binding checks its data annotation
        /// attributes, and the results appear in ModelState.
        /// </summary>
        public class AdminChangePasswordModel
        {
            /// <summary>
            /// Gets or sets the old password.
            /// </summary>
            /// <value>The old password.</value>
            [Required]
            [DataType(DataType.Password)]
            [Display(Name = "Current password")]
            public string OldPassword { get; set; }

            /// <summary>
            /// Gets or sets the new password.
            /// </summary>
            /// <value>The new password.</value>
            [Required]
            [StringLength(100, ErrorMessage = "The {0} must be at least {2} characters long.", MinimumLength = 4)]
            [DataType(DataType.Password)]
            [Display(Name = "New password")]
            public string NewPassword { get; set; }

            /// <summary>
            /// Gets or sets the confirm password.
            /// </summary>
            /// <value>The confirm password.</value>
            [System.Web.Mvc.Compare("NewPassword", ErrorMessage = "The new password and confirmation password do not match.")]
            [DataType(DataType.Password)]
            [Display(Name = "Confirm new password")]
            public string ConfirmPassword { get; set; }

            /// <summary>
            /// The employee property has no validation attributes, so model validation does not
            /// check it. It only carries a dbEmployee alongside the password fields.
            /// </summary>
            public dbEmployee employee { get; set; }
        }

        #endregion
    }
}
