/*
 * Bundles a change-password model with an integer employee code in one object.
 */
namespace MvcApplication.Controllers
{
    public class NewChangePasswordModel
    {
        #region Properties

        public Models.ChangePasswordModel ChangePasswordVM { get; set; }

        public int EmployeeCode { get; set; }

        #endregion
    }
}
