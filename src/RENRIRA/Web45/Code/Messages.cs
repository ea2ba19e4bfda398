namespace RENRIRA.Web45.Code
{
    /// <summary>
    /// Texts the pages show where the company data has none of its own.
    /// </summary>
    public static class Messages
    {
        public const string CompanyTitle = "RENRIRA.Kg.NET";
    }
}
