using MvcApplication.Models;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Web.Mvc;
using System.Web.Security;
using RENRIRA.Web45;
using RENRIRA.Web45.Code.Entity;
using static RENRIRA.Web45.Code.Entity.TimeLists;
using MvcApplication.Component;
using MvcApplication.Helpers;
using MvcApplication.KendoUIViewModel;

namespace MvcApplication.Controllers
{
    [Authorize]
    [Authorize(Roles = "admin")]
    public partial class AdminController : MyController
    {
        public AdminController()
        {
            if (UnitOfWork.dbCompanies.Count() > 0)
            {
                defaultCompany = UnitOfWork.dbCompanies.FirstOrDefault<dbCompany>();
            }
        }

        private dbCompany defaultCompany;

        public string CompanyName
        {
            get
            {
                string result = "RENRIRA.Kg.NET";
                dbCompany company = UnitOfWork.dbCompanies.FirstOrDefault<dbCompany>();
                if (company != null)
                {
                    if (company.ClientCaption != null)
                    {
                        if (company.ClientCaption.Trim() != string.Empty)
                        {
                            result = company.ClientCaption;
                        }
                    }
                }
                return result;
            }
        }

        private string ServerPath
        {
            get
            {
                string[] dirs = new string[1];
                dirs[0] = System.Web.HttpContext.Current.Server.MapPath("~/clientapp");
                string path = System.IO.Path.Combine(dirs);
                return path;
            }
        }

        public ActionResult Index()
        {
            dbEmployee employee = UnitOfWork.dbEmployees.FirstOrDefault(p => p.SCode == User.Identity.Name);
            if (employee == null || !employee.PermAdmin)
            {
                return RedirectToAction("Login", "Account");
            }

            if (!HtmlHelpers.Registered())
            {
                if (RegisteredDays == 0)
                {
                    FormsAuthentication.SignOut();
                    return RedirectToAction("Login", "Account");
                }
            }

            ViewBag.profile = employee.FirstName + " " + employee.MiddleName + " " + employee.LastName;

            #region Получить список сотрудников
            IQueryable<dbEmployee> employees = UnitOfWork.dbEmployees;
            if (Convert.ToBoolean(ConfigurationManager.AppSettings["ClientDiscount"]) == false)
            {
                employees = UnitOfWork.dbEmployees.Where(x => x.SCode != "3").Where(p => p.PermAdmin == false).OrderBy(x => x.SCode);
            }
            else
            {
                employees = UnitOfWork.dbEmployees.Where(p => p.PermAdmin == false);
            }
            List<EmployeeViewModel> list = new List<EmployeeViewModel>();
            foreach (dbEmployee employeeDb in employees)
            {
                var counterMail = UnitOfWork.dbMails.Where(p => p.Readed == false).Where(p => p.EmployeeTo == employeeDb.SCode);

                var employeeVM = new EmployeeViewModel
                {
                    Title = employeeDb.Title,
                    SCode = employeeDb.SCode,
                    FirstName = employeeDb.FirstName,
                    LastName = employeeDb.LastName,
                    MiddleName = employeeDb.MiddleName,
                    Active = employeeDb.Active,
                    DisableMail = employeeDb.DisableMail,
                    CounterMail = counterMail.Count(),
                };

                #region Получить статус сотрудника
                RENRIRA.Web45.Code.Entity.TimeLists.TimeStatus employeeCurrentStatus = CheckLastTimeStatusPause(employeeDb.SCode);
                employeeVM.EmployeeCurrentStatus = employeeCurrentStatus;
                #endregion

                list.Add(employeeVM);
            }
            #endregion

            if (HttpContext.Session != null)
            {
                var session_CompanyName = HttpContext.Session[Resources.Key.CompanyName];
                if (session_CompanyName == null)
                {
                    dbCompany company = UnitOfWork.dbCompanies.FirstOrDefault<dbCompany>();
                    if (company != null)
                    {
                        HttpContext.Session[Resources.Key.CompanyName] = company.ClientCaption;
                    }
                }
            }

            return View("Index_Kendo", list);
        }

        #region ChangePassword
        [Authorize(Roles = "admin")]
        public ActionResult ChangePassword()
        {
            dbEmployee employee = UnitOfWork.dbEmployees.FirstOrDefault(p => p.SCode == User.Identity.Name);
            if (employee == null || !employee.PermAdmin)
            {
                return RedirectToAction("Login", "Account");
            }

            if (!HtmlHelpers.Registered())
            {
                if (RegisteredDays == 0)
                {
                    FormsAuthentication.SignOut();
                    return RedirectToAction("Login", "Account");
                }
            }

            var model = new AdminChangePasswordModel();

            model.employee = employee;

            #region company name
            ViewData[Resources.Key.CompanyName] = (defaultCompany != null ? defaultCompany.CompanyName : "");
            #endregion

            return View("ChangePassword", model);
        }

        [Authorize(Roles = "admin")]
        [HttpPost]
        public ActionResult ChangePassword(AdminChangePasswordModel model)
        {
            if (ModelState.IsValid)
            {
                bool changePasswordSucceeded = false;
                try
                {
                    MembershipUser currentUser = Membership.GetUser(User.Identity.Name, true);
                    if (currentUser != null)
                    {
                        changePasswordSucceeded = currentUser.ChangePassword(model.OldPassword, model.NewPassword);
                    }

                    dbEmployee employee = UnitOfWork.dbEmployees.FirstOrDefault(p => p.SCode == User.Identity.Name);
                    string editAdmin = StaticVariable.AdministratorRemoveAllLogAction;
                    var log = RENRIRA.Web45.Code.Entity.Logs.Create(employee.SCode, "", employee.SCode, Resources.Key.log_ChangePassword, Request);
                }
                catch (Exception)
                {
                }

                if (changePasswordSucceeded)
                {
                    return RedirectToAction("ChangePasswordSuccess");
                }
                else
                {
                    ModelState.AddModelError("", "Произошла ошибка, пожалуйста проверьте правильность введенных параметров, либо свяжитесь с нами для получения технической поддержки (контактная информация на странице “Карта”) и попробуйте позже.");
                }
            }

            return View(model);
        }
        #endregion

        public ActionResult ChangePasswordSuccess()
        {
            return View();
        }

        [Authorize(Roles = "admin")]
        public ActionResult EmployeeList()
        {
            dbEmployee employee = UnitOfWork.dbEmployees.FirstOrDefault(p => p.SCode == User.Identity.Name);
            if (employee == null || !employee.PermAdmin)
            {
                return RedirectToAction("Login", "Account");
            }

            if (!HtmlHelpers.Registered())
            {
                if (RegisteredDays == 0)
                {
                    FormsAuthentication.SignOut();
                    return RedirectToAction("Login", "Account");
                }
            }

            ViewBag.profile = employee.FirstName + " " + employee.MiddleName + " " + employee.LastName;

            return View("EmployeeList_Kendo");
        }
    }
}
