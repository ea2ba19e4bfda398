/*
 * Carries one time-record row between an MVC view and its controller as plain get/set properties
 * over private fields, with no logic or cross-field checks of its own. Data-annotation attributes
 * supply the form labels and the validation the MVC model binder applies. Only DateIn1 and
 * DeptCode are marked Required, so a post with either blank leaves ModelState invalid. Each date
 * appears twice, as a DateTime and as a text string, and setting one of the pair leaves the other
 * unchanged.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace MvcApplication.KendoUIViewModel
{
    public class AccountingTimesViewModel
    {
        private int code;
        private string id;
        private DateTime dateIn;
        private DateTime dateOut;
        private string dateIn1;
        private string dateOut1;
        private string time;
        private string reasonin;
        private string reasonout;
        private bool pause;
        private bool otor1;
        private bool otor2;
        private string deptcode;
        private string employee;
        private string employeename;
        private string employeescode;

        /// <summary>
        /// An empty parameterless constructor lets the model binder create the instance. Every
        /// field starts at its default: 0, null, false or DateTime.MinValue.
        /// </summary>
        public AccountingTimesViewModel()
        {
 
        }

        public Int32 Code
        {
            get { return code; }
            set { code = value; }
        }
        public String Id
        {
            get { return id; }
            set { id = value; }
        }
        /// <summary>
        /// DateIn is a non-nullable DateTime, so an unset value reads as DateTime.MinValue rather
        /// than null.
        /// </summary>
        [DataType(DataType.DateTime),
         Display(Name = "Date/Time In")]
        public DateTime DateIn
        {
            get { return dateIn; }
            set { dateIn = value; }

        }
        [DataType(DataType.DateTime),
         Display(Name = "Date/Time Out")]
        public DateTime DateOut
        {
            get { return dateOut; }
            set { dateOut = value; }
        }
        /// <summary>
        /// The text form of the in-time is the one that is required. A null, empty or
        /// whitespace-only string fails with "Date/Time In is blank", while DateOut1 may be left
        /// empty.
        /// </summary>
        [DataType(DataType.Text),
         Required(ErrorMessage = "Date/Time In is blank"),
         Display(Name = "Date/Time In")]
        public string DateIn1
        {
            get { return dateIn1; }
            set { dateIn1 = value; }
        }
        [DataType(DataType.Text),
         Display(Name = "Date/Time Out")]
        public string DateOut1
        {
            get { return dateOut1; }
            set { dateOut1 = value; } 
        }
        [Display(Name = "Time")]
        public string Time
        {
            get { return time; }
            set { time = value; }
        }
        [Display(Name = "Reason In")]
        public String ReasonIn
        {
            get { return reasonin; }
            set { reasonin = value; }
        }
        [Display(Name = "Reason Out")]
        public string ReasonOut
        {
            get { return reasonout; }
            set { reasonout = value; }
        }
        public bool Pause
        {
            get { return pause; }
            set { pause = value; }
        }
        /// <summary>
        /// Otor1 and Otor2 are independent flags, and nothing here stops both from being true at
        /// once.
        /// </summary>
        [Display(Name = "OT1")]
        public bool Otor1
        {
            get { return otor1; }
            set { otor1 = value; }
        }
        [Display(Name = "OT2")]
        public bool Otor2
        {
            get { return otor2; }
            set { otor2 = value; }
        }
        /// <summary>
        /// DeptCode is kept as a string that must not be blank. Its value is not checked against
        /// any list in this class.
        /// </summary>
        [DataType(DataType.Text),
        Required(ErrorMessage = "Dept Code is blank")]
        public String DeptCode
        {
            get { return deptcode; }
            set { deptcode = value; }
        }
        public String Employee
        {
            get { return employee; }
            set { employee = value; }
        }
        [DataType(DataType.Text)]
        public string EmployeeName
        {
            get { return employeename; }
            set { employeename = value; }
        }
        [DataType(DataType.Text)]
        public string EmployeeSCode
        {
            get { return employeescode; }
            set { employeescode = value; }
        }
    }
}
