/*
 * Holds a report's start and end date. Both are non-nullable, so an unset value stays at
 * DateTime.MinValue, and no order between them is enforced.
 */
using System;
using System.Web;
using System.Web.Mvc;
using System.ComponentModel.DataAnnotations;


namespace MvcApplication.KendoUIViewModel
{
    public class ReportsViewModel
    {
        private DateTime _startDate;
        private DateTime _endDate;

        public DateTime StartDate { get { return _startDate; } set { _startDate = value; } }
        public DateTime EndDate { get { return _endDate; } set { _endDate = value; } }

    }
}
