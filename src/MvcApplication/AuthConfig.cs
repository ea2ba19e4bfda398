/*
 * RegisterAuth has an empty body, so calling it changes nothing.
 */
using System.Web;
using System.Web.Mvc;
using System.Web.Security;

namespace MvcApplication
{
    public static class AuthConfig
    {
        public static void RegisterAuth()
        {
        }
    }
}
