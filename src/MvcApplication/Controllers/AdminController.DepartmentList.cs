/*
 * Serves the admin page that lists departments with a normal-hours figure and two overtime-hours
 * figures. The action first checks that the caller is an employee with admin permission and that
 * registration allows access. It then projects every stored department into a DeptViewModel and
 * wraps each one in a ControlViewModel on a DepartViewModel for the view. When the department
 * table has no rows, it seeds 23 default departments, saves them and reads them back, so a first
 * visit renders the seeded rows. Any message left in TempData is passed along with the list.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Security;
using Ionic.Zip;
using Mindscape.LightSpeed;
using RENRIRA.Web45;
using RENRIRA.Web45.Code;
using RENRIRA.Web45.Code.Entity;
using System.Net.Mail;
using System.Web.UI;
using MvcApplication.Helpers;
using MvcApplication.KendoUIViewModel;

namespace MvcApplication.Controllers
{
    public partial class AdminController : MyController
    {        
        /// <summary>
        /// Only users in the admin role reach the body. The employee record's own permission flag
        /// is checked again below, so both conditions must hold.
        /// </summary>
        [Authorize(Roles = "admin")]
        public ActionResult DepartmentList()
        {
            // The signed-in name is matched against the employee SCode. FirstOrDefault yields null
            // when no employee has that code.
            var admin = UnitOfWork.dbEmployees.FirstOrDefault(X => X.SCode == User.Identity.Name);

            // The null check comes first, so PermAdmin is only read on a real record. An unknown
            // user, or one without the flag, is sent to log off instead of seeing the page.
            if (admin == null || !admin.PermAdmin)
            {
                return RedirectToAction("LogOff", "Account");
            }

            // When the registration check fails, access is cut only if RegisteredDays is zero. Any
            // other value lets the page load anyway.
            if (!MvcApplication.Helpers.HtmlHelpers.Registered())
            {
                if (this.RegisteredDays == 0)
                {
                    // Unlike the permission failure above, which only redirects, this branch
                    // clears the forms authentication ticket before redirecting.
                    FormsAuthentication.SignOut();
                    return RedirectToAction("LogOff", "Account");
                }
            }

            // The three names are joined with single spaces, so a null or empty middle name leaves
            // two spaces between the first and last name.
            ViewBag.Username = admin.FirstName + " " + admin.MiddleName + " " + admin.LastName;

            DepartViewModel dv = new DepartViewModel();
            // Controls must exist before either loop runs, because both loops append to this same
            // list.
            dv.Controls = new List<ControlViewModel>();

            // Nullable hour columns are mapped to 0 and cast to float; for example, a null HourOT1
            // becomes 0 and 1.5 becomes 1.5f. ToList runs the query once. No ordering is applied,
            // so rows arrive in the order the store returns them.
            var deptList = UnitOfWork.dbDepts.Select(X => new DeptViewModel
            {
                Name = X.Name,
                HourNormal = (X.HourNormal == null ? 0 : (float)X.HourNormal),
                HourOT1 = (X.HourOT1 == null ? 0 : (float)X.HourOT1),
                HourOT2 = (X.HourOT2 == null ? 0 : (float)X.HourOT2),
                Code = X.Code,
                IsReadOnly = X.IsReadOnly
            }).ToList();

            // i counts the rows copied. After the loop it equals deptList.Count, and zero means
            // the department table was empty.
            int i = 0;

            foreach (var d in deptList)
            {
                // Each wrapper keeps the whole DeptViewModel in item and copies its display
                // fields. The element is fetched by index i rather than through the loop variable,
                // so i must stay in step with the enumeration.
                dv.Controls.Add(new ControlViewModel
                {
                    item = deptList.ElementAt(i),

                    DbEmployee = deptList.ElementAt(i).DbEmployee,
                    Name = deptList.ElementAt(i).Name,
                    Code = deptList.ElementAt(i).Code,
                    IsReadOnly = deptList.ElementAt(i).IsReadOnly
                });
                i++;
            }

            // Seeding happens only when the first query found no rows. It only adds records, so
            // existing departments are left as they are.
            if (i == 0)
            {
                // Codes 1 to 20 are seeded as editable, with every hour value set to zero.
                UnitOfWork.Add(new dbDept
                {
                    Code = 1,
                    Name = "全廠人員",
                    HourNormal = 0,
                    HourOT1 = 0,
                    HourOT2 = 0,
                    IsReadOnly = false
                });

                UnitOfWork.Add(new dbDept
                {
                    Code = 2,
                    Name = "拆船日班",
                    HourNormal = 0,
                    HourOT1 = 0,
                    HourOT2 = 0,
                    IsReadOnly = false
                });
                UnitOfWork.Add(new dbDept
                {
                    Code = 3,
                    Name = "拆船夜班",
                    HourNormal = 0,
                    HourOT1 = 0,
                    HourOT2 = 0,
                    IsReadOnly = false
                });
                UnitOfWork.Add(new dbDept
                {
                    Code = 4,
                    Name = "",
                    HourNormal = 0,
                    HourOT1 = 0,
                    HourOT2 = 0,
                    IsReadOnly = false
                });
                UnitOfWork.Add(new dbDept
                {
                    Code = 5,
                    Name = "",
                    HourNormal = 0,
                    HourOT1 = 0,
                    HourOT2 = 0,
                    IsReadOnly = false
                });
                UnitOfWork.Add(new dbDept
                {
                    Code = 6,
                    Name = "",
                    HourNormal = 0,
                    HourOT1 = 0,
                    HourOT2 = 0,
                    IsReadOnly = false
                });
                UnitOfWork.Add(new dbDept
                {
                    Code = 7,
                    Name = "",
                    HourNormal = 0,
                    HourOT1 = 0,
                    HourOT2 = 0,
                    IsReadOnly = false
                });
                UnitOfWork.Add(new dbDept
                {
                    Code = 8,
                    Name = "",
                    HourNormal = 0,
                    HourOT1 = 0,
                    HourOT2 = 0,
                    IsReadOnly = false
                });
                UnitOfWork.Add(new dbDept
                {
                    Code = 9,
                    Name = "",
                    HourNormal = 0,
                    HourOT1 = 0,
                    HourOT2 = 0,
                    IsReadOnly = false
                });
                UnitOfWork.Add(new dbDept
                {
                    Code = 10,
                    Name = "",
                    HourNormal = 0,
                    HourOT1 = 0,
                    HourOT2 = 0,
                    IsReadOnly = false
                });
                UnitOfWork.Add(new dbDept
                {
                    Code = 11,
                    Name = "",
                    HourNormal = 0,
                    HourOT1 = 0,
                    HourOT2 = 0,
                    IsReadOnly = false
                });
                UnitOfWork.Add(new dbDept
                {
                    Code = 12,
                    Name = "",
                    HourNormal = 0,
                    HourOT1 = 0,
                    HourOT2 = 0,
                    IsReadOnly = false
                });
                UnitOfWork.Add(new dbDept
                {
                    Code = 13,
                    Name = "",
                    HourNormal = 0,
                    HourOT1 = 0,
                    HourOT2 = 0,
                    IsReadOnly = false
                });
                UnitOfWork.Add(new dbDept
                {
                    Code = 14,
                    Name = "",
                    HourNormal = 0,
                    HourOT1 = 0,
                    HourOT2 = 0,
                    IsReadOnly = false
                });
                UnitOfWork.Add(new dbDept
                {
                    Code = 15,
                    Name = "",
                    HourNormal = 0,
                    HourOT1 = 0,
                    HourOT2 = 0,
                    IsReadOnly = false
                });
                UnitOfWork.Add(new dbDept
                {
                    Code = 16,
                    Name = "",
                    HourNormal = 0,
                    HourOT1 = 0,
                    HourOT2 = 0,
                    IsReadOnly = false
                });
                UnitOfWork.Add(new dbDept
                {
                    Code = 17,
                    Name = "",
                    HourNormal = 0,
                    HourOT1 = 0,
                    HourOT2 = 0,
                    IsReadOnly = false
                });
                UnitOfWork.Add(new dbDept
                {
                    Code = 18,
                    Name = "",
                    HourNormal = 0,
                    HourOT1 = 0,
                    HourOT2 = 0,
                    IsReadOnly = false
                });
                UnitOfWork.Add(new dbDept
                {
                    Code = 19,
                    Name = "",
                    HourNormal = 0,
                    HourOT1 = 0,
                    HourOT2 = 0,
                    IsReadOnly = false
                });
                UnitOfWork.Add(new dbDept
                {
                    Code = 20,
                    Name = "",
                    HourNormal = 0,
                    HourOT1 = 0,
                    HourOT2 = 0,
                    IsReadOnly = false
                });
                // Codes 21 to 23 close the seed set and are marked IsReadOnly. The view receives
                // this flag through ControlViewModel.
                UnitOfWork.Add(new dbDept
                {
                    Code = 21,
                    Name = "離職人員",
                    HourNormal = 0,
                    HourOT1 = 0,
                    HourOT2 = 0,
                    IsReadOnly = true
                });
                UnitOfWork.Add(new dbDept
                {
                    Code = 22,
                    Name = "退聯人員",
                    HourNormal = 0,
                    HourOT1 = 0,
                    HourOT2 = 0,
                    IsReadOnly = true
                });
                UnitOfWork.Add(new dbDept
                {
                    Code = 23,
                    Name = "填表量計算用",
                    HourNormal = 0,
                    HourOT1 = 0,
                    HourOT2 = 0,
                    IsReadOnly = true
                });
                // The adds are held by the unit of work until this call. If saving throws, nothing
                // after it runs and the action fails.
                UnitOfWork.SaveChanges();
                // Reading back from the store, instead of reusing the objects just added, gives
                // the view the saved rows with the same null-to-zero hour mapping as the first
                // query.
                deptList = UnitOfWork.dbDepts.Select(X => new DeptViewModel
                {
                    Name = X.Name,
                    HourNormal = (X.HourNormal == null ? 0 : (float)X.HourNormal),
                    HourOT1 = (X.HourOT1 == null ? 0 : (float)X.HourOT1),
                    HourOT2 = (X.HourOT2 == null ? 0 : (float)X.HourOT2),
                    Code = X.Code,
                    IsReadOnly = X.IsReadOnly
                }).ToList();
                // A separate counter starts at zero to index the re-read list. This loop fills the
                // still-empty Controls list, and unlike the first loop it does not copy DbEmployee
                // onto the wrapper.
                int k = 0;

                foreach (var d in deptList)
                {
                    dv.Controls.Add(new ControlViewModel
                    {
                        item = deptList.ElementAt(k),
                        Name = deptList.ElementAt(k).Name,
                        Code = deptList.ElementAt(k).Code,
                        IsReadOnly = deptList.ElementAt(k).IsReadOnly
                    });
                    k++;
                }
            }

            // TempData carries a message from an earlier request across a redirect. Reading it
            // here marks the entry for removal at the end of this request.
            ViewBag.Message = TempData["Message"];

            // The view is looked up by this relative path, so the name must match the view file
            // exactly as spelled.
            return View("Depart/DepartmnetList", dv);
        }
    }
}
