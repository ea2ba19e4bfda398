/*
 * Serves admin pages for the single company record, the log list and the database reset page, plus
 * two report redirects. Company, Logs and ResetDatabase share one gate. It finds the employee
 * whose SCode equals the signed-in user name, redirects when that employee is missing or lacks
 * PermAdmin, and signs out when Registered() is false and RegisteredDays is zero. Company loads
 * the company row with Code 1 into a view model. CompanyUpdate writes posted values back, creating
 * the row if absent, and leaves a status message in TempData that both actions copy into
 * ViewBag.Result. Log deletion goes through Logs.DeleteAllLog and Logs.DeleteLog.
 */
namespace MvcApplication.Controllers
{
    using System;
    using System.Linq;
    using System.Web.Mvc;
    using System.Web.Security;
    using App.Models;
    using MvcApplication.Component;
    using MvcApplication.KendoUIViewModel;
    using RENRIRA.Web45;
    using RENRIRA.Web45.Code.Entity;

    public partial class AdminController : MyController
    {
        [Authorize(Roles = "admin")]
        public ActionResult Company()
        {
			// The role check in the attribute is not enough on its own; the matching employee row
			// must also have PermAdmin set.
			var l_employee = this.UnitOfWork.dbEmployees.FirstOrDefault(w => w.SCode == this.User.Identity.Name);
            // The null test comes first so PermAdmin is only read on an existing row; a missing
            // employee and a non-admin get the same redirect.
            if (l_employee == null || !l_employee.PermAdmin)
            {
                return this.RedirectToAction(StringTable.Get(8554), StringTable.Get(4951));
            }

            // Sign-out happens only when both conditions hold; an unregistered install with
            // RegisteredDays other than zero passes through.
            if (!global::MvcApplication.Helpers.HtmlHelpers.Registered())
            {
                if (RegisteredDays == 0)
                {
                    FormsAuthentication.SignOut();
                    return this.RedirectToAction(StringTable.Get(4876), StringTable.Get(4951));
                }
            }
            
            // The same separator goes between each part, so an empty middle name still leaves two
            // separators side by side.
            ViewBag.Name = l_employee.FirstName + StringTable.Get(5169) + l_employee.MiddleName + StringTable.Get(5169) + l_employee.LastName;

            // Only the row with Code 1 is read, so the page edits one company record.
            var l_company = this.UnitOfWork.dbCompanies.FirstOrDefault(w => w.Code == 1);
            var viewModel = new CompanyViewModel();
            // With no row yet, every text field gets an empty string so the view gets a full
            // model, and Code stays 1 so a later CompanyUpdate creates that row.
            if(l_company == null){
                viewModel.Code = 1;
                viewModel.Name = "";
                viewModel.TradeName = "";
                viewModel.Address1 = "";
                viewModel.Address2 = "";
                viewModel.State = "";
                viewModel.City = "";
                viewModel.ClientCaption = "";
                viewModel.FederalTax = "";
                viewModel.LocalTax = "";
                viewModel.StateTax = "";
                viewModel.Fax1 = "";
                viewModel.Fax2 = "";
                viewModel.Tel1 = "";
                viewModel.Tel2 = "";
                viewModel.Website = "";
                viewModel.Zip = "";
                viewModel.Email = "";
            }
            else
            {
                viewModel.Code = 1;
                viewModel.Name = l_company.CompanyName;
                viewModel.TradeName = l_company.TradeName;
                viewModel.Address1 = l_company.Address1;
                viewModel.Address2 = l_company.Address2;
                viewModel.State = l_company.State;
                viewModel.City = l_company.City;
                viewModel.ClientCaption = l_company.ClientCaption;
                viewModel.FederalTax = l_company.FederalTax;
                viewModel.LocalTax = l_company.LocalTax;
                viewModel.StateTax = l_company.StateTax;
                viewModel.Fax1 = l_company.Fax1;
                viewModel.Fax2 = l_company.Fax2;
                viewModel.Tel1 = l_company.Tel1;
                viewModel.Tel2 = l_company.Tel2;
                viewModel.Website = l_company.Website;
                viewModel.Zip = l_company.Zip;
                viewModel.Email = l_company.Email;
            }

            // This picks up the message CompanyUpdate stored; MVC TempData is marked for removal
            // once read, so the message shows on one request.
            ViewBag.Result = TempData[StringTable.Get(9739)];

            return View(viewModel); 
        }
        
        [Authorize(Roles = "admin")]
        [HttpPost]
        public ActionResult CompanyUpdate(CompanyViewModel companyViewModel)
        {
            // A null model or failed validation skips the save, but the method still goes on to
            // the log call and re-renders the posted values.
            if (companyViewModel != null)
            {
                if (this.ModelState.IsValid)
                {
                    // The row is found by the posted Code, and both branches below then set Code
                    // to 1.
                    dbCompany l_Company = this.UnitOfWork.dbCompanies.FirstOrDefault(w => w.Code == companyViewModel.Code);

                    if (l_Company != null)
                    {
                        l_Company.Code = 1;
                        l_Company.CompanyName = companyViewModel.Name;
                        l_Company.TradeName = companyViewModel.TradeName;
                        l_Company.Address1 = companyViewModel.Address1;
                        l_Company.Address2 = companyViewModel.Address2;
                        l_Company.State = companyViewModel.State;
                        l_Company.City = companyViewModel.City;
                        l_Company.Zip = companyViewModel.Zip;
                        l_Company.Tel1 = companyViewModel.Tel1;
                        l_Company.Tel2 = companyViewModel.Tel2;
                        l_Company.Fax1 = companyViewModel.Fax1;
                        l_Company.Fax2 = companyViewModel.Fax2;
                        l_Company.Website = companyViewModel.Website;
                        l_Company.Email = companyViewModel.Email;
                        l_Company.FederalTax = companyViewModel.FederalTax;
                        l_Company.StateTax = companyViewModel.StateTax;
                        l_Company.LocalTax = companyViewModel.LocalTax;
                        l_Company.ClientCaption = companyViewModel.ClientCaption;
                    }
                    else
                    {
                        // When no row matched, a new one is built from the same fields and added
                        // to the unit of work, so the single SaveChanges below persists either
                        // path.
                        l_Company = new dbCompany { Code = 1,
                            CompanyName = companyViewModel.Name,
                            TradeName = companyViewModel.TradeName,
                            Address1 = companyViewModel.Address1,
                            Address2 = companyViewModel.Address2,
                            State = companyViewModel.State,
                            City = companyViewModel.City,
                            Zip = companyViewModel.Zip,
                            Tel1 = companyViewModel.Tel1,
                            Tel2 = companyViewModel.Tel2,
                            Fax1 = companyViewModel.Fax1,
                            Fax2 = companyViewModel.Fax2,
                            Website = companyViewModel.Website,
                            Email = companyViewModel.Email,
                            FederalTax = companyViewModel.FederalTax,
                            StateTax = companyViewModel.StateTax,
                            LocalTax = companyViewModel.LocalTax,
                            ClientCaption = companyViewModel.ClientCaption
                        };
                        this.UnitOfWork.Add(l_Company);
                    }

                    this.UnitOfWork.SaveChanges();

                    // The success message is set only after SaveChanges returns, so a thrown save
                    // leaves no message.
                    TempData[StringTable.Get(9739)] = StringTable.Get(10752);
                }
            }
            var l_employee = this.UnitOfWork.dbEmployees.FirstOrDefault(w => w.SCode == this.User.Identity.Name);
            var l_admin = StaticVariable.AdministratorRemoveAllLogAction;
            // Logs.Create is called with the employee's SCode in two argument positions and the
            // current request; this runs whether or not a save took place.
            dbLog l_log = RENRIRA.Web45.Code.Entity.Logs.Create(l_employee.SCode, StringTable.Get(10803), 
                l_employee.SCode, StringTable.Get(10832), 
                Request);

            // TempData is read back in the same request, so a message set just above shows at
            // once; a skipped save shows whatever TempData already held.
            ViewBag.Result = TempData[StringTable.Get(9739)];
            // The named view is rendered directly rather than redirecting, so the form shows the
            // values exactly as posted.
            return View(StringTable.Get(10857), companyViewModel);
        }

        [Authorize(Roles = "admin")]
        public ActionResult Logs()
        {
            var l_employee = this.UnitOfWork.dbEmployees.FirstOrDefault(w => w.SCode == this.User.Identity.Name);
            if (l_employee == null || !l_employee.PermAdmin)
            {
                return this.RedirectToAction(StringTable.Get(8554), StringTable.Get(4951));
            }

            if (!global::MvcApplication.Helpers.HtmlHelpers.Registered())
            {
                if (RegisteredDays == 0)
                {
                    FormsAuthentication.SignOut();
                    return this.RedirectToAction(StringTable.Get(4876), StringTable.Get(4951));
                }
            }

            // Unlike Company, this sets no ViewBag.Name before rendering.
            return View(StringTable.Get(10872));
        }

        [ValidateAntiForgeryToken]
        [HttpPost]
        public ActionResult RemoveAllLog()
        {
            // Every log is deleted first, and only then is the employee looked up and Logs.Create
            // called for the removal.
            RENRIRA.Web45.Code.Entity.Logs.DeleteAllLog();
            var l_employee = this.UnitOfWork.dbEmployees.FirstOrDefault(w => w.SCode == this.User.Identity.Name);
            var l_admin = StaticVariable.AdministratorRemoveAllLogAction;

            dbLog l_log = RENRIRA.Web45.Code.Entity.Logs.Create(l_employee.SCode, StringTable.Get(10881), 
                l_employee.SCode, StringTable.Get(10912), 
                Request);

            // After deletion the browser is sent back to the action named by the string table.
            return RedirectToAction(StringTable.Get(10872));
        }

        [ValidateAntiForgeryToken]
        [HttpPost]
        public ActionResult RemoveLog(string logCode)
        {
            // DeleteLog's result is turned into status 1 for true and 0 for false in the JSON
            // body.
            Boolean result = RENRIRA.Web45.Code.Entity.Logs.DeleteLog(logCode);

            return Json(new { status = result ? 1 : 0 },
                JsonRequestBehavior.AllowGet);
        }

        [Authorize(Roles = "admin")]
        public ActionResult Reports()
        {
            // Reports and report below both redirect to the same string-table action.
            return RedirectToAction(StringTable.Get(9930));
        }

        public ActionResult report()
        {
            return RedirectToAction(StringTable.Get(9930));
        }

        public ActionResult ResetDatabase()
        {
            // The same employee and registration gate as Company.
            var l_employee = this.UnitOfWork.dbEmployees.FirstOrDefault(w => w.SCode == this.User.Identity.Name);
            if (l_employee == null || !l_employee.PermAdmin)
            {
                return this.RedirectToAction(StringTable.Get(8554), StringTable.Get(4951));
            }

            if (!global::MvcApplication.Helpers.HtmlHelpers.Registered())
            {
                if (RegisteredDays == 0)
                {
                    FormsAuthentication.SignOut();
                    return this.RedirectToAction(StringTable.Get(4876), StringTable.Get(4951));
                }
            }

            ViewBag.Name = l_employee.FirstName + StringTable.Get(5169) + l_employee.MiddleName + StringTable.Get(5169) + l_employee.LastName;

            // This action only renders the named view with the employee's name; no reset is
            // performed here.
            return View(StringTable.Get(10941));
        }
	}
}
