namespace Resources
{
    /// <summary>
    /// Keys of the session and view data, and the window titles of logs.
    /// </summary>
    public static class Key
    {
        public const string CompanyName = "CompanyName";
        public const string log_ChangePassword = "Change password";
    }
}
