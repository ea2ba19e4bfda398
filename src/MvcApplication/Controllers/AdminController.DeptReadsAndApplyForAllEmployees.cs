/*
 * Serves JSON to an admin UI: department lists, employee and mail counts, a configured page size,
 * and an employee list that leaves out the SystemAdmin code and admin-permission accounts. Three
 * POST actions copy one set of overtime, break or clock-rounding values onto every employee except
 * SystemAdmin. The only state held between calls is a field caching the department projection
 * delegate once it is built.
 */
using Ionic.Zip;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using MvcApplication.KendoUIViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using RENRIRA.Web45;
using RENRIRA.Web45.Code;
using RENRIRA.Web45.Code.Entity;
using System.Configuration;
using Mindscape.LightSpeed;
using System.Data.SqlClient;
using System.Data;
using System.Net.Mail;
using System.Net.Mime;
using CsvHelper;

namespace MvcApplication.Controllers
{
    public partial class AdminController : MyController
    {
        /// <summary>
        /// Holds a delegate wrapping ToDeptViewModel. GetDeptEmployeeRead creates it on first use
        /// and then reuses it for later calls on the same instance.
        /// </summary>
        private Func<dbDept, DeptViewModel> _deptViewModelSelector;

        public ActionResult GetDeptEmployeeRead([DataSourceRequest]DataSourceRequest request,string id)
        {
            // FirstOrDefault gives null for an unknown id, which has no departments.
            var employee =UnitOfWork.dbEmployees.Where(p=>p.SCode==id).FirstOrDefault();
            if (employee == null)
            {
                // An unknown code returns an empty JSON array rather than an error.
                return Json(new List<DeptViewModel>(), JsonRequestBehavior.AllowGet);
            }
            // Gathers the employee's five department slots. A code that repeats across slots still
            // matches its department only once, because the query below tests membership.
            int[] depCodes = new int[]
            {
                employee.Dep0,
                employee.Dep1,
                employee.Dep2,
                employee.Dep3,
                employee.Dep4,
            };
            List<dbDept> dataResult = null;
            // Drops departments with an empty name and orders the rest by name. Example: slots
            // 3,3,7,0,0 return departments 3 and 7 if they are named, and 0 only if a named
            // department has code 0.
            dataResult = UnitOfWork.dbDepts.Where(p => p.Name != "" && depCodes.Contains(p.Code)).OrderBy(p => p.Name).ToList();

            if (_deptViewModelSelector == null)
            {
                _deptViewModelSelector = new Func<dbDept, DeptViewModel>(ToDeptViewModel);
            }
            var result = dataResult.Select(_deptViewModelSelector).ToList();
            return Json(result, JsonRequestBehavior.AllowGet);
        }

        public ActionResult PageSize()
        {
            // Returns the raw AdminPageSize setting as a string, or null when the key is absent.
            return Json(new
            {
                PageSize = ConfigurationManager.AppSettings["AdminPageSize"]
            }, JsonRequestBehavior.AllowGet);
        }

        public ActionResult GetEmployeeRead([DataSourceRequest]DataSourceRequest request)
        {
            // The request argument is not applied, so every employee passing both filters is
            // returned in one response.
            var employees = UnitOfWork.dbEmployees.Where(p => p.SCode != "SystemAdmin")
                .Where(p => p.PermAdmin == false)
                    .Select(p => (object)p.CopyToEmployeeViewMode());
                

            return Json(employees, JsonRequestBehavior.AllowGet);
        }

        public ActionResult EmployeesTotalRead()
        {
            // Uses the same two filters as GetEmployeeRead, so this count matches that list.
            var employees = UnitOfWork.dbEmployees.Where(p => p.SCode != "SystemAdmin")
                .Where(p => p.PermAdmin == false);
            return Json(new { 
            count = employees.Count()
            }, JsonRequestBehavior.AllowGet);

        }

        public ActionResult EmailsTotalRead()
        {
            // Counts every row in dbMails with no filter.
            var mails = UnitOfWork.dbMails;
            return Json(new
            {
                count = mails.Count()
            }, JsonRequestBehavior.AllowGet);

        }
      
        public ActionResult GetDeptRead([DataSourceRequest]DataSourceRequest request)
        {
           // Applies the same empty-name rule as GetDeptEmployeeRead, but without ordering or a
           // per-employee filter.
           var depts = UnitOfWork.dbDepts.Where(p => p.Name != "");
              
                var result = depts.Select(p => new DeptViewModel
                {
                    Code=p.Code,
                    Name=p.Name
                }).ToList();
            return Json(result, JsonRequestBehavior.AllowGet);
        }

        [ValidateAntiForgeryToken]
        [HttpPost]
        public ActionResult ApplyDesignateForAllEmployees(Designate _Designate)
        {
           // Only SystemAdmin is excluded here, so admin-permission employees, who are absent from
           // GetEmployeeRead, are also updated.
           var employees= UnitOfWork.dbEmployees.Where(p => p.SCode != "SystemAdmin");
           foreach (var emp in employees)
           {
               emp.OvertimeDay1 = Convert.ToInt32(_Designate.OvertimeDay1);
               emp.OvertimeDay5 = Convert.ToInt32(_Designate.OvertimeDay5);
               emp.OvertimeDay2 = Convert.ToInt32(_Designate.OvertimeDay2);
               emp.OvertimeDay6 = Convert.ToInt32(_Designate.OvertimeDay6);
               emp.OvertimeDay3 = Convert.ToInt32(_Designate.OvertimeDay3);
               emp.OvertimeDay7 = Convert.ToInt32(_Designate.OvertimeDay7);
               emp.OvertimeDay4 = Convert.ToInt32(_Designate.OvertimeDay4);
               // Saves once per employee inside the loop, so an exception partway through leaves
               // the earlier employees already saved.
               UnitOfWork.SaveChanges();
           }
           // Returns OK only when the loop finishes, since an exception inside the loop ends the
           // action before this point.
           return Json(new
           {
               Result="OK"
           }, JsonRequestBehavior.AllowGet);

        }

        [ValidateAntiForgeryToken]
        [HttpPost]
        public ActionResult ApplyTimeBreakForAllEmployees(TimeBreak _TimeBreak)
        {
            var employees = UnitOfWork.dbEmployees.Where(p => p.SCode != "SystemAdmin");
            foreach (var emp in employees)
            {
                // Every remaining employee receives the same three break flags and six minute
                // values from the posted TimeBreak.
                emp.BDbreak = Convert.ToBoolean(_TimeBreak.BDbreak);
                emp.BDBreak2 = Convert.ToBoolean(_TimeBreak.BDBreak2);
                emp.BDLunch = Convert.ToBoolean(_TimeBreak.BDLunch);
                emp.BreakA = Convert.ToInt32(_TimeBreak.BreakA);
                emp.DBreak = Convert.ToInt32(_TimeBreak.DBreak);
                emp.DBreak2 = Convert.ToInt32(_TimeBreak.DBreak2);
                
                emp.DBreak2A = Convert.ToInt32(_TimeBreak.DBreak2A);
                emp.DLunch = Convert.ToInt32(_TimeBreak.DLunch);
                emp.DLunchA = Convert.ToInt32(_TimeBreak.DLunchA);
                UnitOfWork.SaveChanges();
            }
            return Json(new
            {
                Result = "OK"
            }, JsonRequestBehavior.AllowGet);
        }
        [ValidateAntiForgeryToken]
        [HttpPost]
        public ActionResult ApplyTimeRoundingBreakForAllEmployees(TimeRounding _TimeBreak)
        {
            var employees = UnitOfWork.dbEmployees.Where(p => p.SCode != "SystemAdmin");
            foreach (var emp in employees)
            {
                emp.BClockInSpot = Convert.ToBoolean(_TimeBreak.BClockInSpot);
                // The trim values are copied as posted, with no conversion, while the spot values
                // and flags go through Convert.
                emp.Roundingintrim = _TimeBreak.RoundingInTrim;
                emp.ClockInSpot = Convert.ToInt32(_TimeBreak.ClockInSpot);

                emp.BClockOutSpot = Convert.ToBoolean(_TimeBreak.BClockOutSpot);
                emp.RoundingOutTrim = _TimeBreak.RoundingOutTrim;
                emp.ClockOutSpot = Convert.ToInt32(_TimeBreak.ClockOutSpot);
                // Also saves once per employee, as in the two actions above.
                UnitOfWork.SaveChanges();
            }
            return Json(new
            {
                Result = "OK"
            }, JsonRequestBehavior.AllowGet);
        }
    }
}
