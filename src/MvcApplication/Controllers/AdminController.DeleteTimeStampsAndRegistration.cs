/*
 * Backs the admin pages for bulk-deleting time stamps by year and a date calculation page, plus
 * the About, Update and license-serial pages and a JSON check on whether a chosen report would
 * contain any time records. The guarded pages look up the signed-in employee by SCode and require
 * PermAdmin. When the install is unregistered and RegisteredDays is 0, they sign the user out.
 * DeleteTimeStampsPost removes matching rows through UnitOfWork and commits once. It passes its
 * outcome through TempData into ViewBag and may write a log entry. ReportsValidate takes its
 * filters from query string keys, not from its parameter.
 */
using MvcApplication.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using MvcApplication.Component;
using RENRIRA.Web45.Code.Entity;
using MvcApplication.KendoUIViewModel;
using System.Web.UI;
using System.Web.Security;
using MvcApplication.Models;
using Ionic.Zip;
using System.IO;
using System.Xml.Linq;

namespace MvcApplication.Controllers
{	
    public partial class AdminController : RENRIRA.Web45.MyController
    {
        //
        // GET: /Admin/

        [Authorize(Roles = "admin")]
        public ActionResult DeleteTimeStamps()
        {
            // The role attribute is not the only gate: the employee whose SCode equals the
            // authenticated name must exist and have PermAdmin set.
            var user = UnitOfWork.dbEmployees
                        .Where(m => m.SCode == User.Identity.Name)
                        .FirstOrDefault();

            if (user == null || !user.PermAdmin)
            {
                return RedirectToAction("Login", "Account");
            }
            else
            {
                // An unregistered install stays usable while RegisteredDays is nonzero. At 0 the
                // forms cookie is cleared before redirecting, so the user has to log in again.
                if (!MvcApplication.Helpers.HtmlHelpers.Registered())
                {
                    int days = RegisteredDays;
                    if (days == 0)
                    {
                        FormsAuthentication.SignOut();
                        return RedirectToAction("Login", "Account");
                    }
                }
                // Each part is joined with a single space, so an empty or null MiddleName leaves
                // two spaces between first and last name.
                ViewBag.FullName = user.FirstName + " " + user.MiddleName + " " + user.LastName;

                var model = new DeleteTimeStampsViewModel();
                // The form opens with the current year preselected.
                model.years = DateTime.Now.Year;
                return View(model);
            }
        }

        [ValidateAntiForgeryToken]
        [HttpPost]
        [Authorize(Roles = "admin")]
        public ActionResult DeleteTimeStampsPost(DeleteTimeStampsViewModel model)
        {
            // Nothing is deleted unless the typed confirmation equals Constace.Caps. Any other
            // input only sets the status message.
            if (model.caps == Constace.Caps)
            {
                int count = 0;
                var timeLists = UnitOfWork.dbTimeLists;
                // Every time list row is checked. For example, years=2023 removes only rows whose
                // DateIn falls in 2023. A DateTime year is never 0, so years=0 always reaches the
                // else branch and removes every row.
                foreach (var timeList in timeLists)
                {
                    if (timeList.DateIn.Value.Year == model.years)
                    {
                        UnitOfWork.Remove(timeList);
                        count++;
                    }
                    else
                        if (model.years == 0)
                        {
                            UnitOfWork.Remove(timeList);
                            count++;
                        }
                }
                // All removals are committed by this single SaveChanges after the loop, not row by
                // row.
                UnitOfWork.SaveChanges();

                // A zero count is reported with the raw year, so an empty delete-all shows year 0
                // rather than "All".
                if (count == 0)
                {
                    TempData[Constace.Status] = "There is no Time Stamp for year " + model.years.ToString();
                }
                else
                    TempData[Constace.Status] = "Total " + count + " Time Stamp deleted. Year to be deleted => " + (model.years > 0 ? model.years.ToString() : "All");
            }
            else
                TempData[Constace.Status] = "Delete not executed. Check the CAPS again";

            // The message is copied into ViewBag so DeleteTimeStampsCheck can show it in this same
            // request.
            ViewBag.status = TempData[Constace.Status];
            var user = UnitOfWork.dbEmployees
                        .Where(m => m.SCode == User.Identity.Name)
                        .FirstOrDefault();

            // A log entry is written only when the configured action setting is non-empty. The
            // entry names the requested year, which is 0 for a delete-all.
            if (!string.IsNullOrEmpty(StaticVariable.AdministratorRemoveAllLogAction))
            {
                RENRIRA.Web45.Code.Entity.Logs.Create(user.SCode, "Admin remove all timestamp in the year " + model.years.ToString(), user.SCode, Constace.Admin, Request);
            }

            return View("DeleteTimeStampsCheck", model);
        }

        /// <summary>
        /// Applies the same employee, PermAdmin and registration checks as DeleteTimeStamps, but
        /// carries no Authorize attribute.
        /// </summary>
        public ActionResult DateCalculation()
        {
            var user = UnitOfWork.dbEmployees
                        .Where(m => m.SCode == User.Identity.Name)
                        .FirstOrDefault();

            if (user == null || !user.PermAdmin)
            {
                return RedirectToAction("Login", "Account");
            }
            else
            {
                if (!MvcApplication.Helpers.HtmlHelpers.Registered())
                {
                    int days = RegisteredDays;
                    if (days == 0)
                    {
                        FormsAuthentication.SignOut();
                        return RedirectToAction("Login", "Account");
                    }
                }
                ViewBag.FullName = user.FirstName + " " + user.MiddleName + " " + user.LastName;

                return View();
            }
        }

        /// <summary>
        /// Anonymous users can open this page; it starts with an empty textUpdate.
        /// </summary>
        [AllowAnonymous]
        public ActionResult About()
        {
            var model = new AboutModel();
            model.textUpdate = "";
            return View(model);
        }

        /// <summary>
        /// Uses the same model as About but requires the admin role.
        /// </summary>
        [Authorize(Roles = "admin")]
        public ActionResult Update()
        {
            var model = new AboutModel();
            model.textUpdate = "";
            return View(model);
        }

        [ValidateAntiForgeryToken]
        [HttpPost]
        [AllowAnonymous]
        public ActionResult RegisterPost(AboutModel model)
        {
            // Both branches render About; only a valid model with a non-blank serial triggers
            // installation.
            if (ModelState.IsValid)
            {
                if (!string.IsNullOrEmpty(model.Serial))
                {
                    string serial = model.Serial.Trim();
                    // The text returned by InstallLicense is added as a model-level error so it
                    // appears in the page's validation summary.
                    string a = MvcApplication.Helpers.HtmlHelpers.InstallLicense(serial);
                    ModelState.AddModelError("", "Serial Number => " + a);
                }
                return View("About", model);
            }
            else
                return View("About", model);
        }

        /// <summary>
        /// Filters come from the query string keys datefrom, dateto, reportno and dept.
        /// </summary>
        public JsonResult ReportsValidate(string request)
        {
            var employees = UnitOfWork.dbEmployees;
            var timelists = UnitOfWork.dbTimeLists;
            var companies = UnitOfWork.dbCompanies;

            var company = (from comp in companies
                           where comp.Code == 1
                           select comp).FirstOrDefault();

            string from_date = Request.QueryString["datefrom"];
            string to_date = Request.QueryString["dateto"];

            int count = 0;
            string report = Request.QueryString["reportno"].ToString();

            switch (report)
            {
                case "0"://Logs
                    foreach (var item in timelists)
                    {
                        // The window runs from 00:00 on datefrom to 23:55 on dateto, so a row
                        // clocked out at 23:58 on the last day is excluded. Only closed rows in
                        // the chosen department count.
                        if (item.DateOut != null && item.DateIn >= DateTime.Parse(from_date + " 00:00:00.000") && item.DateOut <= DateTime.Parse(to_date + " 23:55:00.000"))
                        {
                            // Department ids are compared as integers.
                            if (Convert.ToInt32(item.DeptId) == Convert.ToInt32(Request.QueryString["dept"]))
                                count++;
                        }
                    }

                    // Only whether at least one row matched matters: "OK" lets the report open,
                    // otherwise the client receives the message text.
                    return Json(new { result = count > 0 ? "OK" : "No data to open" }, JsonRequestBehavior.AllowGet);
                case "1"://Logs-per Person
                    foreach (var item in timelists)
                    {
                        // Same test as case 0, with DateIn also required to be non-null.
                        if (item.DateOut != null && item.DateIn != null && item.DateIn >= DateTime.Parse(from_date + " 00:00:00.000") && item.DateOut <= DateTime.Parse(to_date + " 23:55:00.000"))
                        {
                            if (Convert.ToInt32(item.DeptId) == Convert.ToInt32(Request.QueryString["dept"]))
                                count++;
                        }
                    }

                    return Json(new { result = count > 0 ? "OK" : "No data to open" }, JsonRequestBehavior.AllowGet);
                case "2"://Daily Report
                    foreach (var item in timelists)
                    {
                        if (item.DateOut != null && item.DateIn >= DateTime.Parse(from_date + " 00:00:00.000") && item.DateOut <= DateTime.Parse(to_date + " 23:55:00.000"))
                        {
                            if (Convert.ToInt32(item.DeptId) == Convert.ToInt32(Request.QueryString["dept"]))
                                count++;
                        }
                    }

                    return Json(new { result = count > 0 ? "OK" : "No data to open" }, JsonRequestBehavior.AllowGet);
                case "3"://Activities
                    // Counts rows within the date window for each employee, with no department
                    // filter. Rows whose EmployeeId matches no employee are never counted.
                    foreach (var employee in employees)
                    {
                        foreach (var timeList in timelists.Where(m => m.EmployeeId == employee.SCode))
                        {
                            if (timeList.DateOut != null && timeList.DateIn >= DateTime.Parse(from_date + " 00:00:00.000") && timeList.DateOut <= DateTime.Parse(to_date + " 23:55:00.000"))
                            {
                                count++;
                            }
                        }
                    }

                    return Json(new { result = count > 0 ? "OK" : "No data to open" }, JsonRequestBehavior.AllowGet);
                case "4"://In Process
                    foreach (var item in timelists)
                    {
                        // Open rows with no DateOut are counted, ignoring dates and department.
                        if (item.DateOut == null)
                        {
                            count++;
                        }
                    }

                    return Json(new { result = count > 0 ? "OK" : "No data to open" }, JsonRequestBehavior.AllowGet);
                case "5"://In Process(All)
                    foreach (var item in timelists)
                    {
                        // Same date window as case 0 without the department filter.
                        if (item.DateOut != null && item.DateIn >= DateTime.Parse(from_date + " 00:00:00.000") && item.DateOut <= DateTime.Parse(to_date + " 23:55:00.000"))
                        {
                            count++;
                        }
                    }

                    return Json(new { result = count > 0 ? "OK" : "No data to open" }, JsonRequestBehavior.AllowGet);
            }

            // Any reportno outside 0 to 5 returns "OK" without checking data.
            return Json(new { result = "OK" }, JsonRequestBehavior.AllowGet);
        }
    }
}
