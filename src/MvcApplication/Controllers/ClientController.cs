/*
 * Serves the employee-facing pages of a time-and-attendance and internal mail system: a dashboard
 * with an employee tree, punch-in, pause and punch-out forms, accounting time lists and an
 * internal mailbox. Most actions first find the signed-in employee by matching dbEmployee.SCode to
 * User.Identity.Name. Page actions then fill ViewData CounterMail, DisableMail and CompanyName for
 * the shared layout. Time state comes from TimeLists: TimeListDetail reads the current status to
 * build a ClientTimeModel, and the form posts it back to ClockIn or Out, which check the employee
 * password with Membership before calling TimeLists. Kendo grid endpoints return JSON shaped by
 * ToDataSourceResult.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.Linq;
using System.Web.Mvc;
using System.Web.Security;
using Kendo.Mvc.UI;
using Mindscape.LightSpeed;
using MvcApplication.Component;
using MvcApplication.KendoUIViewModel;
using MvcApplication.Models;
using RENRIRA.Web45;
using RENRIRA.Web45.Code;
using RENRIRA.Web45.Code.Entity;
using Kendo.Mvc.Extensions;

namespace MvcApplication.Controllers
{
    //controllers for employee
    [System.Web.Mvc.Authorize]
    public class ClientController : MyController
    {
        /// <summary>
        /// First company row, read once per controller instance; it stays null when the company
        /// table is empty.
        /// </summary>
        readonly dbCompany _company;

        public ClientController()
        {
            // Counting first means FirstOrDefault runs only when at least one company exists, so
            // _company keeps its default null otherwise.
            int companyCount = UnitOfWork.dbCompanies.Count();
            if (companyCount > 0)
            {
                _company = UnitOfWork.dbCompanies.FirstOrDefault();
            }
        }


        //the name of the copmany that shown in the layout menu.
        //it is usually the same as the real company name, but it can be diferent.
        public string CompanyName
        {
            get
            {
                // Starts from the resource title and replaces it only with a caption that has
                // non-whitespace text. A caption of null or of spaces only (Trim gives "") keeps
                // the resource title. The company row is read again on each get rather than taken
                // from _company.
                string name = Messages.CompanyTitle;
                var company =
                    UnitOfWork.dbCompanies.FirstOrDefault();
                if (company != null)
                {
                    if (company.ClientCaption != null)
                    {
                        if (company.ClientCaption.Trim() != "")
                        {
                            name = company.ClientCaption;
                        }
                    }
                }
                return name;
            }
        }

        //this is the default page that appear after employee login
        //we provide some information to the view about the logged employee
        public ActionResult Index(int msg = 0)
        {
            // Finds the signed-in employee. A missing row or an administrator account is sent back
            // to Login, so the rest of the action can rely on loggedemp being a non-admin
            // employee.
            dbEmployee loggedemp =
                UnitOfWork.dbEmployees.FirstOrDefault(
                    x => x.SCode == User.Identity.Name);
            if (loggedemp == null || loggedemp.PermAdmin) return RedirectToAction("Login", "Account");

            // When the installation is not registered, a RegisteredDays value of 0 ends the
            // session. The forms cookie is removed before the redirect, so the user must sign in
            // again. Any other RegisteredDays value lets the page load.
            if (!MvcApplication.Helpers.HtmlHelpers.Registered())
            {
                if (RegisteredDays == 0)
                {
                    FormsAuthentication.SignOut();
                    return RedirectToAction("Login", "Account");
                }
            }

            // Names are joined with single spaces, so an empty middle name leaves two spaces
            // between the first and last name.
            ViewBag.Emplooyee = loggedemp.FirstName + " " + loggedemp.MiddleName + " " + loggedemp.LastName;

            //fill the list of the employee that should be shown in the employee tree
            IQueryable<dbEmployee> listemployees;
#pragma warning disable CS0618 // Type or member is obsolete
            // Convert.ToBoolean returns false for a missing setting. Without Dep_Employee, the
            // tree hides the INFORMATION pseudo-account and sorts by SCode. With "true", it lists
            // every non-admin employee unsorted, INFORMATION included. A value that is not a
            // boolean string throws FormatException.
            if (!Convert.ToBoolean(ConfigurationManager.AppSettings["Dep_Employee"]))
                listemployees =
                    UnitOfWork.dbEmployees.Where(x => x.SCode != "INFORMATION")
                        .Where(x => x.PermAdmin == false)
                        .OrderBy(x => x.SCode);
            else
                listemployees =
                    UnitOfWork.dbEmployees.Where(x => x.PermAdmin == false);
#pragma warning restore CS0618 // Type or member is obsolete

            List<EmployeeViewModel> employees = new List<EmployeeViewModel>();


            //add the employee from the list, to the view model
            foreach (var employee in listemployees)
            {
                // Runs one unread-mail count and one TimeLists status lookup per listed employee,
                // so the number of queries grows with the number of employees.
                int countmail =
                    UnitOfWork.dbMails.Where(x => x.Readed == false).Count(x => x.EmployeeTo == employee.SCode);
                EmployeeViewModel item = new EmployeeViewModel();
#pragma warning disable CS0618 // Type or member is obsolete
                item.Title = employee.Title;
#pragma warning restore CS0618 // Type or member is obsolete
                item.SCode = employee.SCode;
                item.FirstName = employee.FirstName;
                item.LastName = employee.LastName;
                item.MiddleName = employee.MiddleName;
                item.Active = employee.Active;
                item.DisableMail = employee.DisableMail;
                item.CounterMail = countmail;
                TimeLists.TimeStatus currentstatus = TimeLists.CheckLastTimeStatusPause(employee.SCode);
                item.EmployeeCurrentStatus = currentstatus;
                employees.Add(item);
            }
            // The logged employee's own unread count feeds the layout's mail badge through
            // ViewData.
            int counter =
                UnitOfWork.dbMails.Where(x => x.Readed == false).Count(x => x.EmployeeTo == loggedemp.SCode);
            //pass some data to the vie
            ViewData["CounterMail"] = counter;
            ViewData["DisableMail"] = loggedemp.DisableMail;
            // ClockIn redirects here with msg 1, and Out redirects with msg 2 after a punch-out.
            // Any other value, including the default 0, shows no message.
            if (msg == 1)
                ViewData["Message"] =
                    "سامانه دریچه به روز رسانی شده است. لطفا برای فعال سازی نسخه جدید از سیستم خارج شوید یا کلید  F5 را فشار دهید";
            else if (msg == 2) ViewData["Message"] = "خروج در ساعت کاری شما ثبت گردید";
            ViewData["CompanyName"] = CompanyName;

            // The tree entries and the caller's code reach the view together in ClientIndexModel.
            ClientIndexModel model = new ClientIndexModel();
            model.EmployeeViewModels = employees;
            model.EmployeeCode = loggedemp != null ? loggedemp.SCode : "";
            return View(model);

        }


        //Created for KendoUI


        //this function, feed the emplooyees tree, with the employee list, 
        //which has been asked from server
        public ActionResult EmployeeRead([DataSourceRequest]DataSourceRequest request)
        {
            // Filters to rows whose SCode equals the caller's name, so the grid only ever sees the
            // caller's own record. Paging, sorting and filtering from the Kendo request are then
            // applied by ToDataSourceResult.
            var data =
                UnitOfWork.dbEmployees.Where(x => x.SCode == User.Identity.Name).Select(x => x.CopyToEmployeeViewMode());
            return Json(data.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }



        //this function is used when the dialog of send mail is showed
        public ActionResult GetAllSenderTo([DataSourceRequest]DataSourceRequest request)
        {

            List<dbEmployee> listemployees;


            // Recipients leave out the INFORMATION pseudo-account and anyone whose DisableMail is
            // true. Administrators are not filtered out of this list.
            listemployees =
                UnitOfWork.dbEmployees.Where(x => x.SCode != "INFORMATION")
                    .Where(x => x.DisableMail != true)
                    .ToList();

            List<EmployeeViewModel> employees = new List<EmployeeViewModel>();



            foreach (var employee in listemployees)
            {
                // The display text packs the full name and the code: first A, middle B, last C and
                // code 7 give "A B C - 7". SCode is the value that SendMail later receives as To.
                EmployeeViewModel item = new EmployeeViewModel
                {
                    SCode = employee.SCode,
                    FirstName = (employee.FirstName + " " + employee.MiddleName + " " + employee.LastName + " - " + employee.SCode),
                };
                employees.Add(item);
            }

            var loggedemp =
                UnitOfWork.dbEmployees.FirstOrDefault(x => x.SCode == User.Identity.Name);
            // Mail administrators get one extra entry whose SCode is INFORMATION and whose Code is
            // -1. SendMail reads that SCode as a broadcast to all mail-enabled non-admin
            // employees.
            if (loggedemp.PermEmailAdmin)
            {
                EmployeeViewModel allitem = new EmployeeViewModel
                {
                    Code = -1,
                    SCode = "INFORMATION",
                    FirstName = "All employees"
                };
                employees.Add(allitem);
            }

            return Json(employees, JsonRequestBehavior.AllowGet);

        }


        public ActionResult Accoutingtime_Update([DataSourceRequest]DataSourceRequest request,
            AccountingTimesViewModel model)
        {
            // Wraps the posted row in a one-element array so ToDataSourceResult can return it,
            // with any ModelState errors, in the shape a Kendo grid expects after an update.
            // Nothing is written to the database in this action.
            var models = new[] { model };

            return Json(models.ToDataSourceResult(request, ModelState), JsonRequestBehavior.AllowGet);
        }
        public ActionResult Accoutingtime_Destroy([DataSourceRequest]DataSourceRequest request,
            AccountingTimesViewModel model)
        {

            // Returns only the ModelState errors, which is the reply shape a Kendo grid accepts
            // after a destroy request.
            return Json(ModelState.ToDataSourceResult(), JsonRequestBehavior.AllowGet);
        }

        //for reading all mails,showed in a grid
        public JsonResult GetMails([DataSourceRequest]DataSourceRequest request)
        {
            var loggedemp =
                UnitOfWork.dbEmployees.FirstOrDefault(x => x.SCode == User.Identity.Name);

            // Takes every mail addressed to the caller, read or unread.
            IQueryable<dbMail> mymails =
                UnitOfWork.dbMails.Where(x => x.EmployeeTo == loggedemp.SCode);


            // ToList loads the whole mailbox into memory before ToDataSourceResult, so the grid's
            // paging and filtering run on the list. This also lets FromName be filled in first.
            // The newest SendDate comes first unless the request sorts otherwise.
            var pagedmails = mymails
                .OrderByDescending(x => x.SendDate)
                .Select(x => x.CopyToMailViewModel())
                .ToList();

            foreach (var item in pagedmails)
            {
                // One employee lookup is made per mail. A sender code with no matching employee
                // gets an empty FromName instead of an error. For title T, names A B C, suffix S
                // and code 7, the format gives "T A B C S - 7".
                var sender = UnitOfWork.dbEmployees.FirstOrDefault(x => x.SCode == item.From);
                if (sender != null)
                {
                    item.FromName = String.Format("{0} {1} {2} {3} {4} - {5}" ,
                        sender.Title,sender.FirstName,sender.MiddleName,sender.LastName,sender.Suffix,sender.SCode);
                }
                else
                {
                    item.FromName = "";
                }
            }

            return Json(pagedmails.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        //showing mail box page

        public ActionResult ReadMailBoxList()
        {
            var loggedemp =
                UnitOfWork.dbEmployees.FirstOrDefault(x => x.SCode == User.Identity.Name);
            // Same guard chain as Index: missing or admin accounts go to Login, and an
            // unregistered installation with RegisteredDays 0 signs the user out.
            if (loggedemp == null || loggedemp.PermAdmin) return RedirectToAction("Login", "Account");
            if (!MvcApplication.Helpers.HtmlHelpers.Registered())
            {
                if (RegisteredDays == 0)
                {
                    FormsAuthentication.SignOut();
                    return RedirectToAction("Login", "Account");
                }
            }
            // Employees with mail disabled are sent to the dashboard instead of the mailbox.
            if (loggedemp.DisableMail)
            {
                return RedirectToAction("Index");
            }

            // An empty MailViewModel backs the MailBox view; this action loads no mails itself,
            // only the unread count.
            MailViewModel model = new MailViewModel();

            IQueryable<dbMail> mails =
                UnitOfWork.dbMails.Where(x => x.Readed == false).Where(x => x.EmployeeTo == loggedemp.SCode);
            ViewData["CounterMail"] = mails.Count();
            ViewData["DisableMail"] = loggedemp.DisableMail;
            ViewData["CompanyName"] = CompanyName;
            return View("MailBox", model);
        }

        //returns the information of a sender employee for viewin in the "To" box in send mail dialog
        public ActionResult GetSenderMail(string empCode)
        {

            // Looks the employee up by code and returns the same "title names suffix - code" text
            // that GetMails builds for FromName. The Json call has no AllowGet, so MVC rejects GET
            // requests and the caller must POST. An unknown code leaves emp null, and reading its
            // Title then throws NullReferenceException.
            var emp = UnitOfWork.dbEmployees.FirstOrDefault(x => x.SCode == empCode);
            return
                Json(new
                {
                    FirstName = String.Format("{0} {1} {2} {3} {4} - {5}",
                        emp.Title, emp.FirstName, emp.MiddleName, emp.LastName, emp.Suffix,emp.SCode)
                });

        }

        //reads and simulates the times of the employee that showed in his time watch
        public ActionResult ReadEmployeeTimes()
        {
            var loggedemp =
                UnitOfWork.dbEmployees.FirstOrDefault(x => x.SCode == User.Identity.Name);

            // Only the signed-in employee's records are read; admins and unknown users go to
            // Login.
            if (loggedemp == null || loggedemp.PermAdmin) return RedirectToAction("Login", "Account");
            var tlist = UnitOfWork.dbTimeLists.Where(x => x.EmployeeId == loggedemp.SCode);

            EmployeeViewModel model = new EmployeeViewModel
            {
                SCode = loggedemp.SCode,
                Active = loggedemp.Active,
                FirstName = loggedemp.FirstName,
                LastName = loggedemp.LastName,
                MiddleName = loggedemp.MiddleName,
                Suffix = loggedemp.Suffix
            };
            // Records are ordered newest DateIn first and converted with
            // CopyToAccountingTimesViewModel, the same projection GetAllAcountingTime uses.
            var accountingTimes = tlist
                .OrderByDescending(x => x.DateIn)
                .Select(x => x.CopyToAccountingTimesViewModel())
                .ToList();
            model.AccountingTimes = accountingTimes;

            int counter =
                UnitOfWork.dbMails.Where(x => x.Readed == false).Where(x => x.EmployeeTo == loggedemp.SCode).Count();
            ViewData["CounterMail"] = counter;
            ViewData["DisableMail"] = loggedemp.DisableMail;
            ViewData["CompanyName"] = CompanyName;
            return View("Reminder");
        }

        //get an employee because sombody wants to watch his accounting times
        public ActionResult GetAllAcountingTime()
        {
            var loggedemp =
                UnitOfWork.dbEmployees.FirstOrDefault(x => x.SCode == User.Identity.Name);

            // A missing or admin employee receives a redirect rather than JSON, so the calling
            // script must handle both kinds of reply.
            if (loggedemp == null || loggedemp.PermAdmin) return RedirectToAction("Login", "Account");
            var tlist = UnitOfWork.dbTimeLists.Where(x => x.EmployeeId == loggedemp.SCode);
            EmployeeViewModel model = new EmployeeViewModel
            {
                SCode = loggedemp.SCode,
                Active = loggedemp.Active,
                FirstName = loggedemp.FirstName,
                LastName = loggedemp.LastName,
                MiddleName = loggedemp.MiddleName,
                Suffix = loggedemp.Suffix
            };
            var accountingTimes = tlist

                .OrderByDescending(x => x.DateIn)
                .Select(x => x.CopyToAccountingTimesViewModel())
                .ToList();
            model.AccountingTimes = accountingTimes;
            ViewData["CompanyName"] = CompanyName;
            // Returns the employee and the list in one JSON object. sukces is the string "true",
            // not a boolean, and the times are at Emploooi.AccountingTimes.
            return Json(new { sukces = "true", Emploooi = model }, JsonRequestBehavior.AllowGet);
        }

        //this function create a partial view for manual timelist. It's responsble to filter the
        //accounting time list based on the date range selected .
        public ActionResult FilterAccountingTimeByDate([DataSourceRequest]DataSourceRequest request, string startDate, string endDate)
        {
            // No guard follows, so a caller without an employee row gets NullReferenceException at
            // the next use of loggedemp.
            var loggedemp =
                UnitOfWork.dbEmployees.FirstOrDefault(x => x.SCode == User.Identity.Name);

            //start collecting the data

            EmployeeViewModel employeeModel = new EmployeeViewModel
            {
                SCode = loggedemp.SCode,
                Active = loggedemp.Active,
                FirstName = loggedemp.FirstName,
                LastName = loggedemp.LastName,
                MiddleName = loggedemp.MiddleName,
                Suffix = loggedemp.Suffix
            };
            // /get the accounting times base on this time period
            List<AccountingTimesViewModel> accountingTimes = new List<AccountingTimesViewModel>();

            // All of the employee's records are read, newest first, and the date filter below runs
            // in memory. The database query does not use startDate or endDate.
            var times = UnitOfWork.dbTimeLists.Where(x => x.EmployeeId == loggedemp.SCode)
                  .OrderByDescending(x => x.DateIn);


            foreach (var current in times)
            {
                // A duration is computed only for closed records. An open record keeps time null
                // and shows an empty Time string.
                TimeSpan? time = null;

                if (current.DateOut != null)
                {
                    time = (current.DateOut - current.DateIn);

                }

                // Time adds whole days back into the hour count, so 1 day 2 h 5 min 9 s becomes
                // "26:5:9". Minutes and seconds are not zero-padded. DateIn is read with .Value,
                // so a record without DateIn throws.
                AccountingTimesViewModel accountingTime = new AccountingTimesViewModel
                {
                    Code = current.Code,
                    DateIn1 = current.DateIn.Value.ToString("yyyy/MM/dd HH:mm"),
                    DateOut1 = current.DateOut == null ? "" : current.DateOut.Value.ToString("yyyy/MM/dd HH:mm"),
                    Time =
                        time == null
                            ? ""
                            : (time.Value.Hours +
                               (time.Value.Days > 0 ? time.Value.Days * 24 : 0)) + ":" +
                              time.Value.Minutes + ":" + time.Value.Seconds,
                    ReasonIn = current.ReasonIn,
                    ReasonOut = current.ReasonOut,
                    DeptCode = current.DeptId,
                    Otor1 = current.Otor1,
                    Otor2 = current.Otor2,
                    Pause = current.Pause
                };
                // A closed record must lie fully inside the range: it starts on or after startDate
                // 00:00 and ends on or before endDate 23:59. An open record only needs its DateIn
                // in the range. The bounds are parsed with the server culture, so an exit at
                // 23:59:30 on endDate falls outside. An unparseable date throws FormatException.
                if (current.DateOut != null)
                {
                    if (current.DateIn >= DateTime.Parse(startDate + " 00:00")
                        && current.DateOut <= DateTime.Parse(endDate + " 23:59"))
                    {
                        accountingTimes.Add(accountingTime);
                    }
                }
                else if (current.DateIn >= DateTime.Parse(startDate + " 00:00")
                         && current.DateIn <= DateTime.Parse(endDate + " 23:59"))
                {
                    accountingTimes.Add(accountingTime);
                }

            }


            // Kendo paging and sorting apply to the already filtered list.
            return Json(accountingTimes.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }



        //responsble of saving the sended mail.
        [HttpPost]
        public ActionResult SendMail(MailViewModel mailViewModel)
        {
            if (ModelState.IsValid)
            {
                var loggedemp = UnitOfWork.dbEmployees.FirstOrDefault(x => x.SCode == User.Identity.Name);
                if (loggedemp == null || loggedemp.PermAdmin) return RedirectToAction("Login", "Account");
                if (!MvcApplication.Helpers.HtmlHelpers.Registered())
                {
                    if (RegisteredDays == 0)
                    {
                        FormsAuthentication.SignOut();
                        return RedirectToAction("Login", "Account");
                    }
                }
                // The sender is always the signed-in employee; nothing in the posted model changes
                // it.
                string employeefrom = loggedemp.SCode;
                if (mailViewModel.To == "INFORMATION")
                {
                    // Only a mail administrator is offered the broadcast (GetAllSenderTo).
                    if (!loggedemp.PermEmailAdmin) return RedirectToAction("ReadMailBoxList");
                    // Broadcast recipients are all employees who are neither administrators nor
                    // mail-disabled, the sender included. Each gets a dbMail row with the same
                    // subject and body and its own DateTime.Now.
                    List<dbEmployee> listemployee =
                        UnitOfWork.dbEmployees.Where(x => x.PermAdmin != true).Where(x => x.DisableMail != true).ToList();
                    foreach (dbEmployee recipient in listemployee)
                    {
                        dbMail mail = new dbMail
                        {
                            Subject = mailViewModel.Subject,
                            Body = mailViewModel.Body,
                            SendDate = DateTime.Now,
                            Readed = false,
                            EmployeeFrom = employeefrom,
                            EmployeeTo = recipient.SCode
                        };

                        // Each broadcast row is saved as soon as it is added, so a failure part
                        // way through leaves the earlier recipients' mails stored.
                        UnitOfWork.Add(mail);
                        UnitOfWork.SaveChanges();
                    }
                }
                else
                {
                    // A direct mail stores the posted To code as it is; the code is not checked
                    // against existing employees here.
                    dbMail mail = new dbMail
                    {
                        Subject = mailViewModel.Subject,
                        Body = mailViewModel.Body,
                        SendDate = DateTime.Now,
                        Readed = false,
                        EmployeeFrom = employeefrom,
                        EmployeeTo = mailViewModel.To,
                    };
                    UnitOfWork.Add(mail);
                }


                // Commits the single direct mail; after a broadcast, every row has already been
                // saved inside the loop.
                UnitOfWork.SaveChanges();
                return RedirectToAction("ReadMailBoxList");
            }
            // The error goes into ModelState, and the action then redirects to the mailbox just
            // like the success path.
            ModelState.AddModelError("", "خطا در ارسال پیام");
            return RedirectToAction("ReadMailBoxList");
        }

        //this fucntion shows the simple time punch and logout fucntionality.
        //all of the functionality for survey various time table scenarios 
        //are here.
        public ActionResult TimeList()
        {
            var loggedemp =
            UnitOfWork.dbEmployees.FirstOrDefault(x => x.SCode == User.Identity.Name);
            // Plain page: only the login guard and the layout ViewData are prepared here.
            if (loggedemp == null || loggedemp.PermAdmin) return RedirectToAction("Login", "Account");
            var mails = UnitOfWork.dbMails.Where(x => x.Readed == false).Where(x => x.EmployeeTo == loggedemp.SCode);
            ViewData["CounterMail"] = mails.Count();
            ViewData["DisableMail"] = loggedemp.DisableMail;
            ViewData["CompanyName"] = CompanyName;
            return View();

        }



        //lund time details
        public ActionResult TimeListDetail()
        {
            var loggedemp =
                UnitOfWork.dbEmployees.FirstOrDefault(x => x.SCode == User.Identity.Name);

            if (loggedemp == null || loggedemp.PermAdmin) return RedirectToAction("Login", "Account");
            if (!MvcApplication.Helpers.HtmlHelpers.Registered())
            {
                if (RegisteredDays == 0)
                {
                    FormsAuthentication.SignOut();
                    return RedirectToAction("Login", "Account");
                }
            }

            // Only the code, title and names are copied into this sub-model. ClockIn and Out later
            // read SCode and Pass from the posted ClientModel.
            EmployeeViewModel loggedempmodel = new EmployeeViewModel
            {
                SCode = loggedemp.SCode,
                Title = loggedemp.Title,
                FirstName = loggedemp.FirstName,
                LastName = loggedemp.LastName
            };
            
            ClientTimeModel model = new ClientTimeModel();



            // The last time status decides which form state is prepared. Off gets a punch-in model
            // with Dep0 as the default department and the current time. Working copies the open
            // record's department, pause flag, times and reasons for a punch-out. Lunching keeps
            // the record Id and department with the current time. Any other status leaves the
            // empty ClientTimeModel created above.
            TimeLists.TimeStatus currentstatus = TimeLists.CheckLastTimeStatusPause(loggedemp.SCode);
            if (currentstatus == TimeLists.TimeStatus.Off)
            {
                //punch in
                model = new ClientTimeModel
                {
                    DeptCode = loggedemp.Dep0,
                    EmployeeCode = loggedemp.SCode,
                    LoginTime = DateTime.Now,
                    Status = currentstatus,
                    ClientModel = loggedempmodel
                };
            }

            else if (currentstatus == TimeLists.TimeStatus.Working)
            {
                // GetCurrentTimeListOfEmployee supplies the open record. Convert.ToInt32 maps a
                // null DeptId to 0, and TimeListCode holds the record Id as text.
                dbTimeList lastactivetimelist = TimeLists.GetCurrentTimeListOfEmployee(loggedemp.SCode);

                //logout
                model = new ClientTimeModel
                {
                    DeptCode = Convert.ToInt32(lastactivetimelist.DeptId),
                    EmployeeCode = loggedemp.SCode,
                    IsPaused = lastactivetimelist.Pause,
                    LoginTime = lastactivetimelist.DateIn,
                    Logoutime = lastactivetimelist.DateOut,
                    ReasonIn = lastactivetimelist.ReasonIn,
                    ReasonOut = lastactivetimelist.ReasonOut,
                    TimeListCode = "" + lastactivetimelist.Id,
                    Status = currentstatus,
                    ClientModel = loggedempmodel
                };
            }
            else if (currentstatus == TimeLists.TimeStatus.Lunching)
            {
                dbTimeList lastactivetimelist = TimeLists.GetCurrentTimeListOfEmployee(loggedemp.SCode);

                model = new ClientTimeModel
                {
                    TimeListCode = "" + lastactivetimelist.Id,
                    DeptCode = Convert.ToInt32(lastactivetimelist.DeptId),
                    EmployeeCode = loggedemp.SCode,
                    LoginTime = DateTime.Now,
                    Status = currentstatus,
                    ClientModel = loggedempmodel
                };
            }


            // The employee's five department slots are matched against named departments. Empty or
            // unknown codes drop out, a code repeated in several slots appears once, and the
            // result is sorted by name. For example, slots 4, 0, 0, 9, 0 with departments 4 and 9
            // named give two options, unless a named department also has code 0.
            int[] deptIds = { loggedemp.Dep0, loggedemp.Dep1, loggedemp.Dep2, loggedemp.Dep3, loggedemp.Dep4 };
           
            IQueryable<dbDept> namedDepts = UnitOfWork.dbDepts.Where(x => x.Name != "");
            IQueryable<dbDept> employeeDepts = namedDepts.Where(x => deptIds.Contains(x.Code));
            var orderedDepts = employeeDepts.OrderBy(x => x.Name);

            List<dbDept> departments = orderedDepts.ToList();

            // Values use the invariant culture so the posted DeptCode binds back to an int; no
            // entry is preselected.
            List<SelectListItem> deptItems =
                departments.Select(x => new SelectListItem
                {
                    Text = x.Name,
                    Value = x.Code.ToString(CultureInfo.InvariantCulture),
                    Selected = false
                }).ToList();
            model.ListDeptCode = deptItems;

            //Mailbox query
            IQueryable<dbMail> mails =
                UnitOfWork.dbMails.Where(x => x.Readed == false).Where(x => x.EmployeeTo == loggedemp.SCode);
            ViewData["CounterMail"] = mails.Count();
            ViewData["DisableMail"] = loggedemp.DisableMail;
            ViewData["CompanyName"] = CompanyName;
           

            return View(model);
        }

        //here we are, time punch incomming
        [HttpPost]
        public ActionResult ClockIn(ClientTimeModel newmodel)
        {
            DateTime time = DateTime.Parse(newmodel.datetime);
            DateTime correcttime = new DateTime();
            DateTime parsedatetime;
            // correcttime keeps the default DateTime value unless the posted text parses. The
            // client-supplied time, not the server clock, is what TimeLists records.
            bool parsed = DateTime.TryParse(newmodel.datetime, out parsedatetime);
            if (parsed)
            {
                correcttime = DateTime.Parse(newmodel.datetime);
            }

            // Credentials come from the form's ClientModel rather than the session, so each punch
            // needs the employee's password. Only a correct password with a DeptCode above 0
            // records the punch; anything else falls through to the password error.
            var passwordCorrect = Membership.ValidateUser(newmodel.ClientModel.SCode, newmodel.ClientModel.Pass);
            //if the password for the logged device is correct then
            if (passwordCorrect)
            {
                if (newmodel.DeptCode > 0)
                {
                    //time punchin
                    TimeLists.PunchIn(newmodel.ClientModel.SCode, correcttime, newmodel.ReasonIn, newmodel.DeptCode);
                    // The audit log entry uses the signed-in account from User.Identity.Name,
                    // which can differ from the code that was punched.
                    var loggedemp =
                        UnitOfWork.dbEmployees.FirstOrDefault(x => x.SCode == User.Identity.Name);

                    dbLog log = Logs.Create(loggedemp.SCode, "کارکرد    " + loggedemp.SCode + " "
                                                   + loggedemp.FirstName + " "
                                                   + loggedemp.MiddleName + " "
                                                            + loggedemp.LastName
                                                   + " با بخش    " + newmodel.DeptCode, loggedemp.SCode, "فرم کارکرد", Request);
                    // msg 1 makes Index show its first notice.
                    return RedirectToAction("Index", new { @msg = 1 });
                }
            }
            ModelState.AddModelError("", "پسورد اشتباه");
            // The employee's numeric Code goes along as msgErr in the query string.
            return RedirectToAction("TimeListDetail",
                new { @msgErr = newmodel.ClientModel.Code });
        }

        //this function handles the loguot, break and pasue functionality
        [HttpPost]
        public ActionResult Out(ClientTimeModel ctm, string command)
        {
            DateTime time = DateTime.Parse(ctm.datetime);
            DateTime correcttime = new DateTime();
            DateTime parsedatetime;
            bool parsed = DateTime.TryParse(ctm.datetime, out parsedatetime);
            if (parsed)
            {
                correcttime = DateTime.Parse(ctm.datetime);
            }

            // Records whether this request ended the work session, so the redirect can carry msg 2
            // to Index.
            bool punchedOut = false;

            //the logged device checking for the password
            var isloggedindevice = Membership.ValidateUser(ctm.ClientModel.SCode, ctm.ClientModel.Pass);

            //if the password is correct then
            if (isloggedindevice)
            {
                //pause
                if (command == "Pause")
                {
                    //pause functionality
                    TimeLists.Pause(ctm.ClientModel.SCode, correcttime, ctm.ReasonOut);
                }
                //exit
                if (command == "out")
                {
                    // command is compared case-sensitively: "Pause" pauses and "out" punches out.
                    // Any other value records nothing in TimeLists but still writes a log and
                    // redirects to Index.
                    punchedOut = true;
                    TimeLists.PunchOut(ctm.ClientModel.SCode, correcttime, ctm.ReasonOut);
                }

                var loggedemp =
                    UnitOfWork.dbEmployees.FirstOrDefault(x => x.SCode == User.Identity.Name);


                // The log label depends only on whether command is "Pause"; every other command
                // gets the second label.
                dbLog log = Logs.Create(loggedemp.SCode, "" + (command == "Pause" ? "استراحت" : "ترک کار") + "    " + loggedemp.SCode + " "
                                               + loggedemp.FirstName + " "
                                               + loggedemp.MiddleName + " "
                                                        + loggedemp.LastName
                                               + " با بخش    " + ctm.DeptCode, loggedemp.SCode, "فرم کارکرد", Request);
                if (punchedOut)
                {
                    return RedirectToAction("Index", new { @msg = 2 });
                }
                else
                {
                    return RedirectToAction("Index");
                }
               
            }
            ModelState.AddModelError("", "پسورد اشتباه");
            {
                return RedirectToAction("TimeListDetail",
                    new { @msgErr = ctm.ClientModel.Code });
            }
        }

        //changing the password
        public ActionResult ChangePassword()
        {
            ChangePasswordModel model = new ChangePasswordModel
            {
                employee = UnitOfWork.dbEmployees.FirstOrDefault(x => x.SCode == User.Identity.Name)
            };
                // The employee row is loaded a second time, here for the layout's mail count and
                // DisableMail flag.
                var loggedemp =
                UnitOfWork.dbEmployees.FirstOrDefault(x => x.SCode == User.Identity.Name);
            IQueryable<dbMail> mails =
                UnitOfWork.dbMails.Where(x => x.Readed == false).Where(x => x.EmployeeTo == loggedemp.SCode);
            ViewData["CounterMail"] = mails.Count();
            ViewData["DisableMail"] = loggedemp.DisableMail;
            ViewData["CompanyName"] = CompanyName;
            return View("ChangePassword", model);
        }

        //changing the pass word post handles the password changing
        [HttpPost]
        public ActionResult ChangePasswordPost(ChangePasswordModel model)
        {
            if (ModelState.IsValid)
            {
                //here is the password change functionallity
                bool changepasswordsucceeded = false;
                try
                {
                    // Passing true marks the user as online in the membership store.
                    // ChangePassword returns false when the old password is wrong. Exceptions from
                    // the provider, such as a new password it rejects, are also treated as
                    // failure.
                    MembershipUser currentUser = Membership.GetUser(User.Identity.Name, true /* userIsOnline */);
                    if (currentUser != null)
                        changepasswordsucceeded = currentUser.ChangePassword(model.OldPassword, model.NewPassword);
                }

                catch (Exception)
                {
                    changepasswordsucceeded = false;
                }

                if (changepasswordsucceeded)
                {
                    var employee =
                        UnitOfWork.dbEmployees.FirstOrDefault(x => x.SCode == User.Identity.Name);
                    //write log
                    string action = StaticVariable.AdministratorChangePasswordAction;

                    // A successful change is logged under the employee's own code with a fixed
                    // action text. The browser is then redirected, so a refresh does not post the
                    // form again.
                    dbLog log = Logs.Create(employee.SCode, action, employee.SCode, "تغییر رمز عبور", Request);

                    return RedirectToAction("ChangePasswordSuccess");
                }
                // Reached only when the model is valid but the change failed; an invalid model
                // skips straight to re-rendering with its binding errors.
                ModelState.AddModelError("", "رمز عبور قبلی نادرست است");
            }
            // The employee is reloaded into the model before the form is shown again, along with
            // the layout data.
            model.employee =
                UnitOfWork.dbEmployees.FirstOrDefault(
                    x => x.SCode == User.Identity.Name);
            var emp =
                UnitOfWork.dbEmployees.FirstOrDefault(
                    x => x.SCode == User.Identity.Name);
            ViewData["CompanyName"] = CompanyName;
            IQueryable<dbMail> mails =
                UnitOfWork.dbMails.Where(x => x.Readed == false).Where(x => x.EmployeeTo == emp.SCode);
            ViewData["CounterMail"] = mails.Count();
            ViewData["DisableMail"] = emp.DisableMail;
            return View("ChangePassword", model);
        }

        //after sucessfull password cahnge, this view is showed
        public ActionResult ChangePasswordSuccess()
        {
            // Loads the same data as the ChangePassword page so the layout can show the mail badge
            // and company name.
            ChangePasswordModel model = new ChangePasswordModel
            {
                employee = UnitOfWork.dbEmployees.FirstOrDefault(
                        x => x.SCode == User.Identity.Name)
            };
                var emp =
                UnitOfWork.dbEmployees.FirstOrDefault(
                    x => x.SCode == User.Identity.Name);
            IQueryable<dbMail> mails =
                UnitOfWork.dbMails.Where(x => x.Readed == false).Where(x => x.EmployeeTo == emp.SCode);
            ViewData["CounterMail"] = mails.Count();
            ViewData["DisableMail"] = emp.DisableMail;
            ViewData["CompanyName"] = CompanyName;
            return View();
        }

        //an employee can ask for getin the total number of emplooyees. It happens in index page 
        //in overview section.
        public ActionResult EmployeesTotalRead()
        {
            // Counts non-admin employees, leaving out the INFORMATION pseudo-account, and returns
            // the result as {sum: n}.
            var allEmployees = UnitOfWork.dbEmployees.Where(x => x.SCode != "INFORMATION")
                .Where(x => x.PermAdmin == false);


            return Json(new { sum = allEmployees.Count() }, JsonRequestBehavior.AllowGet);
        }
       
        #region Generat list of EmployeeIndexModel


        //this function is created for generating employee list for index page

        public ActionResult IndexEmployeeRead(int CardSort, int SearchType,string Search )
        {
            IQueryable<dbEmployee> listemployees;
#pragma warning disable CS0618 // Type or member is obsolete
            // With Dep_Employee true, the list starts from every employee, administrators and
            // INFORMATION included; otherwise both are excluded. Search and sort then work the
            // same way in both branches.
            if (Convert.ToBoolean(ConfigurationManager.AppSettings["Dep_Employee"]))
            {
                listemployees = UnitOfWork.dbEmployees;

                if (!string.IsNullOrEmpty(Search))
                {
                    // SearchType 1 matches last name, 2 first name and 3 SCode, each as a
                    // substring; with type 3, Search "12" matches codes containing 12. Any other
                    // type, or an empty Search, leaves the list unfiltered.
                    switch (SearchType)
                    {
                        case 2:
                            listemployees =
                                listemployees.Where(
                                    x => x.FirstName.Contains(Search));
                            break;
                        case 1:
                            listemployees =
                                listemployees.Where(
                                    x => x.LastName.Contains(Search));
                            break;

                        case 3:
                            listemployees =
                                listemployees.Where(
                                    x => x.SCode.Contains(Search));
                            break;
                    }

                }
                // CardSort 1 orders by code, 2 by first then last name, and 3 by last then first
                // name, each using the remaining fields as tie-breakers. Other values keep the
                // order the store returns.
                switch (CardSort)
                {
                    case 1:
                        listemployees = listemployees.OrderBy(x => x.SCode).ThenBy(x => x.FirstName).ThenBy(x => x.LastName);
                        break;

                    case 2:
                        listemployees = listemployees.OrderBy(x => x.FirstName).ThenBy(x => x.LastName).ThenBy(x => x.SCode);
                        break;
                    case 3:
                        listemployees = listemployees.OrderBy(x => x.LastName).ThenBy(x => x.FirstName).ThenBy(x => x.SCode);
                        break;
                }

                List<EmployeeViewModel> employees = new List<EmployeeViewModel>();
                // Each entry gets its unread mail count and its time status through one query
                // each, as in Index.
                foreach (var employee in listemployees)
                {
                    int countmail =
                        UnitOfWork.dbMails.Where(x => x.Readed == false).Count(x => x.EmployeeTo == employee.SCode);
                    EmployeeViewModel item = new EmployeeViewModel();
                    item.Title = employee.Title;
                    item.SCode = employee.SCode;
                    item.FirstName = employee.FirstName;
                    item.LastName = employee.LastName;
                    item.MiddleName = employee.MiddleName;
                    item.Active = employee.Active;
                    item.DisableMail = employee.DisableMail;
                    item.CounterMail = countmail;
                    TimeLists.TimeStatus currentstatus = TimeLists.CheckLastTimeStatusPause(employee.SCode);
                    item.EmployeeCurrentStatus = currentstatus;
                    employees.Add(item);
                }
                return Json(employees, JsonRequestBehavior.AllowGet);
            }
            else
            {
                // Leaves out the INFORMATION pseudo-account and administrators before searching.
                listemployees = UnitOfWork.dbEmployees.Where(x => x.SCode != "INFORMATION")
                    .Where(x => x.PermAdmin != true);
                if (!string.IsNullOrEmpty(Search))
                {
                    switch (SearchType)
                    {
                        case 2:
                            listemployees =
                                listemployees.Where(
                                    x => x.FirstName.Contains(Search));
                            break;

                        case 1:
                            listemployees =
                                listemployees.Where(
                                    x => x.LastName.Contains(Search));
                            break;

                        case 3:

                            listemployees =
                                listemployees.Where(
                                    x =>x.SCode.Contains(Search));
                            break;
                    }


                }
                switch (CardSort)
                {
                    case 1:
                        listemployees = listemployees.OrderBy(x => x.SCode).ThenBy(x => x.FirstName).ThenBy(x => x.LastName);
                        break;

                    case 2:
                        listemployees = listemployees.OrderBy(x => x.FirstName).ThenBy(x => x.LastName).ThenBy(x => x.SCode);
                        break;
                    case 3:
                        listemployees = listemployees.OrderBy(x => x.LastName).ThenBy(x => x.FirstName).ThenBy(x => x.SCode);
                        break;
                }
                List<EmployeeViewModel> employees = new List<EmployeeViewModel>();
                // Same projection as the other branch and as Index, so callers get identical
                // entries whichever setting is active.
                foreach (var employee in listemployees)
                {
                    int countmail =
                        UnitOfWork.dbMails.Where(x => x.Readed == false).Count(x => x.EmployeeTo == employee.SCode);
                    EmployeeViewModel item = new EmployeeViewModel();
                    item.Title = employee.Title;
                    item.SCode = employee.SCode;
                    item.FirstName = employee.FirstName;
                    item.LastName = employee.LastName;
                    item.MiddleName = employee.MiddleName;
                    item.Active = employee.Active;
                    item.DisableMail = employee.DisableMail;
                    item.CounterMail = countmail;
                    TimeLists.TimeStatus currentstatus = TimeLists.CheckLastTimeStatusPause(employee.SCode);
                    item.EmployeeCurrentStatus = currentstatus;
                    employees.Add(item);
                }

                return Json(employees, JsonRequestBehavior.AllowGet);
            }
#pragma warning restore CS0618 // Type or member is obsolete
        }
        #endregion

        /// <summary>
        /// Holds a list of mails and an employee code; the constructor starts Listmails as an empty
        /// list, so it is not null after construction.
        /// </summary>
        public class MailboxModel
        {
            public MailboxModel()
            {
                Listmails = new List<MailViewModel>();
            }

            public List<MailViewModel> Listmails { get; set; }
            public int EmployeeCode { get; set; }
        }

        /// <summary>
        /// Carries time-punch state between TimeListDetail and the ClockIn and Out posts. datetime
        /// holds the client's punch time as text, ClientModel carries SCode and Pass for Membership
        /// validation, and DeptCode picks a department from ListDeptCode.
        /// </summary>
        public class ClientTimeModel
        {
            public string EmployeeCode { get; set; }
            /// <summary>
            /// Id of the open time record as text; TimeListDetail leaves it null for a punch-in.
            /// </summary>
            public string TimeListCode { get; set; }
            public bool IsPaused { get; set; }
            public TimeLists.TimeStatus Status { get; set; }
            public DateTime? LoginTime { get; set; }
            public DateTime? Logoutime { get; set; }
            /// <summary>
            /// ClockIn and Out parse this text into the time they pass to TimeLists.
            /// </summary>
            public string datetime { get; set; }
            public string ReasonIn { get; set; }
            public string ReasonOut { get; set; }
            public int DeptCode { get; set; }
            public List<SelectListItem> ListDeptCode { get; set; }
            public EmployeeViewModel ClientModel { get; set; }
        }
    }
}
