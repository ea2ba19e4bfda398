using System.Linq;
using System.Web.Mvc;
using System.Web.Security;
using RENRIRA.Web45;
using RENRIRA.Web45.Code.Entity;

namespace MvcApplication.Controllers
{
    /// <summary>
    /// Sign-in and sign-out: the other controllers send a visitor here who is not signed in or may no longer stay.
    /// </summary>
    public class AccountController : MyController
    {
        [AllowAnonymous]
        public ActionResult Login()
        {
            return View();
        }

        /// <summary>
        /// Signs the employee in by code and password; an administrator goes on to Admin/Index, any other
        /// employee to Client/Index.
        /// </summary>
        [HttpPost]
        [AllowAnonymous]
        public ActionResult Login(string UserName, string Password)
        {
            if (!Membership.ValidateUser(UserName, Password))
            {
                ModelState.AddModelError("", "The employee code or the password is incorrect.");
                return View();
            }
            FormsAuthentication.SetAuthCookie(UserName, false);
            dbEmployee employee = UnitOfWork.dbEmployees.First(p => p.SCode == UserName);
            return employee.PermAdmin ? RedirectToAction("Index", "Admin") : RedirectToAction("Index", "Client");
        }

        public ActionResult LogOff()
        {
            FormsAuthentication.SignOut();
            return RedirectToAction("Login");
        }
    }
}
