/*
 * Holds break and clock-rounding settings as strings with no logic. TimeBreak has three groups of
 * three values, built around DBreak, DBreak2 and DLunch. Each group has a B-prefixed value, a
 * D-prefixed value and one ending in A. TimeRounding has one group of three for clock-in and a
 * matching group for clock-out.
 */
namespace MvcApplication.KendoUIViewModel
{
    public class TimeBreak
    {
        /// <summary>
        /// The b in BDbreak is lower-case, unlike BDBreak2 and BDLunch. C# member names are
        /// case-sensitive, so code that refers to it must use this exact spelling.
        /// </summary>
        private string _bDbreak;

        public string BDbreak
        {
            get { return _bDbreak; }
            set { _bDbreak = value; }
        }

        private string _dBreak;

        public string DBreak
        {
            get { return _dBreak; }
            set { _dBreak = value; }
        }

        private string _breakA;

        public string BreakA
        {
            get { return _breakA; }
            set { _breakA = value; }
        }

        private string _bDBreak2;

        public string BDBreak2
        {
            get { return _bDBreak2; }
            set { _bDBreak2 = value; }
        }

        private string _dBreak2;

        public string DBreak2
        {
            get { return _dBreak2; }
            set { _dBreak2 = value; }
        }

        private string _dBreak2A;

        public string DBreak2A
        {
            get { return _dBreak2A; }
            set { _dBreak2A = value; }
        }

        private string _bDLunch;

        public string BDLunch
        {
            get { return _bDLunch; }
            set { _bDLunch = value; }
        }

        private string _dLunch;

        public string DLunch
        {
            get { return _dLunch; }
            set { _dLunch = value; }
        }

        private string _dLunchA;

        public string DLunchA
        {
            get { return _dLunchA; }
            set { _dLunchA = value; }
        }
    }

    /// <summary>
    /// Clock-in and clock-out use mirrored names (BClockInSpot, RoundingInTrim, ClockInSpot and
    /// their Out forms). Each value is independent text, so nothing keeps the two sides consistent.
    /// </summary>
    public class TimeRounding
    {
        private string _bClockInSpot;

        public string BClockInSpot
        {
            get { return _bClockInSpot; }
            set { _bClockInSpot = value; }
        }

        private string _roundingInTrim;

        public string RoundingInTrim
        {
            get { return _roundingInTrim; }
            set { _roundingInTrim = value; }
        }

        private string _clockInSpot;

        public string ClockInSpot
        {
            get { return _clockInSpot; }
            set { _clockInSpot = value; }
        }

        private string _bClockOutSpot;

        public string BClockOutSpot
        {
            get { return _bClockOutSpot; }
            set { _bClockOutSpot = value; }
        }

        private string _roundingOutTrim;

        public string RoundingOutTrim
        {
            get { return _roundingOutTrim; }
            set { _roundingOutTrim = value; }
        }

        private string _clockOutSpot;

        public string ClockOutSpot
        {
            get { return _clockOutSpot; }
            set { _clockOutSpot = value; }
        }
    }
}
