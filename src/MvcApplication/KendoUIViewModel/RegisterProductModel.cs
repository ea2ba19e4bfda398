/*
 * Holds an unlock serial plus contact and address details, all as plain string properties over
 * backing fields. Only Serial carries validation, so the model state is invalid when it is null,
 * empty or shorter than 35 characters. The other properties have display names only, so any value
 * passes, null included.
 */
using System.Web;
using System.Web.Mvc;
using System.ComponentModel.DataAnnotations;

namespace MvcApplication.KendoUIViewModel
{
    public class RegisterProductModel
    {
        private string _textUpdate;
        public string textUpdate { get { return _textUpdate; } set { _textUpdate = value; } }

        /// <summary>
        /// Same attributes and messages as the Serial on AboutModel; the two are declared
        /// separately, so a change to one does not reach the other.
        /// </summary>
        private string _serial;
        [Display(Name = "Serial")]
        [Required(ErrorMessage = "Please enter an unlock code")]
        [MinLength(35, ErrorMessage = "Minimum 35 characters.")]
        public string Serial { get { return _serial; } set { _serial = value; } }

        private string _contactName;
        [Display(Name = "Contact Name")]
        public string ContactName { get { return _contactName; } set { _contactName = value; } }

        private string _companyName;
        [Display(Name = "Company Name")]
        public string CompanyName { get { return _companyName; } set { _companyName = value; } }

        private string _address;
        [Display(Name = "Address")]
        public string Address { get { return _address; } set { _address = value; } }

        private string _city;
        [Display(Name = "City")]
        public string City { get { return _city; } set { _city = value; } }

        private string _state;
        [Display(Name = "State")]
        public string State { get { return _state; } set { _state = value; } }

        private string _zip;
        [Display(Name = "ZIP")]
        public string ZIP { get { return _zip; } set { _zip = value; } }

        private string _phone;
         [Display(Name = "Phone")]
        public string Phone { get { return _phone; } set { _phone = value; } }

        private string _email;
        [Display(Name = "Email")]
        public string Email { get { return _email; } set { _email = value; } }

        /// <summary>
        /// Kept as a string, so model binding accepts any text here and no numeric format or range
        /// is checked.
        /// </summary>
        private string _amount;
         [Display(Name = "Amount")]
        public string Amount { get { return _amount; } set { _amount = value; } }
    }
}
