/*
 * Admin actions that maintain departments and add clock-in and clock-out records for an employee.
 * DeptUpdate upserts departments by Code and then redirects to the department list. TimeList and
 * TimeListCreate first check that the signed-in account has PermAdmin and passes the registration
 * check, then render their views. TimeListCreate also loads the target employee into the form
 * model. TimeListCreatePost validates the posted times, saves one dbTimeList row, writes a log
 * entry and returns to TimeList for that employee.
 */
using MvcApplication.KendoUIViewModel;
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.Mvc;
using RENRIRA.Web45.Code.Entity;
using RENRIRA.Web45;
using Mindscape.LightSpeed;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;

namespace MvcApplication.Controllers
{
    public partial class AdminController : RENRIRA.Web45.MyController
    {
        [Authorize(Roles = "admin")]
        [HttpPost]
        public ActionResult DeptUpdate(DepartViewModel deptViewModels)
        {
            // An invalid model skips every write and the TempData message, and only redirects.
            if (ModelState.IsValid)
            {
                    // Each control is saved on its own, so if a later one fails, earlier rows stay
                    // committed. If two controls share a Code, the first inserts and the second
                    // finds that row and only renames it.
                    foreach (var control in deptViewModels.Controls)
                    {
                        if (control != null)
                        {
                            var newDept = new dbDept
                            {
                                Code = control.Code,
                                Name = control.Name,
                                HourOT1 = 0,
                                HourOT2 = 0,
                                HourNormal = 0,
                                IsReadOnly = control.IsReadOnly
                            };

                            // Departments are matched by Code. An existing department gets only
                            // its Name changed, while its hour fields and IsReadOnly keep their
                            // stored values and newDept is dropped. A new department starts with
                            // all three hour fields at zero.
                            var existing = UnitOfWork.dbDepts.FirstOrDefault(x => x.Code == control.Code);
                            if (existing != null) { existing.Name = control.Name; }
                            else UnitOfWork.Add(newDept);

                            UnitOfWork.SaveChanges();
                        }
                    }

                    // TempData carries the message across the redirect below.
                    TempData["Message"] = "Successfully Updated";

                    // The audit entry names the signed-in employee both as the actor and as the
                    // subject.
                    var user = UnitOfWork.dbEmployees.FirstOrDefault(x => x.SCode == User.Identity.Name);
                    var AdministratorRemoveAllLogAction = MvcApplication.Component.StaticVariable.AdministratorRemoveAllLogAction;
                    var log = RENRIRA.Web45.Code.Entity.Logs.Create(user.SCode, "แก้ไขรายละเอียดการทำงาน", user.SCode, "", Request);
              }

                return RedirectToAction("DepartmentList");
            
        }

        [Authorize(Roles = "admin")]
        public ActionResult TimeList(string id)//SCode
        {
            var user = UnitOfWork.dbEmployees.FirstOrDefault(x => x.SCode == User.Identity.Name);
            // Having the admin role is not enough: a matching employee row must also exist and
            // carry PermAdmin, or the request goes to login.
            if (user == null || !user.PermAdmin)
                return RedirectToAction("Login", "Account");

            // When HtmlHelpers.Registered() is false and RegisteredDays is 0, the forms ticket is
            // cleared before redirecting, so the user must sign in again. Any other RegisteredDays
            // value lets the request through.
            if(!MvcApplication.Helpers.HtmlHelpers.Registered())
                if (RegisteredDays == 0)
                {
                    FormsAuthentication.SignOut();
                    return RedirectToAction("Login", "Account");
                }

            // A missing id becomes an empty string, so the view always receives a string.
            ViewBag.SCode = string.IsNullOrEmpty(id) ? "" : id;
            return View("TimeList");
        }

        [Authorize(Roles = "admin")]
        public ActionResult TimeListCreate(string id)//SCode
        {
            var user = UnitOfWork.dbEmployees.FirstOrDefault(x => x.SCode == User.Identity.Name);
            if (user == null || !user.PermAdmin)
                return RedirectToAction("Login", "Account");
            
            // This is the same PermAdmin and registration gate as in TimeList.
            if(!MvcApplication.Helpers.HtmlHelpers.Registered())
                if (RegisteredDays == 0)
                {
                    FormsAuthentication.SignOut();
                    return RedirectToAction("Login", "Account");
                }

            // This is the signed-in admin's name, including the middle name. The form model below
            // carries the target employee's name with title instead.
            ViewBag.EmployeeName = user.FirstName + " " + user.MiddleName + " " + user.LastName;

            var viewModel = new MvcApplication.KendoUIViewModel.AccountingTimesViewModel();
            var employee = UnitOfWork.dbEmployees.FirstOrDefault(x => x.SCode == id);
            // An unknown or missing id returns to TimeList without an id.
            if (employee == null)
                return RedirectToAction("TimeList");

            // Employee and EmployeeSCode both hold the SCode. Employee is the field the post
            // action uses to look the employee up again.
            viewModel.Employee = employee.SCode;
            viewModel.EmployeeName = employee.Title + " " + employee.FirstName + " " + employee.LastName;
            viewModel.EmployeeSCode = employee.SCode;

            return View("TimeListCreate", viewModel);
        }

        [Authorize(Roles = "admin")]
        [HttpPost]
        public ActionResult TimeListCreatePost(MvcApplication.KendoUIViewModel.AccountingTimesViewModel model)
        {
            // The target employee is found by the posted Employee code, and its name fields refill
            // the form on every failed path.
            var employee = UnitOfWork.dbEmployees.FirstOrDefault(x => x.SCode == model.Employee);

            DateTime? _dateIn;
            DateTime? _dateOut;
            DateTime dateIn;
            // A clock-in that does not parse returns the form with an error.
            if (!DateTime.TryParse(model.DateIn1, out dateIn))
                ModelState.AddModelError("", "ตรวจสอบเวลาเข้า-ออกงานใหม่");

            if (ModelState.IsValid)
            {
                // DateIn1 parses here, as checked above.
                _dateIn = DateTime.Parse(model.DateIn1);

                DateTime date;
                // No value leaves the entry open; a value that fails to parse is rejected below.
                var hasDateOut = DateTime.TryParse(model.DateOut1, out date);
                if (hasDateOut)
                {
                    _dateOut = DateTime.Parse(model.DateOut1);
                }
                else _dateOut = null;

                var dbtimelist = new dbTimeList
                {
                    DateIn = _dateIn.Value,
                    Otor1 = model.Otor1,
                    Otor2 = model.Otor2,
                    ReasonIn = model.ReasonIn,
                    ReasonOut = model.ReasonOut,
                    EmployeeId = employee.SCode,
                    DeptId = model.DeptCode,
                    Pause = false
                };

                if (hasDateOut)
                    dbtimelist.DateOut = _dateOut.Value;

                // Checks the raw string, so a clock-out that was given but does not parse is rejected.
                if (model.DateOut1 != null)
                {
                    // Worked case: a clock-in at 08:00 and a clock-out at 07:00 the same day fail
                    // the comparison and return the form. When DateOut1 did not parse, _dateOut is
                    // null and the lifted comparison is false, so !hasDateOut catches that case.
                    // Nothing has been added yet, so a rejected post writes no row.
                    if (_dateOut < _dateIn || !hasDateOut)
                    {
                        ModelState.AddModelError("", "ตรวจสอบเวลาเข้า-ออกงานใหม่");

                        model.EmployeeName = employee.Title + " " + employee.FirstName + " " + employee.LastName;
                        model.EmployeeSCode = employee.SCode;

                        return View("TimeListCreate", model);
                    }
                }

                // The log below runs only after SaveChanges returns, so a failed save leaves no
                // log entry.
                UnitOfWork.Add(dbtimelist);
                UnitOfWork.SaveChanges();



                var currentUser = UnitOfWork.dbEmployees.FirstOrDefault(x => x.SCode == User.Identity.Name);

                var owner = UnitOfWork.dbEmployees.FirstOrDefault(x => x.SCode == dbtimelist.EmployeeId);

                string dateOutText = string.Empty;
                // An open entry logs an empty clock-out text. Times use a
                // day/month/four-digit-year date with a 24-hour clock.
                if (dbtimelist.DateOut != null)
                {
                    dateOutText = dbtimelist.DateOut.Value.ToString("dd/MM/yyyy HH:mm");
                }

                var log = RENRIRA.Web45.Code.Entity.Logs.Create(currentUser.SCode, "เพิ่มบันทึกเวลา " + dbtimelist.Id + " ขึ้น " + dbtimelist.EmployeeId +
                    " " + owner.FirstName + " " + owner.MiddleName + " " + owner.LastName + " เข้างาน " + dbtimelist.DateIn.Value.ToString("dd/MM/yyyy HH:mm") + " ออกงาน " + dateOutText +
                    ", เหตุผลเข้า [" + dbtimelist.ReasonIn + "] เหตุผลออก [" + dbtimelist.ReasonOut + "], โอที1 " + dbtimelist.Otor1 + ", โอที2 " + dbtimelist.Otor2 + ", แผนก " + dbtimelist.DeptId,
                    currentUser.SCode, "", Request);

                // Returns to TimeList filtered to the same employee.
                return RedirectToAction("TimeList", new { id = employee.SCode });
            }

            // This path is reached when DateIn1 fails to parse or the model is otherwise invalid.
            model.EmployeeName = employee.Title + " " + employee.FirstName + " " + employee.LastName;
            model.EmployeeSCode = employee.SCode;

            return View("TimeListCreate", model);
        }

        [AcceptVerbs(HttpVerbs.Post)]
        public ActionResult TimeListDestroy([DataSourceRequest]DataSourceRequest request, MvcApplication.KendoUIViewModel.TimeListViewModel product)
        {
            // Answers the Kendo grid's destroy request with ModelState converted by
            // ToDataSourceResult, so any binding errors reach the grid. The posted item is not
            // read here.
            return Json(ModelState.ToDataSourceResult());
        }
    }
}
