/*
 * Holds a department's fields for a view: an integer code, a name, a read-only flag, three float
 * hour values and a linked dbEmployee, each exposed through a plain get/set property. No
 * validation attributes are applied, so any values bind, including negative or zero hours.
 */
using System.ComponentModel.DataAnnotations;
using System.Web;
using RENRIRA.Web45.Code.Entity;

namespace MvcApplication.KendoUIViewModel
{
    public class DeptViewModel
    {
        private int code;
        private string name;
        private bool isReadOnly;
        private float hourot1;
        private float hourot2;
        private float hournormal;
        private dbEmployee employee;

        public DeptViewModel()
        {
        }

        public int Code
        {
            get { return code; }
            set { code = value; }
        }
        [Display(Name = "Name")]
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        public bool IsReadOnly
        {
            get { return isReadOnly; }
            set { isReadOnly = value; }
        }
        /// <summary>
        /// The hour fields are single-precision floats, so a value such as 0.1 is stored only
        /// approximately.
        /// </summary>
        [Display(Name = "Hours OT1")]
        public float HourOT1
        {
            get { return hourot1; }
            set { hourot1 = value; }
        }
        [Display(Name = "Hours OT2")]
        public float HourOT2
        {
            get { return hourot2; }
            set { hourot2 = value; }
        }
        [Display(Name = "Hours OT3")]
        public float HourNormal
        {
            get { return hournormal; }
            set { hournormal = value; }
        }
        /// <summary>
        /// DbEmployee carries no Display attribute and stays at its default until it is set.
        /// </summary>
        public dbEmployee DbEmployee
        {
            get { return employee;  }
            set {employee = value;}
        }
    }
}
