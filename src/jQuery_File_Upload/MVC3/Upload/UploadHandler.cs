/*
 * Serves one HTTP endpoint over the files folder under the site root. GET or HEAD either streams
 * one file named by "f" or lists the folder as JSON. DELETE removes a named file and OPTIONS
 * reports the allowed verbs. POST or PUT either appends a chunk to the file named in the
 * X-File-Name header or, for ordinary multipart uploads, treats each posted file as a zipped
 * backup and passes it to RestoreDbFromFile. That restore empties most tables through the shared
 * unit of work, seeds default departments and a company, extracts the archive into a timestamped
 * folder, imports fixed-name CSV files in a set order, then deletes its temporary files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Script.Serialization;
using System.Web.Security;
using Mindscape.LightSpeed;
using Mindscape.LightSpeed.Linq;

namespace jQuery_File_Upload.MVC3.Upload
{
    /// <summary>
    /// Implemented as a plain IHttpHandler rather than a controller, so routing, model binding and
    /// action filters do not apply; every request enters through ProcessRequest and is dispatched
    /// by HTTP verb.
    /// </summary>
    public class UploadHandler : IHttpHandler
    {
        /// <summary>
        /// One serializer per handler instance, used both for the upload status array and for the
        /// folder listing.
        /// </summary>
        private readonly JavaScriptSerializer serializer;

        /// <summary>
        /// Every import method and the table-clearing step go through this property, so all of
        /// their adds, removals and SaveChanges calls reach whatever unit of work the application's
        /// scope holds as Current when the property is read.
        /// </summary>
        private RENRIRA.Web45.Code.Entity.StoreModelsUnitOfWork _unitOfWork
        {
            get
            {
                return RENRIRA.Web45.MvcApplication._unitOfWorkScope.Current;
            }
        }

        /// <summary>
        /// Physical path of the virtual ~/files/ folder; Path.Combine with a single argument
        /// returns it unchanged. Callers join file names onto it either with string + or with
        /// Path.Combine.
        /// </summary>
        private string StorageRoot
        {
            get { return Path.Combine(System.Web.HttpContext.Current.Server.MapPath("~/files/"));}
        }

        public UploadHandler()
        {
            serializer = new JavaScriptSerializer();
	        // 1024 * 4096 * 10 = 41,943,040 characters, well above the serializer's default limit,
	        // so large listings serialize instead of throwing.
	        serializer.MaxJsonLength = 1024 * 4096 * 10;
        }

        /// <summary>
        /// False tells ASP.NET not to reuse this instance for another request.
        /// </summary>
        public bool IsReusable { get { return false; } }

        public void ProcessRequest(HttpContext context)
        {
            // The no-cache headers are added before dispatch, so downloads, listings and upload
            // replies all carry them; only the 405 branch clears them again.
            context.Response.AddHeader("Pragma", "no-cache");
            context.Response.AddHeader("Cache-Control", "private, no-cache");

            HandleMethod(context);
        }

        // Handle request based on method
        private void HandleMethod(HttpContext context)
        {
            // The verb string is compared case-sensitively, so only the upper-case names listed
            // here are handled; anything else falls to the 405 branch.
            switch (context.Request.HttpMethod)
            {
                case "HEAD":
                case "GET":
                    // HEAD takes the same path as GET, so a HEAD for a named file also runs
                    // DeliverFile.
                    if (GivenFilename(context)) DeliverFile(context);
                    else ListCurrentFiles(context);
                    break;

                case "POST":
                case "PUT":
                    // POST and PUT are treated alike; whether the body is a chunk or whole files
                    // is decided inside UploadTempFile from a request header.
                    UploadTempFile(context);
                    break;

                case "DELETE":
                    DeleteFile(context);
                    break;

                case "OPTIONS":
                    ReturnOptions(context);
                    break;

                default:
                    context.Response.ClearHeaders();
                    context.Response.StatusCode = 405;
                    break;
            }
        }

        private static void ReturnOptions(HttpContext context)
        {
            // The Allow list names the same six verbs that HandleMethod dispatches.
            context.Response.AddHeader("Allow", "DELETE,GET,HEAD,POST,PUT,OPTIONS");
            context.Response.StatusCode = 200;
        }

        /// <summary>
        /// Path.GetFileName keeps only the last segment of "f", so "a/b.zip" deletes "b.zip"
        /// directly in the storage root. A missing file is ignored and no body or status is
        /// written, so the reply keeps its default status.
        /// </summary>
        private void DeleteFile(HttpContext context)
        {
            // delete file
            var filePath = StorageRoot + Path.GetFileName(context.Request["f"]);
            if (File.Exists(filePath))
            {
                File.Delete(filePath);
            }
        }

        /// <summary>
        /// Collects upload results in a list and always answers with that list as JSON, whichever
        /// upload path runs.
        /// </summary>
        private void UploadTempFile(HttpContext context)
        {
            var statuses = new List<FilesStatus>();
            var headers = context.Request.Headers;

            // An empty or missing X-File-Name header means an ordinary multipart post; when it is
            // present, its value names the target file for a chunk.
            if (string.IsNullOrEmpty(headers["X-File-Name"]))
            {
                UploadWholeFile(context, statuses);
            }
            else
            {
                UploadPartialFile(headers["X-File-Name"], context, statuses);
            }

            // Reached only when the upload path did not throw; a failed restore rethrows before
            // this point, so no status JSON is written for it.
            WriteJsonIframeSafe(context, statuses);
        }

        /// <summary>
        /// FileMode.Append creates the target if it does not exist and otherwise adds to its end,
        /// so successive chunk requests build one file in the order they arrive; nothing here
        /// checks offsets, so chunks must be sent in sequence.
        /// </summary>
        private void UploadPartialFile(string fileName, HttpContext context, List<FilesStatus> statuses)
        {
            // Exactly one posted file is accepted per chunk request; zero or several parts are
            // rejected with an exception before anything is written.
            if (context.Request.Files.Count != 1)
                throw new HttpRequestValidationException("Attempt to upload chunked file containing more than one fragment per request");
            var inputStream = context.Request.Files[0].InputStream;
            string fullName = StorageRoot + Path.GetFileName(fileName);
            using (var fs = new FileStream(fullName, FileMode.Append, FileAccess.Write))
            {
                // Copies through a 1 KB buffer; Read returns 0 at end of stream, which ends the
                // loop, and each Write uses the count actually read, so a short last read is not
                // padded.
                var buffer = new byte[1024];

                var l = inputStream.Read(buffer, 0, 1024);
                while (l > 0)
                {
                    fs.Write(buffer, 0, l);
                    l = inputStream.Read(buffer, 0, 1024);
                }
                // The explicit Flush and Close come before the using block disposes the stream, so
                // the FileInfo below sees the bytes appended so far.
                fs.Flush();
                fs.Close();
            }
            // The status describes the whole file as it now stands, not just this chunk, so its
            // size grows with each chunk.
            statuses.Add(new FilesStatus(new FileInfo(fullName)));
        }

        /// <summary>
        /// Each posted file is restored in turn, and each restore clears and rebuilds the data, so
        /// with two files the second one's content replaces the first. RestoreDbFromFile adds
        /// nothing to statuses, so a successful multipart upload is answered with an empty JSON
        /// array.
        /// </summary>
        private void UploadWholeFile(HttpContext context, List<FilesStatus> statuses)
        {
            for (int i = 0; i < context.Request.Files.Count; i++)
            {
                var file = context.Request.Files[i];

                RestoreDbFromFile(file, context, statuses);
            }
        }

        /// <summary>
        /// The content type depends on the Accept header, so Vary: Accept is sent to keep caches
        /// from mixing the two forms.
        /// </summary>
        private void WriteJsonIframeSafe(HttpContext context, List<FilesStatus> statuses)
        {
            context.Response.AddHeader("Vary", "Accept");
            try
            {
                // The Request indexer searches query string, form, cookies and server variables,
                // which is how HTTP_ACCEPT is found. When no value is found, Contains is called on
                // null and the catch below falls back to text/plain.
                if (context.Request["HTTP_ACCEPT"].Contains("application/json"))
                    context.Response.ContentType = "application/json";
                else
                    context.Response.ContentType = "text/plain";
            }
            catch
            {
                context.Response.ContentType = "text/plain";
            }

            // The list is serialized as a JSON array even when it holds one entry or none.
            var jsonObj = serializer.Serialize(statuses.ToArray());
            context.Response.Write(jsonObj);
        }

        /// <summary>
        /// True for any non-empty "f" value, whether it came from the query string, the form, a
        /// cookie or a server variable.
        /// </summary>
        private static bool GivenFilename(HttpContext context)
        {
            return (!string.IsNullOrEmpty(context.Request["f"]));
        }

        /// <summary>
        /// Only the last path segment of "f" is used, so the file is always looked up directly in
        /// the storage root.
        /// </summary>
        private void DeliverFile(HttpContext context)
        {
            var filename = Path.GetFileName(context.Request["f"]);
            var filePath = StorageRoot + filename;

            if (File.Exists(filePath))
            {
                // The attachment disposition makes browsers save the file instead of displaying
                // it, under the stripped file name.
                context.Response.AddHeader("Content-Disposition", "attachment; filename=\"" + filename + "\"");
                context.Response.ContentType = "application/octet-stream";
                // ClearContent drops anything already buffered, so the reply holds only the file
                // bytes; the headers set just above are kept.
                context.Response.ClearContent();
                context.Response.WriteFile(filePath);
            }
            else
                context.Response.StatusCode = 404;
        }

        /// <summary>
        /// Lists only the top level of the storage root and leaves out hidden files, so subfolders,
        /// including the Backups folder used during a restore, are never reported.
        /// </summary>
        private void ListCurrentFiles(HttpContext context)
        {
            var files = new DirectoryInfo(StorageRoot)
                .GetFiles("*", SearchOption.TopDirectoryOnly)
                .Where(e => !e.Attributes.HasFlag(FileAttributes.Hidden))
                .Select(e => new FilesStatus(e))
                .ToArray();

            string jsonObj = serializer.Serialize(files);
            // The inline disposition gives the JSON a default file name if the listing is opened
            // or saved directly.
            context.Response.AddHeader("Content-Disposition", "inline; filename=\"files.json\"");
            context.Response.Write(jsonObj);
            context.Response.ContentType = "application/json";
        }

        /// <summary>
        /// Replaces the stored data with the contents of an uploaded zipped backup.
        /// </summary>
        public void RestoreDbFromFile(HttpPostedFile file, HttpContext context, List<FilesStatus> statuses)
        {
            // The stamp has second resolution (14 digits), so two restores that start in the same
            // second share one extract folder.
            var ExportPath = "Backups/ExportPath/" + DateTime.Now.ToString("yyyyMMddHHmmss");
            // Physical folder the archive is extracted into; the imports later reach the same
            // place through the virtual "~/files/" path plus ExportPath.
            var path = Path.Combine(StorageRoot, ExportPath);

            // Stays empty when no file was posted or the file has no content, in which case the
            // zip check below has no file to read.
            var filePath = "";
            if (file != null)
            {
                if (file.ContentLength > 0)
                {
                    // GetFileName keeps only the name part of the client-supplied file name, so
                    // the upload is saved directly in the storage root under that name.
                    var fileName = Path.GetFileName(file.FileName);
                    filePath = Path.Combine(StorageRoot, fileName);
                    file.SaveAs(filePath);
                }
            }

            try
            {
                // read the zip first, so that an upload that is not one leaves the data alone
                Ionic.Zip.ZipFile.Read(filePath).Dispose();

                // clear the current data
                _unitOfWork.dbDepts.Remove();
                _unitOfWork.dbTimeLists.Remove();
                _unitOfWork.dbMails.Remove();
                // An employee is removed only when its code is not "Admin" and it has no admin
                // permission, so administrators survive the wipe and ImportSysAdminCSV later
                // updates them in place instead of adding them.
                _unitOfWork.dbEmployees
                    .Where(e => e.SCode != "Admin")
                    .Where(e => e.PermAdmin == false)
                    .Remove();
                _unitOfWork.dbCompanies.Remove();
                _unitOfWork.dbLogs.Remove();
                // The deletions are committed on their own, before any default rows are added.
                _unitOfWork.SaveChanges();

                // default departments
                for (var code = 1; code <= 20; code++)
                {
                    // Codes 1 to 20 are seeded with blank names and zero hours and left editable;
                    // ImportDepartmentCSV later overwrites any of them whose code appears in
                    // Dept.csv.
                    _unitOfWork.Add(new RENRIRA.Web45.Code.Entity.dbDept()
                    {
                        Code = code,
                        Name = "",
                        HourNormal = 0,
                        HourOT1 = 0,
                        HourOT2 = 0,
                        IsReadOnly = false
                    });
                }

                // Codes 21 to 23 are seeded read-only with fixed names. If Dept.csv contains code
                // 22, the import replaces its name and zeroes its hours but never touches
                // IsReadOnly, so the row stays read-only.
                _unitOfWork.Add(new RENRIRA.Web45.Code.Entity.dbDept()
                {
                    Code = 21,
                    Name = "Department 21",
                    HourNormal = 0,
                    HourOT1 = 0,
                    HourOT2 = 0,
                    IsReadOnly = true
                });
                _unitOfWork.Add(new RENRIRA.Web45.Code.Entity.dbDept()
                {
                    Code = 22,
                    Name = "Department 22",
                    HourNormal = 0,
                    HourOT1 = 0,
                    HourOT2 = 0,
                    IsReadOnly = true
                });
                _unitOfWork.Add(new RENRIRA.Web45.Code.Entity.dbDept()
                {
                    Code = 23,
                    Name = "Department 23",
                    HourNormal = 0,
                    HourOT1 = 0,
                    HourOT2 = 0,
                    IsReadOnly = true
                });

                // default company
                _unitOfWork.Add(new RENRIRA.Web45.Code.Entity.dbCompany()
                {
                    Code = 1,
                    CompanyName = "-",
                    TradeName = "-",
                    Address1 = "-",
                    Address2 = "-",
                    State = "-",
                    City = "-",
                    Zip = "-",
                    Tel1 = "-",
                    Tel2 = "-",
                    Fax1 = "-",
                    Fax2 = "-",
                    Website = "-",
                    Email = "-",
                    FederalTax = "-",
                    StateTax = "-",
                    LocalTax = "-",
                    ClientCaption = "-"
                });
                // Commits the seeded rows so the later imports can find them by code;
                // ImportCompanyCSV in particular only updates the company with code 1 created
                // here.
                _unitOfWork.SaveChanges();

                // unzip zip file to path
                using (var zip = Ionic.Zip.ZipFile.Read(filePath))
                {
                    // CreateDirectory also creates the intermediate Backups and ExportPath
                    // folders, and does nothing if the folder already exists.
                    Directory.CreateDirectory(path);
                    foreach (var entry in zip)
                    {
                        // Each entry keeps its relative path inside the archive, so the CSV files
                        // are found only if they sit at the archive root, because the imports look
                        // for pathExtract plus the bare file name.
                        entry.Extract(path);
                    }
                }

                // Imports run in this fixed order: departments, company, employees, logs, time
                // entries, mails, then administrators. Each import quietly returns when its CSV is
                // missing, so a backup holding only some files restores only those tables.
                RestoreDataSetFromCsv1("Dept.csv", "~/files/" + ExportPath);
                RestoreDataSetFromCsv1("Cust.csv", "~/files/" + ExportPath);
                RestoreDataSetFromCsv1("Emp.csv", "~/files/" + ExportPath);
                RestoreDataSetFromCsv1("Log.csv", "~/files/" + ExportPath);
                RestoreDataSetFromCsv1("Actg.csv", "~/files/" + ExportPath);
                RestoreDataSetFromCsv1("Email.csv", "~/files/" + ExportPath);
                RestoreDataSetFromCsv1("Sysadmin.csv", "~/files/" + ExportPath);

                // On success both the extract folder and the saved archive are removed, leaving no
                // trace of the restore in the storage root.
                if (Directory.Exists(path)) { Directory.Delete(path, true); }
                if (System.IO.File.Exists(filePath)) { System.IO.File.Delete(filePath); }
            }
            catch (Exception)
            {
                // a failed restore leaves no files behind and is answered as an error, not as success
                if (Directory.Exists(path)) { Directory.Delete(path, true); }
                if (System.IO.File.Exists(filePath)) { System.IO.File.Delete(filePath); }
                // A bare throw keeps the original stack trace; the exception leaves
                // ProcessRequest, so the client receives an error instead of the status JSON.
                throw;
            }
        }

        [NonAction]
        public void RestoreDataSetFromCsv1(string fileName, string pathExtract)
        {
            // Matching is case-insensitive on the name passed in, but each path is built with the
            // fixed spelling shown, and an unknown name does nothing. Example: ("Dept.csv",
            // "~/files/Backups/ExportPath/<stamp>") calls ImportDepartmentCSV with
            // "~/files/Backups/ExportPath/<stamp>\Dept.csv".
            switch (fileName.ToLower())
            {
                case "emp.csv":
                    this.ImportEmployeeCSV(pathExtract + @"\Emp.csv");
                    break;

                case "dept.csv":
                    this.ImportDepartmentCSV(pathExtract + @"\Dept.csv");
                    break;

                case "cust.csv":
                    this.ImportCompanyCSV(pathExtract + @"\Cust.csv");
                    break;

                case "actg.csv":
                    this.ImportAccountingTimesCSV(pathExtract + @"\Actg.csv");
                    break;

                case "log.csv":
                    this.ImportLogCSV(pathExtract + @"\Log.csv");
                    break;

                case "email.csv":
                    this.ImportMailsCSV(pathExtract + @"\Email.csv");
                    break;

                case "sysadmin.csv":
                    this.ImportSysAdminCSV(pathExtract + @"\Sysadmin.csv");
                    break;
            }
        }

        /// <summary>
        /// Restore Employees From a zipped backup file.
        /// </summary>
        /// <param name="filePath">Backup file path</param>
        [NonAction]
        public void ImportEmployeeCSV(string filePath)
        {
            // MapPath turns the virtual "~/files/..." path into a physical one. If Emp.csv is
            // absent the method returns at once, leaving only the retained administrators in the
            // employee table.
            var path = System.Web.HttpContext.Current.Server.MapPath(filePath);
            if (!File.Exists(path)) return;

            using var reader = new StreamReader(path);
            // GetRecords yields records lazily, so rows are parsed one at a time as the loop below
            // advances, while the reader is still open.
            var csvHelper = new CsvHelper.CsvReader(reader);
            var employees = csvHelper.GetRecords<Entity.ExportEntity.ExportEmployee>();

            foreach (var employee in employees)
            {
                // Nullable CSV fields fall back to the matching StaticVariable default through ??,
                // and settings with no CSV column take the default directly. Dates become
                // "yyyy-MM-dd" strings, or "" when absent; for example, a missing FireDate gives
                // LeftDate "". Every restored employee is active, has no admin or mail-admin
                // permission, and gets the import time for RoundingStart and RoundingStop.
                var dbEmployee = new RENRIRA.Web45.Code.Entity.dbEmployee()
                {
                    SCode = employee.EmployeeCode,
                    Pass = employee.Password,
                    EmployeeRoleId = "",
                    PermAdmin = false,
                    PermEmailAdmin = false,

                    FirstName = employee.FirstName,
                    LastName = employee.LastName,
                    MiddleName = employee.MiddleName,

                    Title = employee.Title,

                    Active = true,
                    BirthDate = employee.BirthDate.HasValue ? employee.BirthDate.Value.ToString("yyyy-MM-dd") : "",
                    HireDate = employee.HireDate.HasValue ? employee.HireDate.Value.ToString("yyyy-MM-dd") : "",

                    HomeArea = employee.HomeArea,
                    HomePhone = employee.HomePhone,

                    MobileArea = employee.MobileArea,
                    MobilePhone = employee.MobilePhone,

                    LeftDate = employee.FireDate.HasValue ? employee.FireDate.Value.ToString("yyyy-MM-dd") : "",
                    Address1 = employee.Address1,
                    Address2 = employee.Address2,

                    AutoClockinBreak1 = MvcApplication.Component.StaticVariable.AutoClockinBreak1,
                    AutoClockinLunch = MvcApplication.Component.StaticVariable.AutoClockinLunch,

                    MaritalFederal = employee.MaritialFederal ?? MvcApplication.Component.StaticVariable.MaritalFederal,
                    MaritalState = employee.MaritalState ?? MvcApplication.Component.StaticVariable.MaritalState,

                    Memo = employee.Memo,
                    MaritialName = employee.MaritialName,

                    Dep0 = employee.Dept1 ?? MvcApplication.Component.StaticVariable.Dep0,
                    Dep1 = employee.Dept2 ?? MvcApplication.Component.StaticVariable.Dep1,
                    Dep2 = employee.Dept3 ?? MvcApplication.Component.StaticVariable.Dep2,
                    Dep3 = employee.Dept4 ?? MvcApplication.Component.StaticVariable.Dep3,
                    Dep4 = employee.Dept5 ?? MvcApplication.Component.StaticVariable.Dep4,
                    OvertimeCalc = (decimal)(employee.OverTime1 ?? MvcApplication.Component.StaticVariable.OvertimeCalc),
                    AutoClockinBreak2 = MvcApplication.Component.StaticVariable.AutoClockinBreak2,
                    AutoClockintime = MvcApplication.Component.StaticVariable.AutoClockinTime,
                    AutoClockoutBreak1 = MvcApplication.Component.StaticVariable.AutoClockoutBreak1,
                    AutoClockoutBreak2 = MvcApplication.Component.StaticVariable.AutoClockoutBreak2,
                    AutoClockoutLunch = MvcApplication.Component.StaticVariable.AutoClockoutLunch,
                    AutoClockoutTime = MvcApplication.Component.StaticVariable.AutoClockoutTime,
                    BreakA = employee.iBreakA ?? MvcApplication.Component.StaticVariable.BreakA,
                    BClockInSpot = employee.bRoundingClockIn ?? MvcApplication.Component.StaticVariable.BClockInSpot,
                    BClockOutSpot = employee.bRoundingClockOut ?? MvcApplication.Component.StaticVariable.BClockOutSpot,

                    BDBreak2 = employee.bDBreak2 ?? MvcApplication.Component.StaticVariable.BDBreak2,
                    BDLunch = employee.bDLunch ?? MvcApplication.Component.StaticVariable.BDLunch,

                    BDbreak = employee.bDbreak ?? MvcApplication.Component.StaticVariable.BDbreak,
                    BPayDailyOvertime1 = employee.bPayDailyOvertime1 ?? MvcApplication.Component.StaticVariable.BPayDailyOvertime1,

                    BPayDailyOvertime2 = employee.bPayDailyOvertime2 ?? MvcApplication.Component.StaticVariable.BPayDailyOvertime2,
                    BPayPeriodOvertime1 = employee.bPayPeriodOvertime1 ?? MvcApplication.Component.StaticVariable.BPayPeriodOvertime1,
                    BPayPeriodOvertime2 = employee.bPayPeriodOvertime2 ?? MvcApplication.Component.StaticVariable.BPayPeriodOvertime2,
                    DBreak = employee.iDbreak ?? MvcApplication.Component.StaticVariable.DBreak,
                    DBreak2 = employee.iDBreak2 ?? MvcApplication.Component.StaticVariable.DBreak2,
                    DBreak2A = employee.iDBreak2A ?? MvcApplication.Component.StaticVariable.DBreak2A,
                    DLunchA = employee.iDLunchA ?? MvcApplication.Component.StaticVariable.DLunchA,

                    DLunch = employee.iDLunch ?? MvcApplication.Component.StaticVariable.DLunch,
                    NeedToWorkMinHoursDaily = MvcApplication.Component.StaticVariable.NeedToWorkMinHoursDaily,
                    NeedToWorkOtHoursDaily = MvcApplication.Component.StaticVariable.NeedToWorkOtHoursDaily,
                    OvertimeDay1 = (decimal)(employee.fOvertimeDay1 ?? MvcApplication.Component.StaticVariable.OvertimeDay1),
                    OvertimeDay2 = (decimal)(employee.fOvertimeDay2 ?? MvcApplication.Component.StaticVariable.OvertimeDay2),
                    OvertimeDay3 = (decimal)(employee.fOvertimeDay3 ?? MvcApplication.Component.StaticVariable.OvertimeDay3),
                    OvertimeDay4 = (decimal)(employee.fOvertimeDay4 ?? MvcApplication.Component.StaticVariable.OvertimeDay4),
                    OvertimeDay5 = (decimal)(employee.fOvertimeDay5 ?? MvcApplication.Component.StaticVariable.OvertimeDay5),
                    OvertimeDay6 = (decimal)(employee.fOvertimeDay6 ?? MvcApplication.Component.StaticVariable.OvertimeDay6),
                    OvertimeDay7 = (decimal)(employee.fOvertimeDay7 ?? MvcApplication.Component.StaticVariable.OvertimeDay7),

                    City = employee.City,
                    ClockInSpot = employee.dtRoundingInGrace ?? MvcApplication.Component.StaticVariable.ClockInSpot,
                    ClockOutSpot = employee.dtRoundingOutGrace ?? MvcApplication.Component.StaticVariable.ClockOutSpot,

                    ClockSend = employee.bClockSend ?? MvcApplication.Component.StaticVariable.ClockSend,
                    NeedClockInBy = MvcApplication.Component.StaticVariable.NeedClockInBy,
                    NeedClockOutBy = MvcApplication.Component.StaticVariable.NeedClockOutBy,
                    RoundingClockIn = employee.bRoundingClockIn ?? MvcApplication.Component.StaticVariable.RoundingClockIn,
                    RoundingClockOut = employee.bRoundingClockOut ?? MvcApplication.Component.StaticVariable.RoundingClockOut,
                    RoundingOutTrim = employee.dtRoundingOutTrim,
                    RoundingStart = DateTime.Now,
                    RoundingStop = DateTime.Now,
                    Roundingintrim = employee.dtRoundingInTrim,
                    PayDailyOvertime1 = employee.iPayDailyOvertime1 ?? MvcApplication.Component.StaticVariable.PayDailyOvertime1,
                    PayDailyOvertime2 = employee.iPayDailyOvertime2 ?? MvcApplication.Component.StaticVariable.PayDailyOvertime2,
                    PayPeriodOvertime1 = employee.iPayPeriodOvertime1 ?? MvcApplication.Component.StaticVariable.PayPeriodOvertime1,
                    PayPeriodOvertime2 = employee.iPayPeriodOvertime2 ?? MvcApplication.Component.StaticVariable.PayPeriodOvertime2,
                    Sex = employee.Sex ?? MvcApplication.Component.StaticVariable.Sex,

                    State = employee.State,
                    Suffix = employee.Suffix,
                    TaxId = employee.TaxID,
                    ZipCode = employee.ZipCode,
                    DisableMail = employee.bMailAllow ?? MvcApplication.Component.StaticVariable.DisableMail
                };

                _unitOfWork.Add(dbEmployee);
                // The role is assigned per row through the configured role provider, before the
                // employee rows are saved by the single SaveChanges below.
                Roles.AddUserToRole(dbEmployee.SCode, "Manager");
            }
            // All employees from the file are committed together in one save.
            _unitOfWork.SaveChanges();
            reader.Close();
        }

        /// <summary>
        /// Restore Account Times From a zipped backup file.
        /// </summary>
        /// <param name="filePath">Backup file path</param>
        [NonAction]
        public void ImportAccountingTimesCSV(string filePath)
        {
            var path = System.Web.HttpContext.Current.Server.MapPath(filePath);
            if (!File.Exists(path)) return;

            using var reader = new StreamReader(path);
            var csvHelper = new CsvHelper.CsvReader(reader);
            var accountingTimes = csvHelper.GetRecords<Entity.ExportEntity.ExportAccountingTime>();

            foreach (var accountingTime in accountingTimes)
            {
                // Sentinel for "no date": any DateIn at or before it drops the row, and any
                // DateOut at or before it is treated as absent.
                var emptyDate = new DateTime(1900, 1, 1, 0, 0, 0);

                // Skipped rows are null records, rows without DateIn, and rows whose DateIn is not
                // after the sentinel.
                if (accountingTime == null) continue;
                if (accountingTime.DateIn == null) continue;
                if (accountingTime.DateIn.Value <= emptyDate) continue;

                // Pause is true when DateOut is missing or not after the sentinel, so an entry
                // with no real clock-out is stored paused and its DateOut is left unset. A real
                // DateOut gives Pause false and is copied below.
                var dbTimeList = new RENRIRA.Web45.Code.Entity.dbTimeList()
                {
                    DateIn = accountingTime.DateIn.Value,
                    Otor1 = accountingTime.Otor1,
                    Otor2 = accountingTime.Otor2,
                    ReasonIn = accountingTime.ReasonIn,
                    ReasonOut = accountingTime.ReasonOut,
                    EmployeeId = accountingTime.SCode,
                    DeptId = accountingTime.DeptId.ToString(),
                    Pause = accountingTime.DateOut.HasValue ? !(accountingTime.DateOut.Value > emptyDate) : true
                };

                if (accountingTime.DateOut != null && accountingTime.DateOut.Value > emptyDate)
                    dbTimeList.DateOut = accountingTime.DateOut ?? emptyDate;

                // Entries are only added here and committed together by the SaveChanges after the
                // loop.
                _unitOfWork.Add(dbTimeList);
            }
            _unitOfWork.SaveChanges();
            reader.Close();
        }

        /// <summary>
        /// Restore Departments From a zipped backup file.
        /// </summary>
        /// <param name="filePath">Backup file path</param>
        [NonAction]
        public void ImportDepartmentCSV(string filePath)
        {
            // Works as an upsert keyed on department code against the rows seeded by
            // RestoreDbFromFile.
            var path = System.Web.HttpContext.Current.Server.MapPath(filePath);
            if (!File.Exists(path)) return;

            using var reader = new StreamReader(path);
            var csvHelper = new CsvHelper.CsvReader(reader);
            var depts = csvHelper.GetRecords<Entity.ExportEntity.ExportDept>();

            foreach (var dept in depts)
            {
                if (dept == null) continue;

                // A code seeded earlier (1 to 23) updates the existing row; any other code adds a
                // new row. For example, a row with code 30 creates a department, while code 5
                // renames seeded department 5.
                var dbDept = _unitOfWork.dbDepts.FirstOrDefault(a => a.Code == dept.DeptCode);
                if (dbDept == null)
                {
                    dbDept = new RENRIRA.Web45.Code.Entity.dbDept()
                    {
                        Code = dept.DeptCode,
                        Name = dept.DeptName,
                        HourNormal = 0,
                        HourOT1 = 0,
                        HourOT2 = 0
                    };
                    _unitOfWork.Add(dbDept);
                }
                else
                {
                    // The update branch resets all three hour fields to zero and leaves IsReadOnly
                    // as it was seeded.
                    dbDept.Code = dept.DeptCode;
                    dbDept.Name = dept.DeptName;
                    dbDept.HourNormal = 0;
                    dbDept.HourOT1 = 0;
                    dbDept.HourOT2 = 0;
                }
            }
            _unitOfWork.SaveChanges();
            reader.Close();
        }

        /// <summary>
        /// Restore Company From a zipped backup file.
        /// </summary>
        /// <param name="filePath">Backup file path</param>
        [NonAction]
        public void ImportCompanyCSV(string filePath)
        {

            // Every row in Cust.csv overwrites the single company with code 1 that
            // RestoreDbFromFile seeded, so with several rows the last one wins; each row is saved
            // as it is applied.
            var path = System.Web.HttpContext.Current.Server.MapPath(filePath);
            if (!File.Exists(path)) return;

            using var reader = new StreamReader(path);
            var csvHelper = new CsvHelper.CsvReader(reader);
            var companies = csvHelper.GetRecords<Entity.ExportEntity.ExportCompany>();
            foreach (var company in companies)
            {
                if (company == null) continue;

                var dbCompany = _unitOfWork.dbCompanies
                    .FirstOrDefault(c => c.Code == 1);

                dbCompany.CompanyName = company.CompanyName;
                dbCompany.Address1 = company.Address1;
                dbCompany.Address2 = company.Address2;
                dbCompany.City = company.City;
                // Only ClientCaption keeps the seed's "-" placeholder when the CSV value is an
                // empty string; the other fields are copied as given, empty or not.
                dbCompany.ClientCaption = company.ClientCaption != "" ? company.ClientCaption : "-";
                dbCompany.Email = company.Email;
                dbCompany.Fax1 = company.Fax1;
                dbCompany.FederalTax = company.FederalTax;
                dbCompany.LocalTax = company.LocalTax;
                dbCompany.State = company.State;
                dbCompany.StateTax = company.StateTax;
                dbCompany.Fax2 = company.Fax2;
                dbCompany.Tel1 = company.Tel1;
                dbCompany.Tel2 = company.Tel2;
                dbCompany.Website = company.Website;
                dbCompany.TradeName = company.TradeName;
                dbCompany.Zip = company.Zip;
                _unitOfWork.SaveChanges();
            }

            reader.Close();
        }

        /// <summary>
        /// Restore Logs From a zipped backup file.
        /// </summary>
        /// <param name="exportLogs"></param>
        [NonAction]
        public void ImportLogs(IList<Entity.ExportEntity.ExportLog> exportLogs)
        {
            foreach (var exportLog in exportLogs)
            {
            }
        }

        /// <summary>
        /// Restore Mails From a zipped backup file.
        /// </summary>
        /// <param name="filePath">Backup file path</param>
        [NonAction]
        public void ImportMailsCSV(string filePath)
        {
            // Mails are only added, never matched against existing rows; the table was emptied by
            // RestoreDbFromFile beforehand.
            var path = System.Web.HttpContext.Current.Server.MapPath(filePath);
            if (!File.Exists(path)) return;

            using var reader = new StreamReader(path);
            var csvHelper = new CsvHelper.CsvReader(reader);
            var mails = csvHelper.GetRecords<Entity.ExportEntity.ExportEmail>();
            try
            {
                foreach (var mail in mails)
                {
                    if (mail == null) continue;
                    var newMail = new RENRIRA.Web45.Code.Entity.dbMail
                    {
                        Subject = mail.Subject,
                        Body = mail.Body,
                        SendDate = mail.Mail > DateTime.MinValue ? mail.Mail : DateTime.Now,
                        Readed = true,
                        EmployeeFrom = mail.FromEmployeeSCode,
                        EmployeeTo = mail.ToEmployeeSCode
                    };
                    _unitOfWork.Add(newMail);
                }
                // All mails from the file are committed together in one save.
                _unitOfWork.SaveChanges();
            }
            catch (Exception) { throw; }
            reader.Close();
        }

        /// <summary>
        /// Restore Admin From a zipped backup file.
        /// </summary>
        /// <param name="filePath">Backup file path</param>
        [NonAction]
        public void ImportSysAdminCSV(string filePath)
        {
            var path = System.Web.HttpContext.Current.Server.MapPath(filePath);
            if (!File.Exists(path)) return;

            using var reader = new StreamReader(path);
            var csvHelper = new CsvHelper.CsvReader(reader);
            var sysAdmins = csvHelper.GetRecords<Entity.ExportEntity.ExportSysAdmin>();

            foreach (var sysAdmin in sysAdmins)
            {
                // Administrators kept by the wipe in RestoreDbFromFile are found here by code and
                // updated; codes not found become new administrator rows.
                var dbEmployee = _unitOfWork.dbEmployees.FirstOrDefault(e => e.SCode == sysAdmin.SCode);
                if (dbEmployee != null)
                {
                    // For an existing administrator only the title, names, password and active
                    // flag are refreshed and Suffix is cleared; permissions and all timing
                    // settings keep their stored values.
                    dbEmployee.Title = sysAdmin.Title;
                    dbEmployee.Suffix =  "";
                    dbEmployee.Active = sysAdmin.Active ?? MvcApplication.Component.StaticVariable.Active;
                    dbEmployee.FirstName = sysAdmin.FirstName;
                    dbEmployee.LastName = sysAdmin.LastName;
                    dbEmployee.MiddleName = sysAdmin.MiddleName;
                    dbEmployee.Pass = sysAdmin.Password;
                    _unitOfWork.Add(dbEmployee);
                }
                else
                {
                    // New administrators get admin permission, empty strings for personal fields,
                    // zero department and marital codes, the import time for every auto clock
                    // value, and StaticVariable defaults for all rounding and overtime settings.
                    var employee = new RENRIRA.Web45.Code.Entity.dbEmployee()
                    {
                        Title = sysAdmin.Title,
                        Suffix = "",
                        Active = sysAdmin.Active ?? MvcApplication.Component.StaticVariable.Active,
                        FirstName = sysAdmin.FirstName,
                        LastName = sysAdmin.LastName,
                        MiddleName = sysAdmin.MiddleName,
                        PermAdmin = true,
                        PermEmailAdmin = false,
                        SCode = sysAdmin.SCode,
                        Pass = sysAdmin.Password,
                        EmployeeRoleId = "",
                        BirthDate = "",
                        HireDate = "",
                        HomeArea = "",
                        HomePhone = "",
                        MobileArea = "",
                        MobilePhone = "",
                        LeftDate = "",
                        Address1 = "",
                        Address2 = "",
                        AutoClockinBreak1 = DateTime.Now,
                        AutoClockinLunch = DateTime.Now,
                        MaritalFederal = 0,
                        MaritalState = 0,
                        Memo = "",
                        MaritialName = "",
                        DLunch = MvcApplication.Component.StaticVariable.DLunch,
                        Dep0 = 0,
                        Dep1 = 0,
                        Dep2 = 0,
                        Dep3 = 0,
                        Dep4 = 0,
                        OvertimeCalc = MvcApplication.Component.StaticVariable.OvertimeCalc,
                        AutoClockinBreak2 = DateTime.Now,
                        AutoClockintime = DateTime.Now,
                        AutoClockoutBreak1 = DateTime.Now,
                        AutoClockoutBreak2 = DateTime.Now,
                        AutoClockoutLunch = DateTime.Now,
                        AutoClockoutTime = DateTime.Now,
                        BreakA = MvcApplication.Component.StaticVariable.BreakA,
                        BClockInSpot = MvcApplication.Component.StaticVariable.BClockInSpot,
                        BClockOutSpot = MvcApplication.Component.StaticVariable.BClockOutSpot,
                        BDBreak2 = MvcApplication.Component.StaticVariable.BDBreak2,
                        BDLunch = MvcApplication.Component.StaticVariable.BDLunch,
                        BDbreak = MvcApplication.Component.StaticVariable.BDbreak,
                        BPayDailyOvertime1 = MvcApplication.Component.StaticVariable.BPayDailyOvertime1,
                        BPayDailyOvertime2 = MvcApplication.Component.StaticVariable.BPayDailyOvertime2,
                        BPayPeriodOvertime1 = MvcApplication.Component.StaticVariable.BPayPeriodOvertime1,
                        BPayPeriodOvertime2 = MvcApplication.Component.StaticVariable.BPayPeriodOvertime2,
                        DBreak = MvcApplication.Component.StaticVariable.DBreak,
                        DBreak2 = MvcApplication.Component.StaticVariable.DBreak2,
                        DBreak2A = MvcApplication.Component.StaticVariable.DBreak2A,
                        DLunchA = MvcApplication.Component.StaticVariable.DLunchA,
                        NeedToWorkMinHoursDaily = MvcApplication.Component.StaticVariable.NeedToWorkMinHoursDaily,
                        NeedToWorkOtHoursDaily = MvcApplication.Component.StaticVariable.NeedToWorkOtHoursDaily,

                        OvertimeDay1 = MvcApplication.Component.StaticVariable.OvertimeDay1,
                        OvertimeDay2 = MvcApplication.Component.StaticVariable.OvertimeDay2,
                        OvertimeDay3 = MvcApplication.Component.StaticVariable.OvertimeDay3,
                        OvertimeDay4 = MvcApplication.Component.StaticVariable.OvertimeDay4,
                        OvertimeDay5 = MvcApplication.Component.StaticVariable.OvertimeDay5,
                        OvertimeDay6 = MvcApplication.Component.StaticVariable.OvertimeDay6,
                        OvertimeDay7 = MvcApplication.Component.StaticVariable.OvertimeDay7,
                        ClockOutSpot = MvcApplication.Component.StaticVariable.ClockOutSpot,

                        City = "",
                        ClockInSpot = MvcApplication.Component.StaticVariable.ClockInSpot,

                        ClockSend = MvcApplication.Component.StaticVariable.ClockSend,
                        NeedClockInBy = MvcApplication.Component.StaticVariable.NeedClockInBy,
                        NeedClockOutBy = MvcApplication.Component.StaticVariable.NeedClockOutBy,
                        NeedToWorkMinHoursWeekly = MvcApplication.Component.StaticVariable.NeedToWorkMinHoursWeekly,
                        NeedToWorkOtHoursWeekly = MvcApplication.Component.StaticVariable.NeedToWorkOtHoursWeekly,

                        RoundingClockIn = MvcApplication.Component.StaticVariable.RoundingClockIn,
                        RoundingClockOut = MvcApplication.Component.StaticVariable.RoundingClockOut,

                        RoundingInGrace = 0,
                        RoundingOutGrace = 0,

                        RoundingOutTrim = "",
                        RoundingStart = DateTime.Now,
                        RoundingStop = DateTime.Now,
                        Roundingintrim = "",
                        PayDailyOvertime1 = MvcApplication.Component.StaticVariable.PayDailyOvertime1,
                        PayDailyOvertime2 = MvcApplication.Component.StaticVariable.PayDailyOvertime2,
                        PayPeriodOvertime1 = MvcApplication.Component.StaticVariable.PayPeriodOvertime1,
                        PayPeriodOvertime2 = MvcApplication.Component.StaticVariable.PayPeriodOvertime2,
                        Sex = MvcApplication.Component.StaticVariable.Sex,

                        State = "",
                        TaxId = "",
                        ZipCode = "",
                        DisableMail = MvcApplication.Component.StaticVariable.DisableMail
                    };
                    _unitOfWork.Add(employee);
                    // Only newly created administrators are added to the Admin role; existing ones
                    // keep whatever roles they already have.
                    Roles.AddUserToRole(employee.SCode, "Admin");
                }
            }

            // Updates and new administrators are committed together after the loop.
            _unitOfWork.SaveChanges();
            reader.Close();
        }

        /// <summary>
        /// Restore Log From a zipped backup file.
        /// </summary>
        /// <param name="filePath">Backup file path</param>
        [NonAction]
        public void ImportLogCSV(string filePath)
        {
            // Rows whose DDateTime is empty are skipped; the others are stored with Code 0 and
            // empty IP address and employee fields.
            var path = System.Web.HttpContext.Current.Server.MapPath(filePath);
            if (!File.Exists(path)) return;

            using var reader = new StreamReader(path);
            var csvHelper = new CsvHelper.CsvReader(reader);
            var logs = csvHelper.GetRecords<Entity.ExportEntity.ExportLog>();

            foreach (var log in logs)
            {
                var dbLog = new RENRIRA.Web45.Code.Entity.dbLog();
                if (log.DDateTime != null)
                {
                    dbLog.DDateTime = log.DDateTime.Value;
                    dbLog.MachineName = log.Machine;
                    dbLog.UserName = log.User;
                    dbLog.Action = log.Action;
                    dbLog.TitleOfWindow = log.Caption;
                    dbLog.Code = 0;
                    dbLog.IPAddress = string.Empty;
                    dbLog.ObjEmployee = "";
                    // Each log is added only inside the date check, so a row without a timestamp
                    // is never stored.
                    _unitOfWork.Add(dbLog);
                }
            }

            _unitOfWork.SaveChanges();
            reader.Close();
        }
    }
}
