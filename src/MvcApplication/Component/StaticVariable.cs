/*
 * Holds process-wide defaults, display labels and dropdown sources for an MVC application, plus an
 * extension that copies a list into a DataSet. The fields are public static and mutable, so every
 * request and thread in the app domain shares one copy, and a write from any of them is seen by
 * all the others. Each lookup property builds a fresh dictionary or SelectList on every read, so
 * callers may change what they get without affecting later reads. Several lookups share the same
 * string keys for overtime modes, so those keys must stay in step.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using System.Data;
using System.Reflection;

namespace MvcApplication.Component
{
    public static class StaticVariable
    {
        /// <summary>
        /// These initial values apply until some code assigns a field; nothing here resets them.
        /// </summary>
        public static bool PermAdmin = false;
        public static bool Active = true;
        /// <summary>
        /// DateTime.Now runs once, when the class is first initialized, so every DateTime field
        /// below keeps that moment rather than the time of each read.
        /// </summary>
        public static DateTime BirthDate = DateTime.Now;
        public static DateTime HireDate = DateTime.Now;
        public static DateTime LeftDate = DateTime.Now;
        public static DateTime AutoClockinBreak1 = DateTime.Now;
        public static DateTime AutoClockinLunch = DateTime.Now;
        public static int MaritalFederal = 0;
        public static int MaritalState = 0;
        public static int Dep0 = 1;
        public static int Dep1 = 0;
        public static int Dep2 = 0;
        public static int Dep3 = 0;
        public static int Dep4 = 0;
        public static int OvertimeCalc = 0;
        public static DateTime AutoClockinBreak2 = DateTime.Now;
        public static DateTime AutoClockinTime = DateTime.Now;
        public static DateTime AutoClockoutBreak1 = DateTime.Now;
        public static DateTime AutoClockoutBreak2 = DateTime.Now;
        public static DateTime AutoClockoutLunch = DateTime.Now;
        public static DateTime AutoClockoutTime = DateTime.Now;
        public static bool BClockInSpot = false;
        public static bool BClockOutSpot = false;
        public static bool BDBreak2 = false;
        public static bool BDLunch = false;
        public static bool BDbreak = false;
        public static bool BPayDailyOvertime1 = false;
        public static bool BPayDailyOvertime2 = false;
        public static bool BPayPeriodOvertime1 = false;
        public static bool BPayPeriodOvertime2 = false;
        public static int DBreak = 15;
        public static int DBreak2 = 15;
        public static int DLunch = 60;
        public static int DBreak2A = 480;
        public static int DLunchA = 540;
        public static int BreakA = 240;
        public static int NeedToWorkMinHoursDaily = 0;
        public static int NeedToWorkOtHoursDaily = 0;
        public static int OvertimeDay1 = 0;
        public static int OvertimeDay2 = 0;
        public static int OvertimeDay3 = 0;
        public static int OvertimeDay4 = 0;
        public static int OvertimeDay5 = 0;
        public static int OvertimeDay6 = 0;
        public static int OvertimeDay7 = 0;
        public static int ClockOutSpot = 0;
        public static int ClockInSpot = 0;
        public static Boolean ClockSend = false;
        public static int NeedClockInBy = 0;
        public static int NeedClockOutBy = 0;
        public static int NeedToWorkMinHoursWeekly = 0;
        public static int NeedToWorkOtHoursWeekly = 0;
        public static bool RoundingClockIn = false;
        public static bool RoundingClockOut = false;
        public static DateTime RoundingInGrace = DateTime.Now;
        public static DateTime RoundingOutGrace = DateTime.Now;
        public static DateTime RoundingOutTrim = DateTime.Now;
        public static DateTime RoundingStart = DateTime.Now;
        public static DateTime RoundingStop = DateTime.Now;
        public static DateTime Roundingintrim = DateTime.Now;
        public static int PayDailyOvertime1 = 0;
        public static int PayDailyOvertime2 = 0;
        public static int PayPeriodOvertime1 = 0;
        public static int PayPeriodOvertime2 = 0;
        public static int Sex = 0;
        public static bool DisableMail = false;
        public static string DefaultPassword = "123456";
        /// <summary>
        /// These action labels are plain strings; whatever matches or displays them depends on
        /// their exact text, so editing one changes that output.
        /// </summary>
        public static string AdministratorEditAccountTimeAction = "修改Account Time資料";
        public static string AdministratorDeleteAccountTimeAction = "刪除Account Time資料";
        public static string AdministratorDeptUpdateAction = "修改部門資料";
        public static string AdministratorChangePasswordAction = "修改密碼";
        public static string AdministratorCompanyUpdateAction = "修改公司資料";
        public static string AdministratorEmployeeCreateAction = "新增員工";
        public static string AdministratorLoginAction = "管理者登入";
        public static string AdministratorLogOffAction = "管理者登出";
        public static string AdministratorEmployeeRemoveAction = "刪除員工";
        public static string AdministratorTimeListCreateAction = "新增Time Entry";
        public static string AdministratorTimeListUpdateAction = "修改Time Entry";
        public static string AdministratorTimeListRemoveAction = "刪除Time Entry";
        public static string AdministratorEmployeeUpdateAction = "修改員工資料";
        public static string AdministratorRemoveAllLogAction = "刪除所有Log資料";
        public static string AdministratorAction = "Index";
        public static string AdminRoleEmployeeCreateAction = "SysAdmin";
        /// <summary>
        /// These user-facing warnings are in English, while the action labels around them are not.
        /// </summary>
        public static string EmployeeIDDuplicateWarning = "This employee ID is already in use.";
        public static string DataTypeIncorrectWarning = "Some of the data is not in the right format.";
        


        /// <summary>
        /// Employee-side login and logout labels, kept apart from the administrator actions above.
        /// </summary>
        public static string ClientLoginAction = "員工登入";
        public static string ClientLogoutAction = "員工登出";

        /// <summary>
        /// Builds a DataSet holding one table with one column per public property of T, named after
        /// the property and typed as it is, then one row per list item in list order. An empty list
        /// yields the columns with no rows; a null list throws when the foreach starts. Property
        /// types must be ones a DataColumn accepts; Nullable&lt;T&gt; properties make Columns.Add
        /// throw NotSupportedException.
        /// </summary>
        public static DataSet ToDataSet<T>(this IList<T> list)
        {
            Type elementType = typeof(T);
            DataSet ds = new DataSet();
            DataTable table = new DataTable();
            ds.Tables.Add(table);

            foreach (var propInfo in elementType.GetProperties())
            {
                table.Columns.Add(propInfo.Name, propInfo.PropertyType);
            }

            foreach (T item in list)
            {
                DataRow row = table.NewRow();

                // Properties are looked up again for each item; values are written by name, so the
                // cell lands in the column created for that property above.
                foreach (var propInfo in elementType.GetProperties())
                {
                    row[propInfo.Name] = propInfo.GetValue(item, null);
                }

                table.Rows.Add(row);
            }

            return ds;

        }

        /// <summary>
        /// The SelectList uses each pair's Value (0 to 6) as the option value and its Key as the
        /// text, so choosing "M2" posts 2.
        /// </summary>
        public static SelectList Marital_State
        {
            get
            {
                Dictionary<string, int> maritalCodes = new Dictionary<string, int>();
                maritalCodes.Add("U1", 0);
                maritalCodes.Add("U2", 1);
                maritalCodes.Add("M2", 2);
                maritalCodes.Add("M3", 3);
                maritalCodes.Add("B0", 4);
                maritalCodes.Add("B1", 5);
                maritalCodes.Add("B2", 6);
                return new SelectList(maritalCodes, "Value", "Key");
            }
        }
        /// <summary>
        /// The federal list numbers its codes differently from the state list: "B0" is 3 here but 4
        /// there, and "C1" exists only here. A value stored from one list must not be read against
        /// the other; 0 means "U1" in both.
        /// </summary>
        public static SelectList Marital_Federal
        {
            get
            {
                Dictionary<string, int> maritalCodes = new Dictionary<string, int>();
                maritalCodes.Add("U1", 0);
                maritalCodes.Add("U2", 1);
                maritalCodes.Add("M2", 2);
                maritalCodes.Add("B0", 3);
                maritalCodes.Add("B1", 4);
                maritalCodes.Add("C1", 5);
                return new SelectList(maritalCodes, "Value", "Key");
            }
        }
        /// <summary>
        /// A new item on each read, with the same text in Value and Text, so whatever is posted for
        /// it is the string "Default".
        /// </summary>
        public static SelectListItem DefaultDept
        {
            get
            {
                SelectListItem defaultDeptItem = new SelectListItem();
                defaultDeptItem.Value = "Default";
                defaultDeptItem.Text = "Default";

                return defaultDeptItem;
            }
        }
        /// <summary>
        /// The posted values 0, 1 and 2 equal the underlying values of the OvertimeCalculation
        /// members in declaration order, so a posted value can be cast straight to that enum;
        /// reordering either side breaks this.
        /// </summary>
        public static SelectList OvertimeCalculateType
        {
            get
            {
                Dictionary<string, int> lOvertimeCalc = new Dictionary<string, int>();
                lOvertimeCalc.Add("DAILY WITH WEEKLY CUT-OFF", 0); //DailyWithWeeklyCutOff
                lOvertimeCalc.Add("DAILY", 1); //Daily
                lOvertimeCalc.Add("WEEKLY", 2); //Weekly
                return new SelectList(lOvertimeCalc, "Value", "Key");
            }
        }
        /// <summary>
        /// Gives the description text for each overtime mode, keyed by the same strings as
        /// OvertimeCalculateType and OvertimeCalculations; a key renamed in one must be renamed in
        /// all three or lookups throw KeyNotFoundException.
        /// </summary>
        public static Dictionary<String, String> OvertimeCalculateText
        {
            get
            {
                Dictionary<String, String> lOvertimeCalcText = new Dictionary<String, String>();
                lOvertimeCalcText.Add("DAILY WITH WEEKLY CUT-OFF", "若該天OverTime大於0，則取Overtime,若不大於0則看工時是否超過N小時，N小時則為OverTime，否則領RegularTime。若該週工時大於40 且在周日下午12點時加總有足夠(40-已累積OverTime)的工時，則將Regulartime轉換為OverTime，若有超過則將多餘的時數算回Regulartime");
                lOvertimeCalcText.Add("DAILY", "若該天OverTime大於0，則取Overtime，若不大於0則看工時是否超過N小時，N小時則為OverTime，否則領RegularTime");
                lOvertimeCalcText.Add("WEEKLY", "若該週工時大於40 且在周日下午12點時加總有足夠(40-已累積OverTime)的工時，則將Regulartime轉換為OverTime，若有超過則將多餘的時數算回Regulartime");

                return lOvertimeCalcText;
            }
        }
        /// <summary>
        /// Maps the display strings back to enum members, letting a selected text be turned into
        /// the mode without relying on the numeric values.
        /// </summary>
        public static IDictionary<String, OvertimeCalculation> OvertimeCalculations
        {
            get
            {
                Dictionary<String, OvertimeCalculation> lOvertimeCalcType = new Dictionary<String, OvertimeCalculation>();
                lOvertimeCalcType.Add("DAILY WITH WEEKLY CUT-OFF", OvertimeCalculation.DailyWithWeeklyCutOff);
                lOvertimeCalcType.Add("DAILY", OvertimeCalculation.Daily);
                lOvertimeCalcType.Add("WEEKLY", OvertimeCalculation.Weekly);
                return lOvertimeCalcType;
            }
        }
        /// <summary>
        /// Each number is the enum's underlying value plus one: Mon is 0 in the enum but 1 here,
        /// Sun is 6 but 7 here.
        /// </summary>
        public static IDictionary<DailyOvertime, int> DailyOvertimes
        {
            get
            {
                Dictionary<DailyOvertime, int> dayNumbers = new Dictionary<DailyOvertime, int>();
                dayNumbers.Add(DailyOvertime.Mon, 1);
                dayNumbers.Add(DailyOvertime.Tue, 2);
                dayNumbers.Add(DailyOvertime.Wed, 3);
                dayNumbers.Add(DailyOvertime.Thr, 4);
                dayNumbers.Add(DailyOvertime.Fri, 5);
                dayNumbers.Add(DailyOvertime.Sat, 6);
                dayNumbers.Add(DailyOvertime.Sun, 7);
                return dayNumbers;
            }
        }
        /// <summary>
        /// Short labels in the same Mon-to-Sun order as the enum, spelling Thursday "Thr." to match
        /// the member name.
        /// </summary>
        public static IDictionary<DailyOvertime, String> StrDailyOvertimes
        {
            get
            {
                Dictionary<DailyOvertime, String> dayNames = new Dictionary<DailyOvertime, String>();
                dayNames.Add(DailyOvertime.Mon, "Mon.");
                dayNames.Add(DailyOvertime.Tue, "Tue.");
                dayNames.Add(DailyOvertime.Wed, "Wed.");
                dayNames.Add(DailyOvertime.Thr, "Thr.");
                dayNames.Add(DailyOvertime.Fri, "Fri.");
                dayNames.Add(DailyOvertime.Sat, "Sat.");
                dayNames.Add(DailyOvertime.Sun, "Sun.");
                return dayNames;
            }
        }
        /// <summary>
        /// Key and value are the same string, so the posted value equals the shown text; the final
        /// empty entry gives a blank choice. Dictionary.Add throws on a repeated key, so only one
        /// blank entry is possible.
        /// </summary>
        public static SelectList TitleList
        {
            get
            {
                Dictionary<string, string> titles = new Dictionary<string, string>();
                titles.Add("Mr.", "Mr.");
                titles.Add("Mrs.", "Mrs.");
                titles.Add("Ms.", "Ms.");
                titles.Add("Dr.", "Dr.");
                titles.Add("Miss.", "Miss.");
                titles.Add("Prof.", "Prof.");
                titles.Add("", "");

                return new SelectList(titles, "Value", "Key");
            }
        }
    }

    /// <summary>
    /// Members take the default values 0, 1 and 2 in this order, which the integer lookups above
    /// depend on.
    /// </summary>
    public enum OvertimeCalculation
    {
        DailyWithWeeklyCutOff,
        Daily,
        Weekly
    }

    /// <summary>
    /// Underlying values run from Mon = 0 to Sun = 6; DailyOvertimes shifts these by one.
    /// </summary>
    public enum DailyOvertime
    {
        Mon,
        Tue,
        Wed,
        Thr,
        Fri,
        Sat,
        Sun
    }
}
