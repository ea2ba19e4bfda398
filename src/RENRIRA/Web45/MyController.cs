/*
 * Base MVC controller that ties LightSpeed's unit-of-work controller support to the context held
 * on MvcApplication and gives subclasses its registered-days value.
 */
using System.Web;
using System.Web.Mvc;
using Mindscape.LightSpeed;
using Mindscape.LightSpeed.Web.Mvc;

namespace RENRIRA.Web45
{
    using RENRIRA.Web45.Code.Entity;

    public class MyController : LightSpeedControllerBase<StoreModelsUnitOfWork> 
    {
        public MyController()
        {

        }

        /// <summary>
        /// Returns the application-wide context instead of one owned by this controller.
        /// </summary>
        protected override Mindscape.LightSpeed.LightSpeedContext<StoreModelsUnitOfWork> LightSpeedContext
        {
            get
            {
                return MvcApplication.LightSpeedContext;
            }
        }

        protected int RegisteredDays
        {
            get
            {
                // Calls MvcApplication.RegisteredDays on every read, without caching.
                return MvcApplication.RegisteredDays();
            }
        }
    }
}
