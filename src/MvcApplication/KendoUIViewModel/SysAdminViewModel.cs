/*
 * Holds one employee record for editing: codes, name parts, title, two flags, a password and a
 * title select list. The constructor fills the select list from a shared static and sets Id and
 * CodeID to StringHolder.Label. It also turns PermAdmin on, so a new instance starts with these
 * defaults until model binding overwrites them. Validation requires SCode (at most 15 characters),
 * FirstName and LastName.
 */
using System.Web;
using System.Web.Mvc;
using System.ComponentModel.DataAnnotations;
using App.Models;


namespace MvcApplication.KendoUIViewModel
{
    public class SysAdminViewModel
    {
        public SysAdminViewModel()
        {
            TitleList = MvcApplication.Component.StaticVariable.TitleList;
            Id = StringHolder.Label;
            CodeID = StringHolder.Label;
            PermAdmin = true;
        }

        private int _code;
        private string _id;
        private string _codeid;
        private string _scode;
        private string _suffix;
        /// <summary>
        /// Not set in the constructor, so Active starts false, unlike PermAdmin.
        /// </summary>
        private bool _active;
        private bool _permadmin;
        private string _title;
        private string _firstname;
        private string _middlename;
        private string _lastname;
        private string _pass;
        private SelectList _titlelist;

        public int Code { get { return _code; } set { _code = value; } }
        /// <summary>
        /// The Display Order values 0 to 4 set where generated views place these fields; Id and
        /// CodeID share 0, ahead of SCode.
        /// </summary>
        [Display(Name = "Id", Order =0)]
        public string Id { get { return _id; } set { _id = value; } }
        [Display(Name = "CodeID", Order = 0)]
        public string CodeID { get { return _codeid; } set { _codeid = value; } }
        
        [StringLength(15, ErrorMessage = "Max 15 characters long.")]
        [Display(Name = "Code", Order = 1)]
        [Required(ErrorMessage = "Please enter an Employee Code")]
        public string SCode { get { return _scode; } set { _scode = value; } }
        public string Suffix { get { return _suffix; } set { _suffix = value; } }
        public bool Active { get { return _active; } set { _active = value; } }
        public bool PermAdmin { get { return _permadmin; } set { _permadmin = value; } }
        [Display(Name = "Title")]
        public string Title { get { return _title; } set { _title = value; } }

        [Required(ErrorMessage = "Please enter an Employee First Name")]
        [Display(Name = "First Name", Order = 2)]
        public string FirstName { get { return _firstname; } set { _firstname = value; } }
        [Display(Name = "Middle", Order = 3)]
        public string MiddleName { get { return _middlename; } set { _middlename = value; } }
        [Display(Name = "Last Name", Order = 4)]
        [Required(ErrorMessage = "Please enter an Employee Last Name")]
        public string LastName { get { return _lastname; } set { _lastname = value; } }

        /// <summary>
        /// A null Pass passes validation; any other value must be 5 to 100 characters. In the
        /// message, {0} becomes the property name and {2} the minimum length of 5.
        /// </summary>
        [DataTypeAttribute(DataType.Password)]
        [StringLength(100, ErrorMessage = "The {0} must be at least {2} characters long.", MinimumLength = 5)]
        public string Pass { get { return _pass; } set { _pass = value; } }

        public SelectList TitleList { get { return _titlelist; } set { _titlelist = value; } }

    }
}
