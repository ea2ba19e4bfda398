using System;

namespace MvcApplication.KendoUIViewModel
{
    /// <summary>
    /// One internal mail as the mail box shows it; From and To hold employee codes.
    /// </summary>
    public class MailViewModel
    {
        public string Id { get; set; }
        public string Body { get; set; }
        public int Code { get; set; }
        public string Subject { get; set; }
        public DateTime MailDate { get; set; }
        public string From { get; set; }
        public string To { get; set; }
        public bool Read { get; set; }
        public string FromName { get; set; }
    }
}
