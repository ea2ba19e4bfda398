/*
 * Runs the admin backup and restore end to end. A shared fill step seeds a fresh TestSite, the
 * backup action's file result is written into an in-memory response, and the zip is checked entry
 * by entry. The zip is then edited and posted through the upload handler as a multipart form into
 * a second, empty site, and the restored rows are read back. Other tests check that an upload that
 * is not a zip throws and changes nothing, that the controller's own restore refuses a null file
 * and reads blank employee cells, and that the CSV export picks its list from a posted selection.
 * The helpers Body, Blank and Upload and three private fakes stand in for the web host.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Hosting;
using System.Web.Mvc;
using System.Web.Routing;
using jQuery_File_Upload.MVC3.Upload;
using MvcApplication.Controllers;
using RENRIRA.Web45.Code.Component;
using RENRIRA.Web45.Code.Entity;
using Xunit;

namespace MvcApplication.Tests
{
  public class BackupTests
  {
    /// <summary>
    /// Fixed time used by every seeded row, so restored values can be compared exactly; the time
    /// record's out is nine hours later.
    /// </summary>
    private static readonly DateTime In = new DateTime(2024, 5, 6, 8, 0, 0);

    /// <summary>An employee (with a department), a company, a time record, a mail and a log.</summary>
    private static void Fill(TestSite site)
    {
      // The third argument is the department code, 2, that Dept.csv and the restored Dep0 are
      // later checked against.
      site.AddEmployee("E1", "pw", 2);
      // The name holds a comma and double quotes so the CSV quoting is exercised: Cust.csv is
      // expected to hold it as "Firm, ""One""" with the inner quotes doubled.
      site.Data.Add(new dbCompany { Code = 1, CompanyName = "Firm, \"One\"", City = "Town" });
      site.Data.Add(new dbTimeList { DateIn = In, DateOut = In.AddHours(9), ReasonIn = "in", ReasonOut = "out", EmployeeId = "E1", DeptId = "2" });
      // The body carries markup, yet Email.csv and the restored mail are both expected to hold
      // only "Hi", so the tags are lost on the way into the backup.
      site.Data.Add(new dbMail { Subject = "Hello", Body = "<b>Hi</b>", SendDate = In, EmployeeFrom = "Admin", EmployeeTo = "E1" });
      site.Data.Add(new dbLog { DDateTime = In, Action = "Saved", UserName = "Admin", TitleOfWindow = "Window", MachineName = "pc" });
      // A single save commits every seeded row before any controller action reads the store.
      site.Data.SaveChanges();
    }

    [Fact]
    public void ABackupRestoredThroughTheUploadHandlerBringsTheRowsBack()
    {
      // Declared outside the using so the bytes outlive the first site; the second site starts
      // empty and only the restore can fill it.
      byte[] zip;
      using (var site = new TestSite())
      {
        Fill(site);
        // Invoke runs BackupDb as the user Admin, and Body executes the returned result against an
        // in-memory response to get the zip bytes.
        zip = Body(site.Invoke(new AdminController(), "BackupDb", "Admin"));
        using (var backup = Ionic.Zip.ZipFile.Read(new MemoryStream(zip)))
        {
          Func<string, string> text = name => new StreamReader(backup[name].OpenReader()).ReadToEnd();
          // Each check looks for a quoted value followed by a comma, that is, a field that is not
          // the last one on its row.
          Assert.Contains("\"E1\",", text("Emp.csv"));
          Assert.Contains("\"2\",\"Dept 2\"", text("Dept.csv"));
          Assert.Contains("\"Firm, \"\"One\"\"\",", text("Cust.csv"));
          Assert.Contains("\"Saved\",", text("Log.csv"));
          Assert.Contains("\"in\",\"out\",", text("Actg.csv"));
          Assert.Contains("\"Hello\",\"Hi\",", text("Email.csv"));
          // The Admin account is expected in its own entry, Sysadmin.csv, alongside the employees
          // of Emp.csv.
          Assert.Contains("\"Admin\",", text("Sysadmin.csv"));
        }
      }

      // blank numbers and flags of Emp.csv and Sysadmin.csv read as no value: the defaults of a new account
      zip = Blank(Blank(Blank(zip, "Emp.csv", "iDLunch"), "Emp.csv", "bDLunch"), "Sysadmin.csv", "Active");
      // A fresh site without the seeded rows, so every assertion below depends on what the upload
      // restored.
      using (var site = new TestSite())
      {
        // A successful upload is expected to answer with an empty JSON array and nothing else.
        Assert.Equal("[]", Upload("backup.zip", zip));
        // A new unit of work reads the rows the handler stored.
        var data = RENRIRA.Web45.MvcApplication.LightSpeedContext.CreateUnitOfWork();
        var employee = data.dbEmployees.Single(e => e.SCode == "E1");
        // The password is stored encrypted; decrypting it with the membership provider's key shows
        // that "pw" survives the backup and restore.
        Assert.Equal(new object[] { "E1", 2, "pw" }, new object[] { employee.FirstName, employee.Dep0, RENRIRA.Utils.CryptographyManager.Decrypt(employee.Pass, MvcApplication.CustomizeMembership.WelralioMembershipProvider.PasswordKey) });
        // The iDLunch and bDLunch columns were blanked above, so these fields are expected to fall
        // back to the StaticVariable defaults.
        Assert.Equal(new object[] { MvcApplication.Component.StaticVariable.DLunch, MvcApplication.Component.StaticVariable.BDLunch }, new object[] { employee.DLunch, employee.BDLunch });
        Assert.Equal("Dept 2", data.dbDepts.Single(d => d.Code == 2).Name);
        Assert.Equal(new[] { "Firm, \"One\"", "Town" }, data.dbCompanies.Select(c => new[] { c.CompanyName, c.City }).Single());
        var time = data.dbTimeLists.Single();
        Assert.Equal(new object[] { In, In.AddHours(9), "in", "out", "E1", "2" }, new object[] { time.DateIn, time.DateOut, time.ReasonIn, time.ReasonOut, time.EmployeeId, time.DeptId });
        var mail = data.dbMails.Single();
        Assert.Equal(new object[] { "Hello", "Hi", In, "Admin", "E1" }, new object[] { mail.Subject, mail.Body, mail.SendDate, mail.EmployeeFrom, mail.EmployeeTo });
        var log = data.dbLogs.Single();
        Assert.Equal(new object[] { In, "Saved", "Admin", "Window", "pc" }, new object[] { log.DDateTime, log.Action, log.UserName, log.TitleOfWindow, log.MachineName });
        // The Active column of Sysadmin.csv was blanked too, yet Admin is expected back as active
        // and with admin permission.
        Assert.Equal(new[] { true, true }, data.dbEmployees.Where(e => e.SCode == "Admin").Select(e => new[] { e.PermAdmin, e.Active }).Single());
      }
    }

    [Fact]
    public void AnUploadThatIsNotAZipFailsAndLeavesTheDataAlone()
    {
      using (var site = new TestSite())
      {
        Fill(site);
        // The zip library's exception escapes the handler, so the failure reaches the caller
        // instead of being written into the answer.
        Assert.Throws<Ionic.Zip.ZipException>(() => Upload("backup.zip", Encoding.ASCII.GetBytes("not a zip")));
        var data = RENRIRA.Web45.MvcApplication.LightSpeedContext.CreateUnitOfWork();
        // The seeded employee and mail are still there, so a failed restore must not clear any
        // table before the archive has been read.
        Assert.Equal(new[] { "E1", "Hello" }, new[] { data.dbEmployees.Single(e => e.SCode == "E1").SCode, data.dbMails.Single().Subject });
        // The rejected upload leaves no copy in the files folder.
        Assert.False(File.Exists(HttpContext.Current.Server.MapPath("~/files/backup.zip")));
      }
    }

    [Fact]
    public void TheControllersRestoreKeepsTheDataWithoutAZipAndTakesBlankEmployeeCells()
    {
      using (var site = new TestSite())
      {
        Fill(site);
        // A request of the host, which maps the restore's folder.
        HttpContext.Current = new HttpContext(new SimpleWorkerRequest("", "", new StringWriter()));
        // The controller gets a POST context with an empty form, so the action runs with no posted
        // values.
        var controller = new AdminController();
        controller.ControllerContext = new ControllerContext(new TestHttpContext("POST", new System.Collections.Specialized.NameValueCollection(), null), new RouteData(), controller);
        // A null file is refused with ArgumentException before any table is touched.
        Assert.Throws<ArgumentException>(() => controller.RestoreDbFromFile(null, HttpContext.Current));
        var data = RENRIRA.Web45.MvcApplication.LightSpeedContext.CreateUnitOfWork();
        // Each table still holds exactly its one seeded row.
        Assert.Equal(new object[] { 1, 1, 1, 1 }, new object[] { data.dbDepts.Count(), data.dbCompanies.Count(), data.dbTimeLists.Count(), data.dbMails.Count() });
        Assert.True(data.dbEmployees.Any(e => e.SCode == "E1"));

        // An employee row of the restore's CSV with nothing but its code.
        var columns = typeof(Entity.ExportEntity.ExportEmployee).GetProperties().Select(p => p.Name).ToList();
        // The header is the ExportEmployee property names; the one data row is blank except
        // EmployeeCode, E9. Both rows end with a bare LF.
        File.WriteAllText(Path.Combine(TestSite.AppData, "blank.csv"), string.Join(",", columns) + "\n" + string.Join(",", columns.Select(c => c == "EmployeeCode" ? "E9" : "")) + "\n");
        // The app-relative path must map to TestSite.AppData, where the file was just written.
        controller.ImportEmployeeCSV("~/App_Data/blank.csv");
        // Removed straight after the import so no other test finds it in the data folder.
        File.Delete(Path.Combine(TestSite.AppData, "blank.csv"));
        var blank = RENRIRA.Web45.MvcApplication.LightSpeedContext.CreateUnitOfWork().dbEmployees.Single(e => e.SCode == "E9");
        // Blank cells are expected to give department 1 and a lunch of 60.
        Assert.Equal(new object[] { 1, 60 }, new object[] { blank.Dep0, blank.DLunch });
      }
    }

    /// <summary>
    /// Each case names the posted selection, the expected download name and one row fragment; "7"
    /// matches no list and is expected to give an EmptyResult with no file.
    /// </summary>
    [Theory]
    [InlineData("Employee", "Employee_List.csv", "\"E1\",")]
    [InlineData("Department", "Department_List.csv", "\"2\",\"Dept 2\"")]
    [InlineData("Company", "Company_List.csv", "\"Firm, \"\"One\"\"\",")]
    [InlineData("Log", "Log_List.csv", "\"Saved\",\"Admin\"")]
    [InlineData("TimeList", "TimeList_List.csv", "\"in\",\"out\",")]
    [InlineData("Email", "Email_List.csv", "\"Hello\",\"Hi\",")]
    [InlineData("7", null, null)]
    public void ExportWritesTheChosenListAsCsv(string selection, string fileName, string row)
    {
      using (var site = new TestSite())
      {
        Fill(site);
        // Values.Of builds the form with SelectedValue set to the case's selection.
        var result = site.Invoke(new AdminController(), "ExportEmployeeListToCsv", "Admin", "POST", Values.Of("SelectedValue", selection));
        Assert.Equal(fileName == null ? typeof(EmptyResult) : typeof(CsvActionResult), result.GetType());
        if (fileName != null)
        {
          Assert.Equal(fileName, ((FileResult)result).FileDownloadName);
          // The body is decoded as UTF-8 before the fragment is searched for.
          Assert.Contains(row, Encoding.UTF8.GetString(Body(result)));
        }
      }
    }

    /// <summary>What a file result writes to the response.</summary>
    private static byte[] Body(ActionResult result)
    {
      // The fake response keeps everything written to OutputStream.
      var response = new Response();
      // Context overrides only Response, so a result that reads any other member of
      // HttpContextBase gets the base class's NotImplementedException.
      result.ExecuteResult(new ControllerContext(new Context(response), new RouteData(), new AdminController()));
      return response.Written.ToArray();
    }

    /// <summary>The backup with one column of one of its CSV files blank on every row (the files' values hold no commas).</summary>
    private static byte[] Blank(byte[] zip, string file, string column)
    {
      using (var backup = Ionic.Zip.ZipFile.Read(new MemoryStream(zip)))
      {
        // Rows are split on LF and cells on bare commas, so a quoted cell that holds a comma would
        // be cut apart.
        var rows = new StreamReader(backup[file].OpenReader()).ReadToEnd().Split('\n').Select(r => r.Split(',')).ToList();
        // Header cells are compared with their quotes trimmed; a column that is not found gives
        // -1, and the indexer below then throws.
        var at = Array.FindIndex(rows[0], c => c.Trim('"') == column);
        // Rows with too few cells are left alone, such as the empty row after a trailing LF.
        rows.Skip(1).Where(r => r.Length > at).ToList().ForEach(r => r[at] = "");
        // The rows are joined again with LF and commas and written over the same entry.
        backup.UpdateEntry(file, Encoding.UTF8.GetBytes(string.Join("\n", rows.Select(r => string.Join(",", r)))));
        var result = new MemoryStream();
        // Saving into a new stream gives the edited archive as bytes.
        backup.Save(result);
        return result.ToArray();
      }
    }

    /// <summary>Posts one file to the upload handler as the upload widget does (a multipart form); returns the answer.</summary>
    private static string Upload(string name, byte[] file)
    {
      var answer = new StringWriter();
      // The worker request feeds the fake multipart post into a real HttpContext and writes the
      // reply into answer.
      var context = new HttpContext(new FilePost(name, file, answer));
      // Set as the current context because the handler, and MapPath below, read it from there.
      HttpContext.Current = context;
      // The upload folder has to exist before the handler writes into it.
      Directory.CreateDirectory(context.Server.MapPath("~/files/"));
      new UploadHandler().ProcessRequest(context);
      // Flush pushes the buffered reply into answer before it is read.
      context.Response.Flush();
      return answer.ToString();
    }

    /// <summary>
    /// Minimal context that gives a result nothing but the fake response.
    /// </summary>
    private class Context : HttpContextBase
    {
      private readonly HttpResponseBase _response;
      public Context(HttpResponseBase response) { _response = response; }
      public override HttpResponseBase Response { get { return _response; } }
    }

    /// <summary>
    /// No-op overrides let file results set headers and flush without a real connection.
    /// </summary>
    private class Response : HttpResponseBase
    {
      public readonly MemoryStream Written = new MemoryStream();
      public override Stream OutputStream { get { return Written; } }
      public override string ContentType { get; set; }
      public override bool BufferOutput { get; set; }
      public override void AddHeader(string name, string value) { }
      public override void Clear() { }
      public override void Close() { }
      public override void Flush() { }
    }

    /// <summary>
    /// Worker request that poses as the upload widget's POST of a single file.
    /// </summary>
    private class FilePost : SimpleWorkerRequest
    {
      private readonly byte[] _body;

      /// <summary>
      /// The handler page is the request's path; answer receives the response.
      /// </summary>
      public FilePost(string name, byte[] file, TextWriter answer) : base("UploadHandler.ashx", "", answer)
      {
        // The part header uses the boundary b and the field name files[], with the file's name and
        // a zip content type.
        var head = "--b\r\nContent-Disposition: form-data; name=\"files[]\"; filename=\"" + name + "\"\r\nContent-Type: application/zip\r\n\r\n";
        // The body is the part header, the raw file bytes and the closing boundary, in that order.
        _body = Encoding.ASCII.GetBytes(head).Concat(file).Concat(Encoding.ASCII.GetBytes("\r\n--b--\r\n")).ToArray();
      }

      public override string GetHttpVerbName() { return "POST"; }
      public override string GetKnownRequestHeader(int index)
      {
        // Only Content-Type, naming the boundary, and Content-Length, the body's byte count, are
        // answered; every other known header is null.
        return index == HeaderContentType ? "multipart/form-data; boundary=b" : index == HeaderContentLength ? _body.Length.ToString() : null;
      }
      public override byte[] GetPreloadedEntityBody() { return _body; }
      /// <summary>
      /// With the whole body preloaded, the runtime reads nothing more from a connection.
      /// </summary>
      public override bool IsEntireEntityBodyIsPreloaded() { return true; }
    }
  }
}
