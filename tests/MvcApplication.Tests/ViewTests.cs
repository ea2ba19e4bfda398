/*
 * Checks that the Razor views of the web project exist and compile. It first asserts that each
 * view the actions render by name has a .cshtml file. Then it turns each .cshtml file into C#
 * source with a Razor host set up from the pages element of Views/web.config. Finally it compiles
 * all the sources in one pass against framework assemblies and the web project's bin folder.
 */
using System.CodeDom.Compiler;
using System.IO;
using System.Linq;
using System.Web.Mvc.Razor;
using System.Web.Razor;
using System.Xml.Linq;
using Microsoft.CSharp;
using Xunit;

namespace MvcApplication.Tests
{
  public class ViewTests
  {
    /// <summary>
    /// Every view of the web project compiles as the program compiles it: Razor generates its code with the host and
    /// settings of Views/web.config, the C# compiler builds that code against the web project's bin/.
    /// </summary>
    [Fact]
    public void EveryViewCompilesAgainstTheWebProject()
    {
      string bin = Path.GetDirectoryName(typeof(ViewTests).Assembly.Location);
      // The path assumes the source tree's src folder sits three levels above the test assembly's
      // folder.
      string views = Path.GetFullPath(Path.Combine(bin, "../../../src/MvcApplication/Views"));
      // The views the actions render by name; those named by hidden strings have no file.
      string[] rendered = { "Admin/Index_Kendo", "Admin/ChangePassword", "Admin/ChangePasswordSuccess", "Admin/EmployeeList_Kendo",
        "Admin/" + MvcApplication.Component.StaticVariable.AdminRoleEmployeeCreateAction, "Admin/SysAdminCreate", "Admin/SysAdminUpdateTableAjaxEditing",
        "Admin/Depart/DepartmnetList", "Admin/TimeList", "Admin/TimeListCreate", "Admin/Company", "Admin/BackupDatabase", "Admin/RestoreDb",
        "Admin/ExportEmployee", "Admin/ResetDb", "Admin/DeleteTimeStamps", "Admin/DeleteTimeStampsCheck", "Admin/DateCalculation", "Admin/About",
        "Admin/Update", "Client/Index", "Client/TimeListDetail", "Client/TimeList", "Client/Reminder", "Client/MailBox", "Client/ChangePassword",
        "Client/ChangePasswordSuccess", "Account/Login", "Shared/Error" };
      // The lambda picks the names with no matching .cshtml, so a failure lists every missing
      // view.
      Assert.DoesNotContain(rendered, name => !File.Exists(Path.Combine(views, name + ".cshtml")));
      // Single() throws unless Views/web.config has exactly one pages element.
      XElement pages = XDocument.Load(Path.Combine(views, "web.config")).Descendants("pages").Single();
      var sources = Directory.GetFiles(views, "*.cshtml", SearchOption.AllDirectories).OrderBy(f => f).Select(file =>
      {
        // The virtual path is ~/Views plus the file's path below the views folder with forward
        // slashes: views\Admin\About.cshtml gives ~/Views/Admin/About.cshtml.
        var host = new MvcWebPageRazorHost("~/Views" + file.Substring(views.Length).Replace('\\', '/'), file);
        host.DefaultPageBaseClass = (string)pages.Attribute("pageBaseType");
        foreach (XElement ns in pages.Descendants("add"))
        {
          host.NamespaceImports.Add((string)ns.Attribute("namespace"));
        }
        using (var reader = new StreamReader(file))
        {
          GeneratorResults razor = new RazorTemplateEngine(host).GenerateCode(reader, null, null, file);
          // A parse failure stops the test at that file and reports its parser errors.
          Assert.True(razor.Success, file + ": " + string.Join("; ", razor.ParserErrors.Select(e => e.ToString())));
          var code = new StringWriter();
          new CSharpCodeProvider().GenerateCodeFromCompileUnit(razor.GeneratedCode, code, new CodeGeneratorOptions());
          return code.ToString();
        }
      }).ToArray();
      // Referencing every dll in the web project's bin lets views use its types.
      var options = new CompilerParameters(new[] { "System.dll", "System.Core.dll", "Microsoft.CSharp.dll", "System.Web.dll",
        "System.ComponentModel.DataAnnotations.dll" }.Concat(Directory.GetFiles(Path.Combine(views, "../bin"), "*.dll")).ToArray());
      CompilerResults results = new CSharpCodeProvider().CompileAssemblyFromSource(options, sources);
      // An empty Views folder also fails, through the sources.Length check.
      Assert.True(sources.Length > 0 && !results.Errors.HasErrors, string.Join("\n", results.Errors.Cast<CompilerError>().Select(e => e.ToString())));
    }
  }
}
