namespace MvcApplication.Models
{
    /// <summary>
    /// An employee's own password change: the fields and rules of the administrator's.
    /// </summary>
    public class ChangePasswordModel : MvcApplication.Controllers.AdminController.AdminChangePasswordModel
    {
    }
}
