/*
 * Holds a company's details for an MVC form, with each property a thin wrapper over a private
 * field. Validation lives entirely in data-annotation attributes that the model binder checks on
 * post. Name, Address1, State, City and Zip are required, and most text fields carry a
 * StringLength maximum whose message is shown when it is exceeded. Code is nullable, so a model
 * can exist with no code set.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace MvcApplication.KendoUIViewModel
{
    public class CompanyViewModel
    {
        private int? _code;
        private string name;
        private String tradename;
        private string _address1;
        private string _address2;
        private String _state;
        private string _city;
        private string zip;
        private String tel1;
        private string tel2;
        private string fax1;
        private String fax2;
        private string website;
        private string email;
        private string federaltax;
        private string statetax;
        private String localtax;
        private string clientcaption;

        /// <summary>
        /// An empty parameterless constructor leaves every field null, including Code, until the
        /// binder or the caller sets it.
        /// </summary>
        public CompanyViewModel()
        {

        }

        /// <summary>
        /// Code is int?, so an empty posted value binds to null. Reading Code.Value while it is
        /// null throws InvalidOperationException.
        /// </summary>
        public Nullable<int> Code
        {
            get { return _code; }
            set { _code = value; }
        }
        /// <summary>
        /// StringLength fills the message with {0} as the display name, {1} as the maximum and {2}
        /// as the minimum. A three-letter name therefore yields "The Company *: must be at least 5
        /// characters long." Names of 5 to 80 characters pass, and an 81-character name fails with
        /// that same message.
        /// </summary>
        [StringLength(80, ErrorMessage = "The {0} must be at least {2} characters long.", MinimumLength = 5),
         Required(ErrorMessage = "Company is blank"),
         Display(Name = "Company *:")]
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        [Display(Name = "Trade Name:"),
         StringLength(80, ErrorMessage = "Max 80 characters long.")]
        public String TradeName
        {
            get { return tradename; }
            set { tradename = value; }
        }
        [Required(ErrorMessage = "Street is blank"),
         StringLength(80, ErrorMessage = "Max 80 characters long."),
         Display(Name = "Street *:")]
        public String Address1
        {
            get { return _address1; }
            set { _address1 = value; }

        }
        [StringLength(80, ErrorMessage = "Max 80 characters long."),
         Display(Name = "Street Line 2:")]
        public string Address2
        {
            get { return _address2; }
            set { _address2 = value; }
        }
        /// <summary>
        /// State must be non-blank and at most 5 characters long. It has no minimum length, so a
        /// one-letter value passes.
        /// </summary>
        [Required(ErrorMessage = "State is blank"),
         StringLength(5, ErrorMessage = "Max 5 characters long."),
         Display(Name = "State:")]
        public string State
        {
            get { return _state; }
            set { _state = value; }
        }
        [Required(ErrorMessage = "City is blank"),
         StringLength(80, ErrorMessage = "Max 80 characters long."),
         Display(Name = "City:")]
        public string City
        {
            get { return _city; }
            set { _city = value; }
        }
        /// <summary>
        /// Zip is a string, so leading zeros survive binding. It accepts up to 11 characters.
        /// </summary>
        [StringLength(11, ErrorMessage = "Max 11 characters long."),
         Required(ErrorMessage = "Zip is blank"),
         Display(Name = "Zip:")]
        public string Zip
        {
            get { return zip; }
            set { zip = value; }
        }
        /// <summary>
        /// Tel1 and Tel2 are optional and capped at 10 characters each. No format is checked, so
        /// any 10 characters pass.
        /// </summary>
        [Display(Name = "Tel 1:"),
         StringLength(10, ErrorMessage = "Max 10 characters long.")]
        public string Tel1
        {
            get { return tel1; }
            set { tel1 = value; }
        }
        [StringLength(10, ErrorMessage = "Max 10 characters long."),
         Display(Name = "Tel 2:")]
        public string Tel2
        {
            get { return tel2; }
            set { tel2 = value; }
        }
        /// <summary>
        /// Fax 1 and Fax 2 have no length rule. Any length passes form validation.
        /// </summary>
        [Display(Name = "Fax 1:")]
        public string Fax1
        {
            get { return fax1; }
            set { fax1 = value; }
        }
        [Display(Name = "Tax2:")]
        public String Fax2
        {
            get { return fax2; }
            set { fax2 = value; }
        }
        /// <summary>
        /// Website and Email only have a 100-character limit. No URL or address format is validated
        /// here.
        /// </summary>
        [Display(Name = "Website:"),
         StringLength(100, ErrorMessage = "Max 100 characters long.")]
        public string Website
        {
            get { return website; }
            set { website = value; }
        }
        [Display(Name = "Email:"),
         StringLength(100, ErrorMessage = "Max 100 characters long.")]
        public string Email
        {
            get { return email; }
            set { email = value; }
        }
        /// <summary>
        /// FederalTax is capped at 15 characters, while StateTax and LocalTax allow 80.
        /// </summary>
        [StringLength(15, ErrorMessage = "Max 15 characters long."),
         Display(Name = "Federal ID:")]
        public string FederalTax
        {
            get { return federaltax; }
            set { federaltax = value; }
        }
        [StringLength(80, ErrorMessage = "Max 80 characters long."),
         Display(Name = "StateTax:")]
        public string StateTax 
        {
            get { return statetax; }
            set { statetax = value; }
        }
        [Display(Name = "LocalTax:"),
         StringLength(80, ErrorMessage = "Max 80 characters long.")]
        public String LocalTax
        {
            get { return localtax; }
            set { localtax = value; }
        }
        [StringLength(80, ErrorMessage = "Max 80 characters long."),
         Display(Name = "ClientCaption:")]
        public string ClientCaption
        {
            get { return clientcaption; }
            set { clientcaption = value; }
        }
    }   
}
