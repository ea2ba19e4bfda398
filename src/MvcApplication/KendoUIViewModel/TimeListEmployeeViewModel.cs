/*
 * Holds one employee time entry (in/out times, department, reasons and two flags) as plain
 * settable properties, with Display attributes supplying the label text that MVC helpers show.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace MvcApplication.KendoUIViewModel
{
    public class TimeListEmployeeViewModel
    {
        /// <summary>
        /// A parameterless constructor lets the MVC model binder create the object before setting
        /// properties.
        /// </summary>
        public TimeListEmployeeViewModel()
        {
        }

        public int Code { get; set; }

        public int EmployeeCode { get; set; }

        /// <summary>
        /// DateTime is not nullable, so an unbound value stays DateTime.MinValue rather than null.
        /// </summary>
        [Display(Name = "DateIn")]
        public DateTime DateIn { get; set; }

        [Display(Name = "DateOut")]
        public DateTime DateOut { get; set; }

        [Display(Name = "DeptCode")]
        public int DeptCode { get; set; }
        
        [Display(Name = "ReasonIn")]
        public string ReasonIn { get; set; }

        [Display(Name = "ReasonOut")]
        public string ReasonOut { get; set; }

        [Display(Name = "Otor1")]
        public bool Otor1 { get; set; }

        [Display(Name = "Otor2")]
        public bool Otor2 { get; set; }
    }
}
