/*
 * Records employee clock-in and clock-out rows through the unit of work in
 * MvcApplication._unitOfWorkScope. PunchIn adds a new row with DateIn set and DateOut null.
 * PunchOut, Resume and Pause fetch the row returned by GetCurrentTimeListOfEmployee and fill in
 * DateOut, a reason and the Pause flag, so they rely on an earlier PunchIn and do nothing when no
 * such row comes back. PunchIn and PunchOut can snap the time to an employee's configured rounding
 * time when it falls in a window around that time. The two status checks read the same row to
 * report the employee's state.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Web;

namespace RENRIRA.Web45.Code.Entity
{
    public partial class TimeLists
    {
        #region Properties

        /// <summary>
        /// Each access re-reads the scope's Current, so an Add and the SaveChanges after it reach
        /// the same unit of work only while Current stays the same between them.
        /// </summary>
        private static StoreModelsUnitOfWork UnitOfWork
        {
            get { return MvcApplication._unitOfWorkScope.Current; }
        }

        #endregion

        #region CreateTimeList Function

        /// <summary>
        /// Stores both times as given with no rounding, Pause off, and the department number as its
        /// decimal string. It saves at once and returns the entity it added. No employee or
        /// department lookup is done here.
        /// </summary>
        public static dbTimeList CreateTimeList(string employeeCode, DateTime? loginTime, DateTime? logoutTime, string loginReason, string logoutReason, int deptCode, Boolean oT1,Boolean oT2)
        {
            var timeListEntity = new dbTimeList
            {
                DateIn = loginTime,
                DateOut = logoutTime,
                Otor1 = oT1,
                Otor2 = oT2,
                ReasonIn = loginReason,
                ReasonOut = logoutReason,
                Pause = false,
                EmployeeId = employeeCode,
                DeptId = deptCode.ToString()
            };
            UnitOfWork.Add(timeListEntity);
            UnitOfWork.SaveChanges();

            return timeListEntity;
        }

        #endregion

        #region PunchIn function, 

        /// <summary>
        /// Example: Roundingintrim "08:00", ClockInSpot 10 and BClockInSpot true give a window of
        /// 07:50 to 08:10 on the login date. A 07:55 login is stored as 08:00 and an 08:15 login is
        /// stored as given. If Roundingintrim does not parse under the current culture (null, empty
        /// or another format), the raw time is kept.
        /// </summary>
        public static void PunchIn(string employeeCode, DateTime loginTime, string reasonin, int deptCode)
        {
            DateTime dtDateConfig;

            var employee =
                UnitOfWork.dbEmployees.Where(
                    p => p.SCode == employeeCode)
                    .FirstOrDefault();

            // Both lookups run before anything is added, so an unknown employee or department
            // throws and no row is written.
            if (employee == null)
                throw new Exception("Please specifie DefaultEmployee");
            
            var dept = UnitOfWork.dbDepts.Where(p => p.Code == deptCode).FirstOrDefault();
       
            
            if (dept == null)
                throw new Exception("Sorry. Your department don't exist !");

            // Attempt to read Rounding First Entry Time Setting.
            var isValid = DateTime.TryParse(employee.Roundingintrim, out dtDateConfig);

            dbTimeList dbT = new dbTimeList();
          
            // If Successful Parse
            if (isValid)
            {
                DateTime timeStartAtRoundingCalculated = dtDateConfig.AddMinutes(employee.ClockInSpot);
                
                // Formatting to the day and parsing it back leaves midnight of the login date,
                // which the rounding hour and minute are then added to.
                DateTime dateLogin = DateTime.ParseExact(loginTime.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture), @"dd/MM/yyyy", CultureInfo.InvariantCulture);
                
                // Only the hour and minute of the parsed setting are used; its date part and
                // seconds are ignored. Both window ends are inclusive in the check below.
                DateTime dateInconfig = dateLogin.AddHours(dtDateConfig.Hour).AddMinutes(dtDateConfig.Minute).AddMinutes(-employee.ClockInSpot);
                DateTime dateOutconfig = dateLogin.AddHours(dtDateConfig.Hour).AddMinutes(dtDateConfig.Minute).AddMinutes(employee.ClockInSpot);

              

                if (employee.BClockInSpot == true && (loginTime >= dateInconfig && loginTime <= dateOutconfig))
                {
                 
                    dbT.DateIn = dateLogin.AddHours(dtDateConfig.Hour).AddMinutes(dtDateConfig.Minute);
                    dbT.ReasonIn = reasonin;
                    dbT.DateOut = null;
                }
                else
                {
                    
                    dbT.DateIn = loginTime;
                    dbT.ReasonIn = reasonin;
                  
                    dbT.DateOut = null;
                }
            }
            else
            {
                dbT.DateIn = loginTime;
                dbT.ReasonIn = reasonin;
                dbT.DateOut = null;

            }

            dbT.EmployeeId = employeeCode;
            dbT.DeptId = deptCode.ToString();

            
            UnitOfWork.Add(dbT);
            UnitOfWork.SaveChanges();
        }

        #endregion

        #region PunchOut

        /// <summary>
        /// Mirrors PunchIn's rounding, but with RoundingOutTrim, ClockOutSpot and BClockOutSpot,
        /// and it writes DateOut on the current row instead of adding a new one. ReasonOut is
        /// always set and Pause cleared.
        /// </summary>
        public static void PunchOut(string employeeCode, DateTime logoutTime, string reasonout)
        {
            DateTime dtDateConfig;
            var employee =
              UnitOfWork.dbEmployees.Where(
                  p => p.SCode == employeeCode)
                  .FirstOrDefault();

            if (employee == null)
                throw new Exception("Please specifie DefaultEmployee");

            // Attempt to read Rounding Config Settings.
            var isValid = DateTime.TryParse(employee.RoundingOutTrim, out dtDateConfig);

            // Get Current Active Time List Of Employee
            var dbT = GetCurrentTimeListOfEmployee(employee.SCode);
            // The employee check comes first, so an unknown code throws, while a known employee
            // with no current row returns without saving.
            if (dbT == null)
                return;

             if (isValid)
             {
                 DateTime timeStartAtRoundingCalculated = dtDateConfig.AddMinutes(employee.ClockOutSpot);
                 
                 DateTime dateLogout = DateTime.ParseExact(logoutTime.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture), @"dd/MM/yyyy", CultureInfo.InvariantCulture);
                
                 DateTime dateInconfig = dateLogout.AddHours(dtDateConfig.Hour).AddMinutes(dtDateConfig.Minute).AddMinutes(-employee.ClockOutSpot);
                 DateTime dateOutconfig = dateLogout.AddHours(dtDateConfig.Hour).AddMinutes(dtDateConfig.Minute).AddMinutes(employee.ClockOutSpot);


                if (employee.BClockOutSpot == true && (logoutTime >= dateInconfig && logoutTime <= dateOutconfig))
                 {
                   
                     dbT.DateOut = dateLogout.AddHours(dtDateConfig.Hour).AddMinutes(dtDateConfig.Minute);
                 }
                 else
                 {
                   
                     dbT.DateOut = logoutTime;
                 }
             }
             else
            {
                dbT.DateOut = logoutTime;
            }

            dbT.ReasonOut = reasonout;
            
            // Set Pause To Off
            dbT.Pause = false;

            // Save All Changes
            UnitOfWork.SaveChanges();
        }

        #endregion

        #region Resume Function

        /// <summary>
        /// Looks up the employee and current row like PunchOut. On every path, DateOut ends up as
        /// resumeTime, reasonin is stored as ReasonOut and Pause is cleared before saving.
        /// </summary>
        public static void Resume(string employeeCode, DateTime resumeTime, string reasonin, int deptCode)
        {
            DateTime dtDateConfig;

            var employee =
             UnitOfWork.dbEmployees.Where(
                 p => p.SCode == employeeCode)
                 .FirstOrDefault();

            if (employee == null)
                throw new Exception("Please specifie DefaultEmployee");

            var isValid = DateTime.TryParse(employee.Roundingintrim, out dtDateConfig);

            // Get Current Active Time List Of Employee
            var dbT = GetCurrentTimeListOfEmployee(employee.SCode);
            if (dbT == null)
                return;

             if (isValid)
             {
                 DateTime timeStartAtRoundingCalculated = dtDateConfig.AddMinutes(employee.ClockOutSpot);

                 DateTime dateLogout = DateTime.ParseExact(resumeTime.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture), @"dd/MM/yyyy", CultureInfo.InvariantCulture);
                 
                 DateTime dateInconfig = dateLogout.AddHours(dtDateConfig.Hour).AddMinutes(dtDateConfig.Minute).AddMinutes(-employee.ClockOutSpot);
                 DateTime dateOutconfig = dateLogout.AddHours(dtDateConfig.Hour).AddMinutes(dtDateConfig.Minute).AddMinutes(employee.ClockOutSpot);

                 if (employee.BClockOutSpot == true && (resumeTime >= dateInconfig && resumeTime <= dateOutconfig))
                 {
                    
                     dbT.DateOut = dateLogout.AddHours(dtDateConfig.Hour).AddMinutes(dtDateConfig.Minute);
                     dbT.DateOut = resumeTime;
                 }
                 else
                 {
                   
                     dbT.DateOut = resumeTime;
                 }
             }
             else
            {
                dbT.DateOut = resumeTime;
            }

            dbT.ReasonOut = reasonin;
            dbT.Pause = false;

            UnitOfWork.SaveChanges();
        }

        #endregion

        #region Pause Function

        /// <summary>
        /// Unlike the other methods, it does no employee lookup. It closes the current row with the
        /// pause time and sets Pause true, which CheckLastTimeStatusPause then reports as Lunching.
        /// </summary>
        public static void Pause(string employeeCode, DateTime pauseTime, string reasonout)
        {
            var dbT = GetCurrentTimeListOfEmployee(employeeCode);
            if (dbT == null)
                return;

            // Save Change
            dbT.DateOut = pauseTime;
            dbT.ReasonOut = reasonout;
            dbT.Pause = true;

            UnitOfWork.SaveChanges();
        }

        /// <summary>
        /// An instance method, unlike the rest. It returns true only when a current row exists and
        /// already has a DateOut.
        /// </summary>
        public bool CheckLastTimeStatus(string employeeCode)
        {
            var dbT = GetCurrentTimeListOfEmployee(employeeCode);

            if (dbT == null)
            {
                return false;
            }

            if (dbT.DateOut == null)
            {
                return false;
            }

            return true;
        }
        #endregion

        #region CheckLastTimeStatusPause  function
        /// <summary>
        /// The checks run in order: no row gives Off, an open row (no DateOut) gives Working, and a
        /// closed row gives Lunching only when Pause is true, otherwise Off.
        /// </summary>
        public static TimeStatus CheckLastTimeStatusPause(string employeeCode)
        {
            var dbT = GetCurrentTimeListOfEmployee(employeeCode);

            if (dbT == null)
            {
                return TimeStatus.Off;
            }

            if (dbT.DateOut == null)
            {
                return TimeStatus.Working;
            }

            if (dbT.Pause != true)
            {
                return TimeStatus.Off;
            }

            return TimeStatus.Lunching;
        }

        #endregion

        /// <summary>
        /// Explicit values 1 to 3 keep each name's number fixed if members are reordered.
        /// </summary>
        public enum TimeStatus
        {
            Working = 1,
            Lunching = 2,
            Off = 3
        }
    }
}
