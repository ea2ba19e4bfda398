/*
 * Serves two admin-only pages that share one gate: each looks up the signed-in user's employee
 * record by matching SCode to the identity name, and redirects unknown users or those without
 * PermAdmin to login. An unregistered install with zero RegisteredDays also signs the user out
 * before redirecting.
 */
using System.Linq;
using System.Web.Mvc;
using RENRIRA.Web45;
using RENRIRA.Web45.Code;
using RENRIRA.Web45.Code.Entity;
using System.Web.Security;

namespace MvcApplication.Controllers
{
    public partial class AdminController : MyController
    {
        public ActionResult RestoreDb()
        {
            var dbEmployee = UnitOfWork.dbEmployees.FirstOrDefault(x => x.SCode == this.User.Identity.Name);

            if (dbEmployee == null || !dbEmployee.PermAdmin)
                return RedirectToAction("Login", "Account");

            if (!Helpers.HtmlHelpers.Registered())
            {
                // A nonzero RegisteredDays lets an unregistered install still render the page.
                if (RegisteredDays == 0)
                {
                    FormsAuthentication.SignOut();
                    return RedirectToAction("Login", "Account");
                }
            }

            // A null or empty MiddleName leaves two spaces between the first and last names.
            ViewBag.Username = dbEmployee.FirstName + " " + dbEmployee.MiddleName + " " + dbEmployee.LastName;
            
            return View("RestoreDb");
        }

        /// <summary>
        /// Same gate as RestoreDb; only the view name differs.
        /// </summary>
        public ActionResult ExportEmployee()
        {
            var dbEmployee = UnitOfWork.dbEmployees.FirstOrDefault(x => x.SCode == this.User.Identity.Name);

            if (dbEmployee == null || !dbEmployee.PermAdmin)
                return RedirectToAction("Login", "Account");

            if (!Helpers.HtmlHelpers.Registered())
            {
                if (RegisteredDays == 0)
                {
                    FormsAuthentication.SignOut();
                    return RedirectToAction("Login", "Account");
                }
            }

            ViewBag.Username = dbEmployee.FirstName + " " + dbEmployee.MiddleName + " " + dbEmployee.LastName;
            
            return View("ExportEmployee");
        }
    }
}
