/*
 * Holds overtime settings entirely as strings, with no calculation or validation. OverTimeCal
 * groups an OvertimeCalc value, four pairs that each match a B-prefixed property with its
 * unprefixed twin (daily 1 and 2, period 1 and 2), and seven numbered OvertimeDay values.
 * Designate repeats only those seven day values. Every property just reads or writes its backing
 * field, so any text, empty string or null is accepted.
 */
namespace MvcApplication.KendoUIViewModel
{
    public class OverTimeCal
    {
        /// <summary>
        /// Stored as text like every other value here, so no numeric or boolean check is applied
        /// when it is set.
        /// </summary>
        private string _overtimeCalc;

        public string OvertimeCalc
        {
            get { return _overtimeCalc; }
            set { _overtimeCalc = value; }
        }

        /// <summary>
        /// Each B-prefixed property sits directly before its unprefixed twin. The code does not tie
        /// the two together, so setting one leaves the other unchanged.
        /// </summary>
        private string _bPayDailyOvertime1;

        public string BPayDailyOvertime1
        {
            get { return _bPayDailyOvertime1; }
            set { _bPayDailyOvertime1 = value; }
        }

        private string _payDailyOvertime1;

        public string PayDailyOvertime1
        {
            get { return _payDailyOvertime1; }
            set { _payDailyOvertime1 = value; }
        }

        private string _bPayDailyOvertime2;

        public string BPayDailyOvertime2
        {
            get { return _bPayDailyOvertime2; }
            set { _bPayDailyOvertime2 = value; }
        }

        private string _payDailyOvertime2;

        public string PayDailyOvertime2
        {
            get { return _payDailyOvertime2; }
            set { _payDailyOvertime2 = value; }
        }

        private string _bPayPeriodOvertime1;

        public string BPayPeriodOvertime1
        {
            get { return _bPayPeriodOvertime1; }
            set { _bPayPeriodOvertime1 = value; }
        }

        private string _payPeriodOvertime1;

        public string PayPeriodOvertime1
        {
            get { return _payPeriodOvertime1; }
            set { _payPeriodOvertime1 = value; }
        }

        private string _bPayPeriodOvertime2;

        public string BPayPeriodOvertime2
        {
            get { return _bPayPeriodOvertime2; }
            set { _bPayPeriodOvertime2 = value; }
        }

        private string _payPeriodOvertime2;

        public string PayPeriodOvertime2
        {
            get { return _payPeriodOvertime2; }
            set { _payPeriodOvertime2 = value; }
        }

        /// <summary>
        /// The day fields are declared in the order 1, 5, 2, 6, 3, 7, 4 rather than numerically.
        /// Only the number in each name tells them apart, and reordering the declarations changes
        /// nothing in how they are read or written.
        /// </summary>
        private string _overtimeDay1;

        public string OvertimeDay1
        {
            get { return _overtimeDay1; }
            set { _overtimeDay1 = value; }
        }

        private string _overtimeDay5;

        public string OvertimeDay5
        {
            get { return _overtimeDay5; }
            set { _overtimeDay5 = value; }
        }

        private string _overtimeDay2;

        public string OvertimeDay2
        {
            get { return _overtimeDay2; }
            set { _overtimeDay2 = value; }
        }

        private string _overtimeDay6;

        public string OvertimeDay6
        {
            get { return _overtimeDay6; }
            set { _overtimeDay6 = value; }
        }

        private string _overtimeDay3;

        public string OvertimeDay3
        {
            get { return _overtimeDay3; }
            set { _overtimeDay3 = value; }
        }

        private string _overtimeDay7;

        public string OvertimeDay7
        {
            get { return _overtimeDay7; }
            set { _overtimeDay7 = value; }
        }

        private string _overtimeDay4;

        public string OvertimeDay4
        {
            get { return _overtimeDay4; }
            set { _overtimeDay4 = value; }
        }
    }

    /// <summary>
    /// Designate shares no base class or interface with OverTimeCal, so its seven day properties
    /// are separate copies. Copying between the two types means assigning each OvertimeDay property
    /// one by one.
    /// </summary>
    public class Designate
    {
        /// <summary>
        /// Uses the same 1, 5, 2, 6, 3, 7, 4 declaration order as OverTimeCal, so the two classes
        /// line up when read side by side.
        /// </summary>
        private string _overtimeDay1;

        public string OvertimeDay1
        {
            get { return _overtimeDay1; }
            set { _overtimeDay1 = value; }
        }

        private string _overtimeDay5;

        public string OvertimeDay5
        {
            get { return _overtimeDay5; }
            set { _overtimeDay5 = value; }
        }

        private string _overtimeDay2;

        public string OvertimeDay2
        {
            get { return _overtimeDay2; }
            set { _overtimeDay2 = value; }
        }

        private string _overtimeDay6;

        public string OvertimeDay6
        {
            get { return _overtimeDay6; }
            set { _overtimeDay6 = value; }
        }

        private string _overtimeDay3;

        public string OvertimeDay3
        {
            get { return _overtimeDay3; }
            set { _overtimeDay3 = value; }
        }

        private string _overtimeDay7;

        public string OvertimeDay7
        {
            get { return _overtimeDay7; }
            set { _overtimeDay7 = value; }
        }

        private string _overtimeDay4;

        public string OvertimeDay4
        {
            get { return _overtimeDay4; }
            set { _overtimeDay4 = value; }
        }
    }
}
