using System;

namespace MvcApplication.KendoUIViewModel
{
    /// <summary>
    /// One audit log entry as the log grid shows it.
    /// </summary>
    public class LogViewModel
    {
        public string Action { get; set; }
        public DateTime DDateTime { get; set; }
        public string UserName { get; set; }
        public string TitleOfWindow { get; set; }
        public string MachineName { get; set; }
        public string IPAddress { get; set; }
    }
}
