/*
 * Serves two admin actions on employee records: loading one employee into an edit view model, and
 * deleting one. Both look up the signed-in user by matching SCode to the identity name, and send
 * anyone without PermAdmin to the login page. The target employee is also found by SCode, and an
 * unknown code returns to the SysAdmin list. Deletion is POST-only and carries an anti-forgery
 * token.
 */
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
            // The admin role alone is not enough: the stored PermAdmin flag must also be set, and
            // a missing employee row counts as no permission.
            dbEmployee currentUser = UnitOfWork.dbEmployees.FirstOrDefault(x => x.SCode == User.Identity.Name);
            if (currentUser == null || !currentUser.PermAdmin)
            {
                return RedirectToAction("Login", "Account");
            }
            if (!HtmlHelpers.Registered())
            {
                // When the install is unregistered, only a RegisteredDays value of exactly zero
                // signs the user out; any other value lets the request go on.
                if (RegisteredDays == 0)
                {
                    FormsAuthentication.SignOut();
                    return RedirectToAction("Login", "Account");
                }
            }
            ViewBag.Header = currentUser.FirstName + " " + currentUser.MiddleName + " " + currentUser.LastName;
            dbEmployee sysAdmin = UnitOfWork.dbEmployees.FirstOrDefault(x => x.SCode == id);
            if (sysAdmin == null)
            {
                return RedirectToAction("SysAdmin");
            }
            SysAdminViewModel sysAdminViewModel = new SysAdminViewModel();
            sysAdminViewModel.Code = sysAdmin.Id;
            sysAdminViewModel.SCode = sysAdmin.SCode;
            sysAdminViewModel.Title = sysAdmin.Title;
            sysAdminViewModel.FirstName = sysAdmin.FirstName;
            sysAdminViewModel.MiddleName = sysAdmin.MiddleName;
            sysAdminViewModel.LastName = sysAdmin.LastName;
            sysAdminViewModel.Suffix = sysAdmin.Suffix;
            // The password is blanked, so the edit form never carries the stored value.
            sysAdminViewModel.Pass = string.Empty;
            sysAdminViewModel.Active = sysAdmin.Active;
            sysAdminViewModel.PermAdmin = sysAdmin.PermAdmin;
            return View("SysAdminUpdateTableAjaxEditing", sysAdminViewModel);
        }

        [ValidateAntiForgeryToken]
        [HttpPost]
        [Authorize(Roles = "admin")]
        public ActionResult SysAdminRemove(string id)
        {
            dbEmployee currentUser = UnitOfWork.dbEmployees.FirstOrDefault(x => x.SCode == User.Identity.Name);
            if (currentUser == null || !currentUser.PermAdmin)
            {
                return RedirectToAction("Login", "Account");
            }
            // An admin cannot delete their own record; in that case nothing is removed and the
            // list is shown again.
            if (id != base.User.Identity.Name)
            {
                dbEmployee sysAdmin = UnitOfWork.dbEmployees.FirstOrDefault(x => x.SCode == id);
                if (sysAdmin == null)
                {
                    return RedirectToAction("SysAdmin");
                }
                UnitOfWork.Remove(sysAdmin);
                UnitOfWork.SaveChanges();
                // The remark joins the fixed action text with the acting admin's code, and that
                // code is passed in both user positions.
                string remark = StaticVariable.AdministratorRemoveAllLogAction + currentUser.SCode;
                dbLog dblog = RENRIRA.Web45.Code.Entity.Logs.Create(currentUser.SCode, remark, currentUser.SCode, "AdminRemoveEmployee", base.Request);
            }
            return RedirectToAction("SysAdmin");
        }

    }
}
