using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Web.Security;
using System.Web.Mvc;
using MvcApplication.Helpers;
using System.Web.Caching;
using RENRIRA.Web45;

namespace MvcApplication.Controllers
{
    [Authorize(Roles = "admin")]
    [Authorize]
    public partial class AdminController : MyController
    {
        /// <summary>
        /// Only users whose employee record has PermAdmin reach the backup view; a missing record
        /// also counts as non-admin and goes to the sign-in page.
        /// </summary>
        public ActionResult BackupDatabase()
        {
            var currentUser = UnitOfWork.dbEmployees.FirstOrDefault(e => e.SCode == User.Identity.Name);

            if (currentUser == null || !currentUser.PermAdmin)
            {
                return RedirectToAction("Login", "Account");
            }

            if (!HtmlHelpers.Registered())
            {
                // On an unregistered installation, zero remaining days signs the user out before
                // redirecting to login.
                if ( RegisteredDays == 0)
                {
                    FormsAuthentication.SignOut();
                    return RedirectToAction("Login", "Account");
                }
            }
            // Null name parts leave extra spaces in the title.
            ViewBag.title = (currentUser.FirstName + " " + currentUser.MiddleName + " " + currentUser.LastName);
            return View("BackupDatabase");
        }
    }
}
