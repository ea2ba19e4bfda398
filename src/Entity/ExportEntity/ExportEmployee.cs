/*
 * Describes the rows of a backup's employee and log CSV files as plain property bags, one property
 * per column. Each class has an empty public constructor and public setters, so an instance can be
 * created blank and filled one column at a time; nothing here checks or converts any value.
 */
using System;

namespace Entity.ExportEntity
{
    /// <summary>
    /// One employee as a backup's Emp.csv holds it, a column per property. Numbers and flags are nullable, so that a
    /// blank cell reads as no value.
    /// </summary>
    public sealed class ExportEmployee
    {
        public ExportEmployee() { }

        /// <summary>
        /// Text columns are reference types, so an absent value is null here too, just as with the
        /// nullable numbers below.
        /// </summary>
        public string EmployeeCode { get; set; }
        public string Password { get; set; }
        public string Title { get; set; }
        public string FirstName { get; set; }
        public string MiddleName { get; set; }
        public string LastName { get; set; }
        public string Suffix { get; set; }
        public int? Sex { get; set; }
        public DateTime? BirthDate { get; set; }
        public DateTime? HireDate { get; set; }
        public DateTime? FireDate { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string ZipCode { get; set; }
        public string HomeArea { get; set; }
        public string HomePhone { get; set; }
        public string MobileArea { get; set; }
        public string MobilePhone { get; set; }
        public string TaxID { get; set; }
        public int? MaritialFederal { get; set; }
        public int? MaritalState { get; set; }
        public string MaritialName { get; set; }
        public string Memo { get; set; }
        /// <summary>
        /// Dept1 to Dept5 are five separate columns; nothing here requires them to be filled in
        /// order or to differ.
        /// </summary>
        public int? Dept1 { get; set; }
        public int? Dept2 { get; set; }
        public int? Dept3 { get; set; }
        public int? Dept4 { get; set; }
        public int? Dept5 { get; set; }
        /// <summary>
        /// OverTime1 stands apart from the seven columns fOvertimeDay1 to fOvertimeDay7; all are
        /// doubles, so fractions are kept.
        /// </summary>
        public double? OverTime1 { get; set; }
        public double? fOvertimeDay1 { get; set; }
        public double? fOvertimeDay2 { get; set; }
        public double? fOvertimeDay3 { get; set; }
        public double? fOvertimeDay4 { get; set; }
        public double? fOvertimeDay5 { get; set; }
        public double? fOvertimeDay6 { get; set; }
        public double? fOvertimeDay7 { get; set; }
        /// <summary>
        /// Each b-prefixed flag comes before the whole numbers named after it; they are separate
        /// columns, so numbers can be present while the flag is blank or false.
        /// </summary>
        public bool? bDbreak { get; set; }
        public int? iDbreak { get; set; }
        public int? iBreakA { get; set; }
        public bool? bDLunch { get; set; }
        public int? iDLunch { get; set; }
        public int? iDLunchA { get; set; }
        public bool? bDBreak2 { get; set; }
        public int? iDBreak2 { get; set; }
        public int? iDBreak2A { get; set; }
        public bool? bPayDailyOvertime1 { get; set; }
        public int? iPayDailyOvertime1 { get; set; }
        public bool? bPayDailyOvertime2 { get; set; }
        public int? iPayDailyOvertime2 { get; set; }
        public bool? bPayPeriodOvertime1 { get; set; }
        public int? iPayPeriodOvertime1 { get; set; }
        public bool? bPayPeriodOvertime2 { get; set; }
        public int? iPayPeriodOvertime2 { get; set; }
        public bool? bRoundingClockIn { get; set; }
        public bool? bRoundingClockOut { get; set; }
        /// <summary>
        /// Strings despite the dt prefix, so the cell text is kept unparsed; the grace columns
        /// below are nullable whole numbers.
        /// </summary>
        public string dtRoundingInTrim { get; set; }
        public string dtRoundingOutTrim { get; set; }
        public int? dtRoundingInGrace { get; set; }
        public int? dtRoundingOutGrace { get; set; }
        public bool? bClockSend { get; set; }
        public bool? bMailAllow { get; set; }
    }

    /// <summary>
    /// One audit log entry as a backup's Log.csv holds it.
    /// </summary>
    public sealed class ExportLog
    {
        public ExportLog() { }

        /// <summary>
        /// Nullable, unlike LogViewModel.DDateTime, so a blank time cell stays null here.
        /// </summary>
        public DateTime? DDateTime { get; set; }
        public string Machine { get; set; }
        public string User { get; set; }
        public string Action { get; set; }
        public string Caption { get; set; }
    }
}
