/*
 * Holds an integer year count and a string value in plain properties with no validation
 * attributes, so any bound value is accepted.
 */
using System.Web;
using System.Web.Mvc;
using System.ComponentModel.DataAnnotations;

namespace MvcApplication.KendoUIViewModel
{
    public class DeleteTimeStampsViewModel
    {
        private int _years;
        private string _caps;

        public int  years { get { return _years; } set { _years = value; } }
        public string caps { get { return _caps; } set { _caps = value; } }

    }
}
