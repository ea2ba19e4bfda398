/*
 * Serves JSON read endpoints for Kendo grids on the admin pages. The two grid reads split
 * employees by the PermAdmin flag, drop the "**" code, sort by SCode and let ToDataSourceResult
 * apply the grid's paging, sorting and filtering to that query. The time reads load one employee's
 * time records newest first and flatten each into an AccountingTimesViewModel with
 * invariant-culture date strings and an elapsed-time string; the date variant also keeps only
 * records inside a day range. Every response allows GET, and most actions turn off output caching
 * so grids always see current data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using RENRIRA.Web45;
using RENRIRA.Web45.Code;
using RENRIRA.Web45.Code.Entity;
using Kendo.Mvc.UI;
using Kendo.Mvc.Extensions;
using MvcApplication.KendoUIViewModel;
using System.Globalization;
using System.Web;

namespace MvcApplication.Controllers
{
    [Authorize(Roles = "admin")]
    [Authorize]
    public partial class AdminController : MyController
    {

        #region Grid - #0 No Save - Employee Broker

        /* Start Builder Generated Grid Code 0a1df6d3-5c83-4977-9c1e-c15cfb9b2036 */

        [OutputCache(Duration = 0)]
        public JsonResult EmployeeRead([DataSourceRequest] DataSourceRequest request)
        {
            // Lists non-admin employees, leaving out the "**" code; each row is projected through
            // CopyTo before the grid request's paging and filtering are applied.
            return Json(UnitOfWork.dbEmployees.Where(x => x.PermAdmin == false).Where(x => x.SCode != "**").OrderBy(x => x.SCode).Select(x => x.CopyTo()).ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        /* End Builder Generated Grid Code 0a1df6d3-5c83-4977-9c1e-c15cfb9b2036 */
        #endregion

        #region Grid - #1 No Save - System Admins

        /* Start Builder Generated Grid Code 07808da9-8451-4cd0-95f1-307b7f371343 */

        [OutputCache(Duration = 0)]
        public JsonResult SysAdminRead([DataSourceRequest] DataSourceRequest request)
        {
            // Same query as EmployeeRead with the PermAdmin test inverted, so the two grids never
            // share an employee.
            return Json(UnitOfWork.dbEmployees.Where(x => x.PermAdmin == true).Where(x => x.SCode != "**").OrderBy(x => x.SCode).Select(x => x.CopyTo()).ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        /* End Builder Generated Grid Code 07808da9-8451-4cd0-95f1-307b7f371343 */
        #endregion

        #region Kendo Grid routine for displaying AccountingTimes

        [OutputCache(Duration = 0)]
        public JsonResult GetAllAcountingTimeByEmployee([DataSourceRequest] DataSourceRequest request, string Employee)
        {
            // Unlike FilterAccountingTimeByDate, this lookup does not exclude admins or the "**"
            // code, and if several rows share the SCode, only the first is used.
            var emp = UnitOfWork.dbEmployees.FirstOrDefault(x => x.SCode == Employee);
            // The query is deferred and only runs if the employee exists; records are matched by
            // SCode stored in EmployeeId.
            var time = UnitOfWork.dbTimeLists.Where(x => x.EmployeeId == Employee).OrderByDescending(x => x.DateIn);

            var employees = new List<EmployeeViewModel>();
            var list = new List<AccountingTimesViewModel>();

            // With no matching employee, the grid receives an empty list.
            if (emp != null)
            {
                var employee = new EmployeeViewModel
                {
                    SCode = emp.SCode,
                    Active = emp.Active,
                    FirstName = emp.FirstName,
                    LastName = emp.LastName,
                    MiddleName = emp.MiddleName,
                    Suffix = emp.Suffix
                };

                // Each record's DateIn is read through .Value, so a record with a null DateIn
                // throws here.
                foreach (var model in time)
                {
                    // Stays null for open records, which then get an empty Time string.
                    TimeSpan? ts = null;

                    if (model.DateOut != null)
                        ts = model.DateOut - model.DateIn;

                    // Time folds whole days into the hour count without zero padding: an interval
                    // of 1 day, 1 hour, 5 minutes and 7 seconds gives 1 + 24 hours and the string
                    // "25:5:7".
                    AccountingTimesViewModel viewModel = new AccountingTimesViewModel()
                    {
                        Code = model.Code,
                        Id = model.Id.ToString(),
                        DateIn1 = model.DateIn.Value.ToString(CultureInfo.InvariantCulture),
                        DateOut1 = model.DateOut.HasValue ? model.DateOut.Value.ToString(CultureInfo.InvariantCulture) : "",
                        DateIn = model.DateIn.Value,
                        Time = (!ts.HasValue) ? "" : (ts.Value.Hours + (ts.Value.Days > 0 ? ts.Value.Days * 24 : 0)) + ":" + ts.Value.Minutes + ":" + ts.Value.Seconds,
                        ReasonIn = model.ReasonIn,
                        ReasonOut = model.ReasonOut,
                        DeptCode = model.DeptId,
                        Otor1 = model.Otor1,
                        Otor2 = model.Otor2,
                        Pause = model.Pause
                    };
                    list.Add(viewModel);
                }


                employee.AccountingTimes = list;
                employees.Add(employee);

            }

            // Only the flat record list is returned to the grid; the employee view model built
            // above is not part of the response.
            return Json(list.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);


        }

        public JsonResult FilterAccountingTimeByEmployeeStatus(bool active)
        {
            // Returns an object whose results and indexSelected are both empty strings, whatever
            // value is passed.
            return Json(new { results = "", indexSelected = "" }, JsonRequestBehavior.AllowGet);
        }

        #endregion
        #region Filter AccountingTimeByDate

        public JsonResult FilterAccountingTimeByDate([DataSourceRequest] DataSourceRequest request, string Employee, string startDate, string endDate)
        {
            // Applies the same exclusions as EmployeeRead, narrowed to one SCode, so an admin or
            // "**" code yields no rows.
            IQueryable<dbEmployee> emp = UnitOfWork.dbEmployees.Where(x => x.SCode != "**").Where(x => x.PermAdmin == false).Where(x => x.SCode == Employee);
            var list = new List<AccountingTimesViewModel>();

            // Both bounds are date strings extended with a time of day and parsed later with
            // DateTime.Parse in the current culture, so the incoming format must be one that
            // culture accepts.
            var startdate = startDate += " 12:00:00 AM";
            // The end bound is 11:59:00 PM, so a record whose relevant time falls after that
            // minute on the end day is left out.
            var enddate = endDate += " 11:59:00 PM";
            foreach (var empRow in emp)
            {

                var employee = new EmployeeViewModel
                {
                    SCode = empRow.SCode,
                    Active = empRow.Active,
                    FirstName = empRow.FirstName,
                    LastName = empRow.LastName,
                    MiddleName = empRow.MiddleName,
                    Suffix = empRow.Suffix
                };
                // All records for the employee are loaded and the range test below runs in memory,
                // not in the database query.
                var time = UnitOfWork.dbTimeLists.Where(x => x.EmployeeId == empRow.SCode).OrderByDescending(x => x.DateIn);

                foreach (var model in time)
                {
                    TimeSpan? ts = null;

                    if (model.DateOut != null)
                        ts = model.DateOut - model.DateIn;

                    AccountingTimesViewModel viewModel = new AccountingTimesViewModel()
                    {
                        Code = model.Code,
                        Id = model.Id.ToString(),
                        DateIn1 = model.DateIn.Value.ToString(CultureInfo.InvariantCulture),
                        DateOut1 = model.DateOut.HasValue ? model.DateOut.Value.ToString(CultureInfo.InvariantCulture) : "",
                        DateIn = model.DateIn.Value,
                        Time = (!ts.HasValue) ? "" : (ts.Value.Hours + (ts.Value.Days > 0 ? ts.Value.Days * 24 : 0)) + ":" + ts.Value.Minutes + ":" + ts.Value.Seconds,
                        ReasonIn = model.ReasonIn,
                        ReasonOut = model.ReasonOut,
                        DeptCode = model.DeptId,
                        Otor1 = model.Otor1,
                        Otor2 = model.Otor2,
                        Pause = model.Pause
                    };
                    // A closed record must lie entirely inside the range, checking both its DateIn
                    // and its DateOut. An open record only needs to start inside the range.
                    if (model.DateOut != null)
                    {
                        // Both comparisons are inclusive, so a record starting exactly at midnight
                        // on the start day is kept.
                        if (model.DateIn.Value >= DateTime.Parse(startdate) && model.DateOut.Value <= DateTime.Parse(enddate))
                            list.Add(viewModel);

                    }
                    else
                    {

                        if (model.DateIn.Value >= DateTime.Parse(startdate) && model.DateIn.Value <= DateTime.Parse(enddate))
                            list.Add(viewModel);
                    }
                }

            }

            // Kendo paging and sorting apply only to the records that passed the range test.
            return Json(list.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);

        }

        #endregion

    }
}
