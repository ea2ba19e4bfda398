using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using MvcApplication.KendoUIViewModel;
using MvcApplication.Component;
using RENRIRA.Utils;
using RENRIRA.Web45;
using RENRIRA.Web45.Code.Entity;
using MvcApplication.Helpers;
using Ionic.Zip;
using System.IO;
using System.Web.Security;
using System.Web.Script.Serialization;

namespace MvcApplication.Controllers
{
    public partial class AdminController : MyController
    {
        [Authorize(Roles = "admin")]
        public ActionResult SysAdminUpdate(string id)
        {
            dbEmployee dbemployee = UnitOfWork.dbEmployees.FirstOrDefault(x => x.SCode == User.Identity.Name);
            if (dbemployee == null || !dbemployee.PermAdmin)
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
            ViewBag.Header = dbemployee.FirstName + " " + dbemployee.MiddleName + " " + dbemployee.LastName;
            dbEmployee dbemployee2 = UnitOfWork.dbEmployees.FirstOrDefault(x => x.SCode == id);
            if (dbemployee2 == null)
            {
                return RedirectToAction("SysAdmin");
            }
            SysAdminViewModel sysAdminViewModel = new SysAdminViewModel();
            sysAdminViewModel.Code = dbemployee2.Id;
            sysAdminViewModel.SCode = dbemployee2.SCode;
            sysAdminViewModel.Title = dbemployee2.Title;
            sysAdminViewModel.FirstName = dbemployee2.FirstName;
            sysAdminViewModel.MiddleName = dbemployee2.MiddleName;
            sysAdminViewModel.LastName = dbemployee2.LastName;
            sysAdminViewModel.Suffix = dbemployee2.Suffix;
            sysAdminViewModel.Pass = string.Empty;
            sysAdminViewModel.Active = dbemployee2.Active;
            sysAdminViewModel.PermAdmin = dbemployee2.PermAdmin;
            return View("SysAdminUpdateTableAjaxEditing", sysAdminViewModel);
        }

        [ValidateAntiForgeryToken]
        [HttpPost]
        [Authorize(Roles = "admin")]
        public ActionResult SysAdminRemove(string id)
        {
            dbEmployee dbemployee = UnitOfWork.dbEmployees.FirstOrDefault(x => x.SCode == User.Identity.Name);
            if (dbemployee == null || !dbemployee.PermAdmin)
            {
                return RedirectToAction("Login", "Account");
            }
            if (id != base.User.Identity.Name)
            {
                dbEmployee dbemployee2 = UnitOfWork.dbEmployees.FirstOrDefault(x => x.SCode == id);
                if (dbemployee2 == null)
                {
                    return RedirectToAction("SysAdmin");
                }
                UnitOfWork.Remove(dbemployee2);
                UnitOfWork.SaveChanges();
                string remark = StaticVariable.AdministratorRemoveAllLogAction + dbemployee.SCode;
                dbLog dblog = RENRIRA.Web45.Code.Entity.Logs.Create(dbemployee.SCode, remark, dbemployee.SCode, "AdminRemoveEmployee", base.Request);
            }
            return RedirectToAction("SysAdmin");
        }

    }
}
