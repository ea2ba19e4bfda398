/*
 * Admin actions for bulk overtime settings, the activity log grid, two stored dates and restoring
 * data from an uploaded zip. All actions sit behind the class-level admin role; the overtime
 * action also requires the signed-in user's employee row to have PermAdmin. The two date actions
 * share one XML file under App_Data, and each rewrites the whole file while carrying over the
 * other date. A restore runs in a fixed order: check that the zip opens, delete existing rows,
 * extract entries into a time-stamped folder, import five CSV files through
 * RestoreDataSetFromCsv1, then delete the folder and the zip.
 */
using Ionic.Zip;
using MvcApplication.KendoUIViewModel;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.IO;
using System.Linq;
using System.Transactions;
using System.Web;
using System.Web.Security;
using System.Xml;
using RENRIRA.Web45;
using RENRIRA.Web45.Code.Entity;
using MvcApplication.Models;
using System.Linq.Expressions;
using System.Web.UI;

using System.Web.Mvc;
using Kendo.Mvc.Extensions;

using Kendo.Mvc.UI;
using Mindscape.LightSpeed;


namespace MvcApplication.Controllers
{
    [Authorize(Roles = "admin")]
    [Authorize]
    public partial class AdminController : MyController
    {

        /// <summary>
        /// Copies one posted set of overtime rules onto every employee except SCode "1", replacing
        /// each employee's own values; the POST must carry a valid anti-forgery token.
        /// </summary>
        [ValidateAntiForgeryToken]
        [HttpPost]
        public ActionResult ApplyOverTimeCalForAllEmployees(OverTimeCal _OverTimeCal)
        {
            // The login name is matched against SCode, so an admin-role user with no employee row,
            // or one without PermAdmin, is redirected to the login page instead of getting JSON.
            dbEmployee userEmployee = UnitOfWork.dbEmployees.FirstOrDefault(d => d.SCode == User.Identity.Name);
            //Check If User is Running a program that has right PERMADMIN  Privilege
            if (userEmployee == null || (!userEmployee.PermAdmin))
            {
                return RedirectToAction("Login", "Account");
            }

            // SCode "1" is left out here; RestoreDbFromFile also never deletes that row.
            var employees = (from i in UnitOfWork.dbEmployees where i.SCode != "1" select i);
            foreach (var employee in employees)
            {

                // Convert.ToInt32 drops any fraction before the conversion to decimal, so 7.5 hours
                // becomes 7.
                employee.OvertimeCalc = Convert.ToInt32(_OverTimeCal.OvertimeCalc);
                // Every field is overwritten from the model, with no per-employee exceptions.
                employee.BPayDailyOvertime1 = Convert.ToBoolean(_OverTimeCal.BPayDailyOvertime1);
                employee.PayDailyOvertime1 = Convert.ToInt32(_OverTimeCal.PayDailyOvertime1);
                employee.BPayDailyOvertime2 = Convert.ToBoolean(_OverTimeCal.BPayDailyOvertime2);
                employee.PayDailyOvertime2 = Convert.ToInt32(_OverTimeCal.PayDailyOvertime2);
                employee.BPayPeriodOvertime2 = Convert.ToBoolean(_OverTimeCal.BPayPeriodOvertime2);
                employee.PayPeriodOvertime2 = Convert.ToInt32(_OverTimeCal.PayPeriodOvertime2);
                employee.BPayPeriodOvertime1 = Convert.ToBoolean(_OverTimeCal.BPayPeriodOvertime1);
                employee.PayPeriodOvertime1 = Convert.ToInt32(_OverTimeCal.PayPeriodOvertime1);
                employee.OvertimeDay1 = Convert.ToInt32(_OverTimeCal.OvertimeDay1);
                employee.OvertimeDay5 = Convert.ToInt32(_OverTimeCal.OvertimeDay5);
                employee.OvertimeDay2 = Convert.ToInt32(_OverTimeCal.OvertimeDay2);
                employee.OvertimeDay6 = Convert.ToInt32(_OverTimeCal.OvertimeDay6);
                employee.OvertimeDay3 = Convert.ToInt32(_OverTimeCal.OvertimeDay3);
                employee.OvertimeDay7 = Convert.ToInt32(_OverTimeCal.OvertimeDay7);
                employee.OvertimeDay4 = Convert.ToInt32(_OverTimeCal.OvertimeDay4);

                // SaveChanges runs inside the loop, so employees are committed one at a time; a
                // failure partway leaves the earlier employees already updated.
                UnitOfWork.SaveChanges();
            }

            // The same JSON success message is returned whether zero or many employees were
            // changed.
            return Json(new { success = "پردازش با موفقیت انجام شد" }, JsonRequestBehavior.AllowGet);
        }

        #region Logs
        public ActionResult Logs_read([DataSourceRequest] DataSourceRequest request)
        {

            // Each log row is projected into the grid's view model.
            var logs = (UnitOfWork.dbLogs).Select(log => new LogViewModel()
            {
                Action = log.Action,
                DDateTime = (DateTime)log.DDateTime,
                UserName = log.UserName,
                TitleOfWindow = log.TitleOfWindow,
                MachineName = log.MachineName,
                IPAddress = log.IPAddress
            });

            // ToList loads every log into memory, newest first; Kendo's paging, filtering and
            // sorting from the request are then applied to that list, so a sort chosen in the grid
            // replaces this order.
            var sortedLogs = logs.OrderByDescending(each => each.DDateTime).ToList();


            return Json(sortedLogs.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }
        #endregion Logs


        /// <summary>
        /// Doubles as a setter: a non-empty date is stored in settings.config as date1, keeping the
        /// stored date2 (or setting it to the same value when there is none), then date1 is read back.
        /// </summary>
        public ActionResult StartDate_read([DataSourceRequest] DataSourceRequest request, string date)
        {
            // Path.GetFileName leaves the fixed name unchanged, so the file is always
            // App_Data/settings.config.
            string path = Path.Combine(Server.MapPath("~/App_Data"), Path.GetFileName("settings.config"));
            string dt = "";
            if (!string.IsNullOrEmpty(date))
            {
                // XmlWriter.Create replaces the whole file, so the other stored date is read first
                // and written again.
                string date2 = System.IO.File.Exists(path) ? (string)System.Xml.Linq.XElement.Load(path).Attribute("date2") : null;
                XmlWriter writer = XmlWriter.Create(path);
                writer.WriteStartDocument();
                writer.WriteComment("Set some values");
                writer.WriteStartElement("Dates");
                writer.WriteAttributeString("date1", date);
                // Example: with a stored date2 of "B" and a posted date of "A", the file becomes
                // date1="A" date2="B"; with no file yet, both attributes become "A".
                writer.WriteAttributeString("date2", date2 ?? date);
                writer.WriteEndElement();
                writer.WriteEndDocument();
                writer.Flush();
                writer.Close();
            }

            if (System.IO.File.Exists(path))
            {
                // Every Dates element is checked, and a missing date1 keeps the previous value, so
                // the result is the last date1 found, or empty if the file has none.
                XmlReader reader = XmlReader.Create(path);
                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        if (reader.Name == "Dates")
                        {
                            dt = reader.GetAttribute("date1") ?? dt;

                        }
                    }
                }
                reader.Close();

            }


            // The date string is returned exactly as stored, with no parsing or format check.
            return Json(dt, JsonRequestBehavior.AllowGet);
        }


        /// <summary>
        /// Same file and behaviour as StartDate_read, except date2 is set and returned.
        /// </summary>
        public ActionResult EndDate_read([DataSourceRequest] DataSourceRequest request, string date)
        {
            string path = Path.Combine(Server.MapPath("~/App_Data"), Path.GetFileName("settings.config"));
            string dt = "";
            if (!string.IsNullOrEmpty(date))
            {
                // date1 is read before XmlWriter.Create truncates the file; reading it afterwards
                // would lose it.
                string date1 = System.IO.File.Exists(path) ? (string)System.Xml.Linq.XElement.Load(path).Attribute("date1") : null;
                XmlWriter writer = XmlWriter.Create(path);
                writer.WriteStartDocument();
                writer.WriteComment("Set some values");
                writer.WriteStartElement("Dates");
                writer.WriteAttributeString("date1", date1 ?? date);
                writer.WriteAttributeString("date2", date);
                writer.WriteEndElement();
                writer.WriteEndDocument();
                writer.Flush();
                writer.Close();
            }

            if (System.IO.File.Exists(path))
            {
                XmlReader reader = XmlReader.Create(path);
                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        if (reader.Name == "Dates")
                        {
                            dt = reader.GetAttribute("date2") ?? dt;

                        }
                    }
                }
                reader.Close();

            }


            return Json(dt, JsonRequestBehavior.AllowGet);
        }


        /////////////////////////////////////////////////////////////////////
        /////                    UPLOAD   &  EXPORT      /////////////////////
        /////////////////////////////////////////////////////////////////////        

        [NonAction]
        public void RestoreDbFromFile(HttpPostedFile file, HttpContext context)
        {
            // NonAction keeps this method from being reachable as a URL. The folder name carries a
            // timestamp to the second (the prefix plus 14 digits), so two restores in the same
            // second would share a folder.
            string folderPrefix = "ExportedTimeCardData";
            string folderName = folderPrefix + DateTime.Now.ToString("yyyyMMddHHmmss");
            string extractPath = Path.Combine(ServerPath, folderName);

            string zipPath = "";

            // With no file or an empty one, zipPath stays empty, so ZipFile.Read below fails before
            // any table is cleared.
            if (file!=null)
            {
               if  (file.ContentLength > 0)
                {

                    string fileName = Path.GetFileName(file.FileName);
                    // The upload is saved under ServerPath with its own file name, replacing any
                    // file of that name, and it is deleted at the end.
                    zipPath = Path.Combine(ServerPath, fileName);
                    file.SaveAs(zipPath);
                }
            }

            // Existing rows are removed only once the zip has been read, so an unreadable or
            // missing upload leaves these tables as they were.
            Ionic.Zip.ZipFile.Read(zipPath).Dispose();
            // Four tables are emptied whole. Employees are removed only if their SCode is not "1"
            // and PermAdmin is false, so admins keep their accounts through the restore.
            foreach (var entry in UnitOfWork.dbDepts)
            {
                UnitOfWork.Remove(entry);
            }
            foreach (var entry in UnitOfWork.dbTimeLists)
            {
                UnitOfWork.Remove(entry);
            }
            foreach (var entry in UnitOfWork.dbMails)
            {
                UnitOfWork.Remove(entry);
            }
            foreach (var entry in UnitOfWork.dbCompanies)
            {
                UnitOfWork.Remove(entry);
            }

            var employeesOtherThanOne = UnitOfWork.dbEmployees.Where(d => d.SCode != "1");
            var employeesToRemove = employeesOtherThanOne.Where(d => d.PermAdmin == false);
            foreach (var entry in employeesToRemove)
            {
                UnitOfWork.Remove(entry);
            }

            // The deletes are committed before extraction and import, so a failure in either step
            // leaves these tables already emptied.
            UnitOfWork.SaveChanges();

            
            UnitOfWork.SaveChanges();
            using (ZipFile zip = Ionic.Zip.ZipFile.Read(zipPath))
            {
                System.IO.Directory.CreateDirectory(extractPath);
                string[] tblNames = new string[zip.Count];
                // The root ends in exactly one separator, so the prefix test below cannot match a
                // sibling folder whose name merely starts with the same text.
                string extractRoot = Path.GetFullPath(extractPath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;

                int i = 0;
                foreach (ZipEntry e in zip)
                {
                    string entryTarget = Path.GetFullPath(Path.Combine(extractRoot, e.FileName));
                    // An entry such as ..\x.csv resolves outside extractRoot and is skipped;
                    // dbDept.csv resolves inside it and is extracted with its folder structure.
                    if (entryTarget.StartsWith(extractRoot, StringComparison.OrdinalIgnoreCase))
                    {
                        e.Extract(extractPath);
                    }

                    var entryName = e.FileName.ToLower();
                    // tblNames receives each entry's lowercased name in zip order and is sized
                    // from zip.Count.
                    tblNames[i] = entryName;
                    i++;
                }
            }

            // The imports run in this fixed order whatever the zip contains. extractPath gets a
            // trailing backslash because RestoreDataSetFromCsv1 joins file names by plain
            // concatenation.
            RestoreDataSetFromCsv1("dbdept.csv", extractPath + "\\");
            RestoreDataSetFromCsv1("dbcompany.csv", extractPath + "\\");
            RestoreDataSetFromCsv1("dbemployee.csv", extractPath + "\\");
            RestoreDataSetFromCsv1("dbholi.csv", extractPath + "\\");
            RestoreDataSetFromCsv1("dbmail.csv", extractPath + "\\");

            // Clean-up runs only if every import returns normally; an exception leaves the folder
            // and the zip on disk.
            if (System.IO.Directory.Exists(extractPath))
            {
                System.IO.Directory.Delete(extractPath,true);
            }

            if (System.IO.File.Exists(zipPath))
            {
                System.IO.File.Delete(zipPath);
            }
        }

        /// <summary>
        /// Sends one CSV file name to its importer; NonAction hides it from routing.
        /// </summary>
        [NonAction]
        public void RestoreDataSetFromCsv1(string fileName, string pathExtract)
        {
            string zipPath1 = Path.Combine(pathExtract, fileName);

            // The name is compared in lowercase, so any casing selects the importer, and a name
            // not listed here does nothing. Each importer is given a path built with its own fixed
            // casing rather than the name passed in.
            switch (fileName.ToLower())
            {
                case "dbemployee.csv":
                    {
                        ImportEmployeeCSV(pathExtract + "dbEmployee.csv");

                    }
                    break;
                case "dbdept.csv":
                    {
                        ImportDepartmentCSV(pathExtract + "dbDept.csv");
                    }
                    break;
                
                case "dbcompany.csv":
                    {
                        ImportCompanyCSV(pathExtract + "dbCompany.csv");
                    }
                    break;

                case "dbholi.csv":
                    {
                        ImportAccountingTimesCSV(pathExtract + "dbHoli.csv");
                    }
                    break;

                case "dbmail.csv":
                    {
                        ImportMailsCSV(pathExtract + "dbMail.csv");
                    }
                    break;
            }
        }

    }
}
