/*
 * Holds a free text value and an unlock serial. Validation requires the serial and rejects it when
 * it is shorter than 35 characters.
 */
using System.Web;
using System.Web.Mvc;
using System.ComponentModel.DataAnnotations;

namespace MvcApplication.KendoUIViewModel
{
    public class AboutModel
    {
        private string _textUpdate;
        public string textUpdate { get { return _textUpdate; } set { _textUpdate = value; } }

        private string _serial;
        [Display(Name = "Serial")]
        [Required(ErrorMessage = "Please enter an unlock code")]
        [MinLength(35, ErrorMessage = "Minimum 35 characters.")]
        public string Serial { get { return _serial; } set { _serial = value; } }
    }
}
