/*
 * Writes and removes audit log rows (dbLog) through the unit of work that
 * MvcApplication._unitOfWorkScope currently holds. Create checks that the employee code exists,
 * stamps the row with local time and the client's address and host name read from the HTTP
 * request, then saves at once. Deletion works at three scopes: every log of one employee code, one
 * log by numeric id, and all logs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Security;
using RENRIRA.Web45.Code.Entity;
using Mindscape.LightSpeed;
using Mindscape.LightSpeed.Linq;
using Kendo.Mvc.UI;
using Kendo.Mvc.Extensions;

namespace RENRIRA.Web45.Code.Entity
{

    /// <summary>
    /// Class này Tạo Log
    /// </summary>
    public class Logs
    {
        #region Contructor
        public Logs()
        {

        }
        #endregion
        #region Properties

        /// <summary>
        /// Window titles of the logs written when an administrator updates or creates an employee.
        /// </summary>
        public const string EmployeeUpdate = "Employee update";
        public const string EmployeeCreate = "Employee create";

        /// <summary>
        /// This is read again on each use, so every call works on whatever unit of work the scope
        /// holds at that moment.
        /// </summary>
        private static StoreModelsUnitOfWork unitOfWork
        {
            get { return MvcApplication._unitOfWorkScope.Current; }
        }
        #endregion
        #region Methods

        /// <summary>
        /// Xóa toàn bộ logs User thực hiện việc xóa logs
        /// </summary>
        /// <param name="Employee"></param>
        /// <returns></returns>
        public static void RemoveLogsByEmployee(string Employee)
        {
            IQueryable<dbLog> lstLogs = unitOfWork.dbLogs.Where(x => x.ObjEmployee == Employee);
            try
            {
                foreach (dbLog Log in lstLogs)
                {
                    unitOfWork.Remove(Log);
                    // Saving inside the loop commits each removal separately, so a failure partway
                    // through leaves the earlier deletions saved.
                    unitOfWork.SaveChanges();
                }
            }
            catch(Exception)
            {
                // Rethrowing with a bare throw keeps the original stack trace of the query or save
                // failure.
                throw;
            }
        }

        /// <summary>
        /// Tạo mới logs
        /// </summary>
        /// <param name="employeeCode"></param>
        /// <param name="action"></param>
        /// <param name="UserName"></param>
        /// <param name="TitleOfWindow"></param>
        /// <param name="request"></param>
        /// <returns></returns>
        public static dbLog Create(string employeeCode, string action, string UserName, string TitleOfWindow, HttpRequestBase request)
        {
            dbEmployee empl = unitOfWork.dbEmployees.FirstOrDefault(x => x.SCode == employeeCode);
            // An unknown code throws before anything is added, so no log row is written for it.
            if (empl == null)
                throw new Exception("Không tồn tại nhân viên này!");

            dbLog log = new dbLog
            {
                Action = action,
                DDateTime = DateTime.Now,
                UserName = UserName,
                ObjEmployee = employeeCode,
                TitleOfWindow = TitleOfWindow,
                IPAddress = GetIPAddress(request),
                MachineName = GetMachineName(request)
            };

            unitOfWork.Add(log);
            unitOfWork.SaveChanges();
            return log;
        }

        public static string GetIPAddress(HttpRequestBase request)
        {
            string IPAddress;
            try
            {
                // The forwarded header is tried first, so a request that passed through a proxy
                // logs the forwarded address instead of the proxy's.
                IPAddress = request.ServerVariables["HTTP_X_FORWARDED_FOR"];
                if (!string.IsNullOrEmpty(IPAddress))
                {
                    if (IPAddress.IndexOf(",") > 0)
                    {
                        string[] IPArray = IPAddress.Split(',');
                        IPAddress = IPArray[IPArray.Length - 1].Trim();
                    }
                }
                else
                {
                    IPAddress = request.UserHostAddress;
                }
            }
            catch
            {
                // Any exception while reading the request yields this placeholder instead of an
                // error.
                IPAddress = "0.0.0.0";
            }

            return IPAddress;
        }

        public static string GetMachineName(HttpRequestBase request)
        {
            // http://stackoverflow.com/questions/8484021/hostname-in-asp-net-mvc

            string MachineName;
            try
            {
                MachineName = request.ServerVariables["REMOTE_HOST"];
                if (string.IsNullOrEmpty(MachineName))
                {
                    // With no host name, the client address is used, so the stored MachineName may
                    // be an IP.
                    MachineName = request.UserHostAddress;
                }
            }
            catch
            {
                MachineName = "0.0.0.0";
            }

            return MachineName;
        }

        /// <summary>
        /// Xóa một log theo mã (Id) của nó; false khi không có log đó
        /// </summary>
        /// <param name="logCode"></param>
        /// <returns></returns>
        public static bool DeleteLog(string logCode)
        {
            int id;
            // A non-numeric code such as "abc" skips the query and returns false, while "42" looks
            // up the log with Id 42.
            dbLog log = int.TryParse(logCode, out id) ? unitOfWork.dbLogs.FirstOrDefault(x => x.Id == id) : null;
            if (log == null)
                return false;
            unitOfWork.Remove(log);
            unitOfWork.SaveChanges();
            return true;
        }

        public static void DeleteAllLog()
        {
            try
            {
                foreach (dbLog Log in unitOfWork.dbLogs.Where(x => x != null))
                {
                    unitOfWork.Remove(Log);


                }
                // Unlike RemoveLogsByEmployee, every removal here is committed by a single save
                // after the loop.
                unitOfWork.SaveChanges();
            }
            catch (Exception)
            {

                throw;
            }
        }
        #endregion
    }
}
