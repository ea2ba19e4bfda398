/*
 * Bundles a list of employee view models with a text employee code in one object.
 */
namespace MvcApplication.Controllers
{
    using System.Collections.Generic;

    using MvcApplication.KendoUIViewModel;

    public class ClientIndexModel
    {
        #region Properties

        public List<EmployeeViewModel> EmployeeViewModels { get; set; }

        public string EmployeeCode { get; set; }

        #endregion
    }
}
