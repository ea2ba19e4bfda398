namespace MvcApplication.Models
{
    /// <summary>
    /// Caps: the word an administrator types to confirm a deletion of time stamps. Status: the TempData key of
    /// its outcome. Admin: the window title of its log.
    /// </summary>
    public static class Constace
    {
        public const string Caps = "DELETE";
        public const string Status = "Status";
        public const string Admin = "Admin";
    }
}
