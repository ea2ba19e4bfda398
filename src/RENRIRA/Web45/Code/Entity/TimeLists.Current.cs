using System.Linq;

namespace RENRIRA.Web45.Code.Entity
{
    public partial class TimeLists
    {
        /// <summary>
        /// The employee's latest time record, the one that punches, pauses and resumes work on, or null when
        /// the employee has none.
        /// </summary>
        public static dbTimeList GetCurrentTimeListOfEmployee(string employeeCode)
        {
            return UnitOfWork.dbTimeLists.Where(x => x.EmployeeId == employeeCode).OrderByDescending(x => x.DateIn).FirstOrDefault();
        }
    }
}
