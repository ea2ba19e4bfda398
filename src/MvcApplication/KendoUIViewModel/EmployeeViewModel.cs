/*
 * Holds one employee record for MVC views, covering identity, names, contact details, dates,
 * permissions, hour targets, overtime, tax, rounding and clock settings, plus dropdown sources.
 * Data annotations on a few properties set label text and display order, and they drive model
 * validation when MVC binds a posted form. The constructor fills the dropdown sources from
 * StaticVariable and starts the department list and the accounting-times collection empty, so
 * views can add to them without null checks. Nothing here loads or saves data; callers fill and
 * read the properties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;

using MvcApplication.Component;

using static RENRIRA.Web45.Code.Entity.TimeLists;

namespace MvcApplication.KendoUIViewModel
{
    public class EmployeeViewModel
    {
        /// <summary>
        /// The integer Code has no validation attributes; the code the user types, which binding
        /// checks, is SCode below.
        /// </summary>
        public int Code { get; set; }
        /// <summary>
        /// A 16-character SCode fails with "Max 15 characters long.", and a missing one fails with
        /// the Required message instead.
        /// </summary>
        [Display(Name = "Code", Order = 1)]
        [StringLength(15, ErrorMessage = "Max 15 characters long.")]
        [Required(ErrorMessage = "Please enter an Employee Code")]
        public string SCode { get; set; }
        [Display(Name = "Title")]
        public string Title { get; set; }
        /// <summary>
        /// FirstName and LastName are required but MiddleName is not; Order values 1 to 4 rank
        /// SCode, FirstName, MiddleName and LastName, while other labelled properties set no Order.
        /// </summary>
        [Display(Name = "First Name", Order = 2)]
        [Required(ErrorMessage = "Please enter an Employee First Name")]
        public string FirstName { get; set; }
        [Display(Name = "Middle", Order = 3)]
        public string MiddleName { get; set; }
        [Display(Name = "Last Name", Order = 4)]
        [Required(ErrorMessage = "Please enter an Employee Last Name")]
        public string LastName { get; set; }
        /// <summary>
        /// Labelled Gender but typed int with no range check, so any integer binds.
        /// </summary>
        [Display(Name = "Gender")]
        public int Sex { get; set; }
        [Display(Name = "Account Balance")]
        public float AccountBalance { get; set; }
        [Display(Name = "Address")]
        public string Address1 { get; set; }
        public int MaritalState { get; set; }
        public int MaritalFederal { get; set; }
        /// <summary>
        /// In the message, {0} is the display name, which falls back to "Pass" because no Display
        /// attribute is given, and {2} is MinimumLength. A 3-character value yields "The Pass must
        /// be at least 4 characters long.", and a 101-character value yields the same text. A null
        /// value passes because StringLength accepts null and no Required is present.
        /// </summary>
        [DataType(DataType.Password)]
        [StringLength(100, ErrorMessage = "The {0} must be at least {2} characters long.", MinimumLength = 4)]
        public string Pass { get; set; }
        public string BarCode { get; set; }
        public string MaritialName { get; set; }
        /// <summary>
        /// BirthDate, HireDate and LeftDate each come as a nullable DateTime, a string with suffix
        /// 1 and a bool with suffix Enabled; nothing in this class links the three, so whoever
        /// fills the model decides how they relate.
        /// </summary>
        public DateTime? BirthDate { get; set; }
        public string BirthDate1 { get; set; }
        public bool BirthDateEnabled { get; set; }
        public DateTime? HireDate { get; set; }
        public string HireDate1 { get; set; }
        public bool HireDateEnabled { get; set; }
        public DateTime? LeftDate { get; set; }
        public string LeftDate1 { get; set; }
        public bool LeftDateEnabled { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string ZipCode { get; set; }
        public string HomePhone { get; set; }
        public string MobilePhone { get; set; }
        public string Pager { get; set; }
        public string EmergencyPhone { get; set; }
        public bool Active { get; set; }
        public string Memo { get; set; }
        public bool PermAdmin { get; set; }
        public bool PermEmailAdmin { get; set; }
        public bool DisableMail { get; set; }
        public bool PermTimeList { get; set; }
        public bool PermEmployeeList { get; set; }
        public bool PermDepartmentList { get; set; }
        public bool PermEmployeeLoginList { get; set; }
        public bool HoursEnable { get; set; }
        public float DailyHoursWorked { get; set; }
        public float NeedClockInBy { get; set; }
        public float NeedClockOutBy { get; set; }
        public float NeedToWorkMinHoursDaily { get; set; }
        public float NeedToWorkOtHoursDaily { get; set; }
        public float NeedToWorkMinHoursWeekly { get; set; }
        public float NeedToWorkOtHoursWeekly { get; set; }
        public string TaxId { get; set; }
        /// <summary>
        /// Five department slots pair a name (Department0 to 4) with an id (DepartmentId0 to 4); an
        /// unset id reads 0, not null.
        /// </summary>
        public string Department0 { get; set; }
        public string Department1 { get; set; }
        public string Department2 { get; set; }
        public string Department3 { get; set; }
        public string Department4 { get; set; }
        public int DepartmentId0 { get; set; }
        public int DepartmentId1 { get; set; }
        public int DepartmentId2 { get; set; }
        public int DepartmentId3 { get; set; }
        public int DepartmentId4 { get; set; }
        /// <summary>
        /// The eight auto clock times are nullable, so an unset time is distinct from midnight.
        /// </summary>
        public DateTime? AutoClockinTime { get; set; }
        public DateTime? AutoClockoutTime { get; set; }
        public DateTime? AutoClockinLunch { get; set; }
        public DateTime? AutoClockoutLunch { get; set; }
        public DateTime? AutoClockinBreak1 { get; set; }
        public DateTime? AutoClockoutBreak1 { get; set; }
        public DateTime? AutoClockinBreak2 { get; set; }
        public DateTime? AutoClockoutBreak2 { get; set; }
        /// <summary>
        /// Each B-prefixed bool here sits beside a same-named int; the class itself does not tie
        /// one to the other.
        /// </summary>
        public bool BPayDailyOvertime1 { get; set; }
        public int PayDailyOvertime1 { get; set; }
        public bool BPayPeriodOvertime1 { get; set; }
        public int PayPeriodOvertime1 { get; set; }
        public bool BPayDailyOvertime2 { get; set; }
        public int PayDailyOvertime2 { get; set; }
        public bool BPayPeriodOvertime2 { get; set; }
        public int PayPeriodOvertime2 { get; set; }
        public float OvertimeCalc { get; set; }
        public float OvertimeDay1 { get; set; }
        public float OvertimeDay2 { get; set; }
        /// <summary>
        /// Seven bools BOvertimeDay1 to 7 pair by number with seven floats OvertimeDay1 to 7, which
        /// are split across this block.
        /// </summary>
        public bool BOvertimeDay1 { get; set; }
        public bool BOvertimeDay2 { get; set; }
        public bool BOvertimeDay3 { get; set; }
        public bool BOvertimeDay4 { get; set; }
        public bool BOvertimeDay5 { get; set; }
        public bool BOvertimeDay6 { get; set; }
        public bool BOvertimeDay7 { get; set; }
        public float OvertimeDay3 { get; set; }
        public float OvertimeDay4 { get; set; }
        public float OvertimeDay5 { get; set; }
        public float OvertimeDay6 { get; set; }
        public float OvertimeDay7 { get; set; }
        /// <summary>
        /// Inside this class the name DayOfWeek resolves to this int property, so the
        /// System.DayOfWeek enum must be written with its namespace here.
        /// </summary>
        public int DayOfWeek { get; set; }
        public string HomeArea { get; set; }
        public string MobileArea { get; set; }
        public int NodFederal { get; set; }
        public int NodState { get; set; }
        public int NodCade4 { get; set; }
        public int NodCtw4 { get; set; }
        public bool ExFederal { get; set; }
        public bool ExState { get; set; }
        public bool ExFICA { get; set; }
        public bool ExSDI { get; set; }
        public bool ExMedicare { get; set; }
        public bool ExLocal { get; set; }
        public bool ExSUTA { get; set; }
        public bool ExFUTA { get; set; }
        public string EmergencyArea { get; set; }
        public string PagerArea { get; set; }
        public bool BDbreak { get; set; }
        public bool BDLunch { get; set; }
        public int DBreak { get; set; }
        public int DLunch { get; set; }
        public string Memo2 { get; set; }
        public int BreakA { get; set; }
        public int DLunchA { get; set; }
        public bool BDBreak2 { get; set; }
        public int DBreak2 { get; set; }
        public int DBreak2A { get; set; }
        public DateTime? RoundingStart { get; set; }
        public DateTime? RoundingStop { get; set; }
        public bool BClockInSpot { get; set; }
        public bool BClockOutSpot { get; set; }
        public int ClockInSpot { get; set; }
        public int ClockOutSpot { get; set; }
        public string MemoSpot { get; set; }
        public bool ClockSend { get; set; }
        public string EmpNo { get; set; }
        public bool RoundingClockIn { get; set; }
        public bool RoundingClockOut { get; set; }
        /// <summary>
        /// Both rounding trims come as a nullable DateTime plus a string with suffix 1, like the
        /// birth, hire and left dates.
        /// </summary>
        public DateTime? RoundingInTrim { get; set; }
        public string RoundingInTrim1 { get; set; }
        public DateTime? RoundingInGrace { get; set; }
        public DateTime? RoundingOutTrim { get; set; }
        public string RoundingOutTrim1 { get; set; }
        public DateTime? RoundingOutGrace { get; set; }
        public string Suffix { get; set; }
        public int CounterMail { get; set; }
        /// <summary>
        /// TitleList and OvertimeCalculations are set from StaticVariable in the constructor, while
        /// DeptsList starts as a new empty list for each instance.
        /// </summary>
        public SelectList TitleList { get; set; }
        public List<SelectListItem> DeptsList { get; set; }
        public SelectList OvertimeCalculations { get; set; }
        /// <summary>
        /// Declared as ICollection, but the constructor stores a HashSet, so adding the same item
        /// twice keeps one copy under AccountingTimesViewModel's equality.
        /// </summary>
        public ICollection<AccountingTimesViewModel> AccountingTimes { get; set; }
        /// <summary>
        /// TimeStatus comes through the static import of TimeLists; the constructor leaves this
        /// property at its default.
        /// </summary>
        public TimeStatus EmployeeCurrentStatus { get; set; }

        /// <summary>
        /// Runs on each new instance, including the one MVC creates while binding a form, so the
        /// dropdown sources and collections are in place before any property is read.
        /// </summary>
        public EmployeeViewModel()
        {
            TitleList = StaticVariable.TitleList;
            DeptsList = new List<SelectListItem>();
            OvertimeCalculations = StaticVariable.OvertimeCalculateType;
            // These nulls and the zero for CounterMail match the defaults the runtime already
            // gives, so removing them changes no behaviour.
            AutoClockinTime = null;
            AutoClockoutTime = null;
            AutoClockinLunch = null;
            AutoClockoutLunch = null;
            AutoClockinBreak1 = null;
            AutoClockoutBreak1 = null;
            AutoClockinBreak2 = null;
            AutoClockoutBreak2 = null;
            BirthDate = null;
            RoundingInTrim = null;
            RoundingStart = null;
            RoundingStop = null;
            RoundingOutGrace = null;
            RoundingOutTrim = null;
            RoundingInGrace = null;
            HireDate = null;
            LeftDate = null;
            CounterMail = 0;
            // A non-null empty set lets views enumerate and callers add without first checking for
            // null.
            AccountingTimes = new HashSet<AccountingTimesViewModel>();
        }
    }
}
