/*
 * Carries the export and import form data and checks uploaded files by their extension.
 * ExportViewModel holds the chosen Selection, a file name and one upload checked by
 * ValidateFileCSV. ImportViewModel inherits all of that and adds a second upload checked by
 * ValidateFileZip. Both attributes extend RequiredAttribute, so a missing file fails just as a
 * wrong extension does.
 */
namespace MvcApplication.KendoUIViewModel
{
    using Mindscape.LightSpeed.Linq;
    using System.Web;
    using System.ComponentModel.DataAnnotations;
    using System.Web.Mvc;
    using App.Models;

    public class ExportViewModel
    {
        private Selection _selectedValue;

        public Selection SelectedValue
        {
            get { return _selectedValue; }
            set { _selectedValue = value; }
        }

        private string _fileName;

        public string FileName
        {
            get { return _fileName; }
            set { _fileName = value; }
        }

        [ValidateFileCSV(ErrorMessage = "Specify a CSV file. (Comma-separated values)")]
        public HttpPostedFileBase FileBase { get; set; }
    }

    /// <summary>
    /// Because FileBase is inherited along with its attribute, validating an import model checks
    /// both uploads.
    /// </summary>
    public class ImportViewModel : ExportViewModel
    {
        [ValidateFileZip(ErrorMessage = "Specify a Zip file. (Comma-separated values)")]
        public HttpPostedFileBase FileRestore { get; set; }
    }

    public class ValidateFileZipAttribute : RequiredAttribute
    {
        public override bool IsValid(object value)
        {
            HttpPostedFileBase file = value as HttpPostedFileBase;
            // A null value, or one that is not an HttpPostedFileBase, fails the check.
            if (file == null)
                return false;

            var fileName = file.FileName.ToLower();
            // Takes the text after the last dot. For example, "Data.Backup.ZIP" lowercases to
            // "data.backup.zip", the last dot is at index 11, and the extension is "zip". With no
            // dot, LastIndexOf gives -1, so the whole name is used.
            var extension = fileName.Substring(fileName.LastIndexOf('.') + 1);

            // String == is an ordinal comparison, so the StringTable value must equal the
            // lowercased extension exactly.
            if (extension == StringTable.je(14561))
            {
                return true;
            }
            return false;
        }
    }

    public class ValidateFileCSVAttribute : RequiredAttribute
    {
        public override bool IsValid(object value)
        {
            HttpPostedFileBase file = value as HttpPostedFileBase;
            if (file == null)
                return false;

            var fileName = file.FileName.ToLower();
            // Uses the same extension rule as the Zip attribute, so a name without a dot is
            // compared whole.
            var extension = fileName.Substring(fileName.LastIndexOf('.') + 1);

            if (extension == StringTable.je(14568))
            {
                return true;
            }
            return false;
        }
    }
}

namespace MvcApplication.KendoUIViewModel
{
    /// <summary>
    /// The list that an export writes.
    /// </summary>
    public enum Selection
    {
        /// <summary>
        /// No member has an explicit value, so Employee is 0 and each later member counts up to
        /// Email at 5. Reordering the members changes those numbers.
        /// </summary>
        Employee,
        Department,
        Company,
        Log,
        TimeList,
        Email
    }
}
