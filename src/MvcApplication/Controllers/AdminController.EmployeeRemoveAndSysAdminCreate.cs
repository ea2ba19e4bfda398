/*
 * Admin-only actions that delete an employee with the records tied to them, and that show and
 * handle a form for creating an employee with admin rights. EmployeeRemove deletes the employee's
 * time history, unread incoming mail, role memberships and logs, then the employee row itself, and
 * finally writes a log entry as the signed-in user. SysAdmin, SysAdminCreate and
 * SysAdminCreatePost share one gate: the signed-in user must have an employee row with PermAdmin
 * set, and when HtmlHelpers.Registered() is false and RegisteredDays is zero the user is signed
 * out. SysAdminCreatePost validates the posted model, rejects an SCode that is already taken,
 * builds and saves the new row, adds it to the "admin" role and logs the creation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using MvcApplication.KendoUIViewModel;
using System.Web.Security;
using RENRIRA.Web45.Code.Entity;
using RENRIRA.Web45;
using RENRIRA.Utils;
using MvcApplication.Helpers;

using System.Web.SessionState;
using MvcApplication.Component;
using MvcApplication.CustomizeMembership;

namespace MvcApplication.Controllers
{
    public partial class AdminController : MyController
    {
        /// <summary>
        /// Takes the employee's SCode as id. Rows that depend on the employee are removed before
        /// the employee row itself.
        /// </summary>
        [ValidateAntiForgeryToken]
        [HttpPost]
        [Authorize(Roles = "admin")]
        public ActionResult EmployeeRemove(string id)
        {


            // remove time history

            dbEmployee employee = UnitOfWork.dbEmployees.FirstOrDefault(m => m.SCode == id);
            // An unknown id returns to the admin page and changes nothing.
            if (employee == null)
            {
                return RedirectToAction(StaticVariable.AdministratorAction);
            }

            var timeLists = from z in UnitOfWork.dbTimeLists
                            where z.EmployeeId == employee.SCode
                            select z;

            foreach (var t in timeLists)
            {

                UnitOfWork.Remove(t);


            }

            // The time rows are committed here, in a save of their own. If a later step fails, the
            // time history is already gone.
            UnitOfWork.SaveChanges();


            //remove mail from database
            var mails = from z in UnitOfWork.dbMails
                        where z.Readed == false &&
                        z.EmployeeTo == employee.SCode
                        select z;

            // Only unread mails addressed to the employee match the query, so read mail is kept.
            // Each removal is saved separately.
            foreach (var m in mails)
            {

                UnitOfWork.Remove(m);
                UnitOfWork.SaveChanges();
            }


            // The "admin" membership is removed only when the PermAdmin flag is set. The "basic"
            // membership is always removed.
            if (employee.PermAdmin)
            {
                Roles.RemoveUserFromRole(employee.SCode, "admin");
            }

            // cancel to basic role
            Roles.RemoveUserFromRole(employee.SCode, "basic");

            //remove logs
            RENRIRA.Web45.Code.Entity.Logs.RemoveLogsByEmployee(employee.SCode);


            UnitOfWork.Remove(employee);
            UnitOfWork.SaveChanges();

            // return to admin page



            dbEmployee currentUser = UnitOfWork.dbEmployees.FirstOrDefault(m => m.SCode == User.Identity.Name);


            string log = StaticVariable.AdministratorEmployeeRemoveAction;

            // The message is the action text followed by the removed employee's SCode. Removing id
            // E100, for example, logs that text ending in E100. The entry is recorded against the
            // signed-in admin.
            dbLog logm = RENRIRA.Web45.Code.Entity.Logs.Create(currentUser.SCode, log + employee.SCode, currentUser.SCode, RENRIRA.Web45.Code.Entity.Logs.EmployeeUpdate, Request);



            return RedirectToAction(StaticVariable.AdministratorAction);
        }


        [Authorize(Roles = "admin")]
        public ActionResult SysAdmin()
        {

            dbEmployee currentUser = UnitOfWork.dbEmployees.FirstOrDefault(m => m.SCode == User.Identity.Name);

            // The condition is true only when a row exists for the signed-in name and its
            // PermAdmin flag is set.
            if (!(currentUser == null || !currentUser.PermAdmin))
            {

                if (!HtmlHelpers.Registered())
                {
                    // Signs out only when the registration check fails and RegisteredDays is zero.
                    // Otherwise the page is shown.
                    if (RegisteredDays == 0)
                    {
                        FormsAuthentication.SignOut();
                        return RedirectToAction("Login", "Account");
                    }
                }

                // The names are joined with single spaces, so an empty MiddleName leaves two
                // spaces between the first and last name.
                ViewBag.EmployeeName = currentUser.FirstName + " " + currentUser.MiddleName + " " + currentUser.LastName;

                return View(StaticVariable.AdminRoleEmployeeCreateAction);

            }
            else
            {
                return RedirectToAction("Login", "Account");

            }

        }



        [Authorize(Roles = "admin")]
        public ActionResult SysAdminCreate(SysAdminViewModel employeeViewModel)
        {
            dbEmployee currentUser = UnitOfWork.dbEmployees.FirstOrDefault(m => m.SCode == User.Identity.Name);



            if (!(currentUser == null || !currentUser.PermAdmin))
            {


                if (!HtmlHelpers.Registered())
                {
                    if (RegisteredDays == 0)
                    {
                        FormsAuthentication.SignOut();
                        return RedirectToAction("Login", "Account");
                    }
                }


                // display empty form
                if (employeeViewModel == null)
                {
                    // With no bound model, a new one is filled with single-space placeholders
                    // rather than empty strings.
                    employeeViewModel = new SysAdminViewModel();
                    employeeViewModel.SCode = " ";
                    employeeViewModel.FirstName = " ";
                    employeeViewModel.MiddleName = " ";
                    employeeViewModel.LastName = " ";
                    //  default set True

                }
                // These two flags are forced on, whether the model was bound from the request or
                // created above.
                employeeViewModel.Active = true;
                employeeViewModel.PermAdmin = true;


                return View("SysAdminCreate", employeeViewModel);
            }
            else
            {
                return RedirectToAction("Login", "Account");


            }
        }



        [HttpPost]
        [Authorize(Roles = "admin")]
        public ActionResult SysAdminCreatePost(SysAdminViewModel employeeViewModel)
        {


            dbEmployee currentUser = UnitOfWork.dbEmployees.FirstOrDefault(m => m.SCode == User.Identity.Name);

            // Users who pass the gate fall through to the creation code below. All other users are
            // sent to the login page.
            if (!(currentUser == null || !currentUser.PermAdmin))
            {

                if (!HtmlHelpers.Registered())
                {
                    if (RegisteredDays == 0)
                    {
                        FormsAuthentication.SignOut();
                        return RedirectToAction("Login", "Account");
                    }
                }
            }
            else
            {
                return RedirectToAction("Login", "Account");
            }


            // Any exception thrown during creation is shown on the form as a model error carrying
            // the exception's message.
            try
            {
                if (ModelState.IsValid)
                {
                    // creating employee row
                    dbEmployee employee = UnitOfWork.dbEmployees.FirstOrDefault(m => m.SCode == employeeViewModel.SCode);

                    IQueryable<dbRole> roles = UnitOfWork.dbRoles;

                    // An existing row with the same SCode stops creation. The form is shown again
                    // with the duplicate warning.
                    if (employee != null)
                    {
                        // error: Employee ID duplicated
                        ModelState.AddModelError("", StaticVariable.EmployeeIDDuplicateWarning);

                        return View("SysAdminCreate", employeeViewModel);
                    }
                    employee = new dbEmployee();

                    employee.SCode = employeeViewModel.SCode;
                    // A null or empty password falls back to the default password. Both branches
                    // encrypt with the membership provider's PasswordKey.
                    if (string.IsNullOrEmpty(employeeViewModel.Pass))
                    {
                        employee.Pass = CryptographyManager.Encrypt(StaticVariable.DefaultPassword, WelralioMembershipProvider.PasswordKey);
                    }
                    else
                    {
                        employee.Pass = CryptographyManager.Encrypt(employeeViewModel.Pass, WelralioMembershipProvider.PasswordKey);
                    }
                    employee.Title = employeeViewModel.Title;
                    employee.Suffix = employeeViewModel.Suffix;
                    employee.Active = employeeViewModel.Active;
                    employee.FirstName = employeeViewModel.FirstName;
                    employee.LastName = employeeViewModel.LastName;
                    employee.MiddleName = employeeViewModel.MiddleName;
                    // PermAdmin is set to true here regardless of the posted value.
                    employee.PermAdmin = true;
                    // default time
                    employee.AutoClockinBreak1 = DateTime.Now;
                    // Each DateTime.Now call reads the clock on its own, so these defaults can
                    // differ by a few ticks. The trim fields start as empty strings.
                    employee.AutoClockinLunch = DateTime.Now;
                    employee.AutoClockinBreak2 = DateTime.Now;
                    employee.AutoClockintime = DateTime.Now;
                    employee.AutoClockoutBreak1 = DateTime.Now;
                    employee.AutoClockoutBreak2 = DateTime.Now;
                    employee.AutoClockoutLunch = DateTime.Now;
                    employee.AutoClockoutTime = DateTime.Now;
                    employee.RoundingOutTrim = "";
                    employee.RoundingStart = DateTime.Now;
                    employee.RoundingStop = DateTime.Now;
                    employee.Roundingintrim = "";


                    // select employee role
                    employee.EmployeeRoleId = roles.FirstOrDefault(m => m.SCode == "admin").RoleId;

                    // The row is saved before the role membership is added. If AddUserToRole
                    // throws, the saved employee stays in place and the catch block shows the
                    // error.
                    UnitOfWork.Add(employee);
                    UnitOfWork.SaveChanges();

                    Roles.AddUserToRole(employee.SCode, "admin");



                    // save log

                    dbEmployee currentUserLog = UnitOfWork.dbEmployees.FirstOrDefault(m => m.SCode == User.Identity.Name);


                    string log = StaticVariable.AdministratorEmployeeCreateAction;

                    // The message is the action text followed by the SCode of the signed-in admin.
                    dbLog logm = RENRIRA.Web45.Code.Entity.Logs.Create(currentUserLog.SCode, log + currentUserLog.SCode, currentUserLog.SCode, RENRIRA.Web45.Code.Entity.Logs.EmployeeCreate, Request);


                    return RedirectToAction(StaticVariable.AdminRoleEmployeeCreateAction);

                }




                // This is reached only when model binding or validation failed.
                ModelState.AddModelError("", StaticVariable.DataTypeIncorrectWarning);

                return View("SysAdminCreate", employeeViewModel);

            }
            catch (Exception e)
            {

                ModelState.AddModelError("", e.Message);
                return View("SysAdminCreate", employeeViewModel);

            }





        }
    }
}
