using System.Web;
using System.Web.Mvc;
using System.Web.Security;
using DotNetOpenAuth.AspNet;
using Microsoft.Web.WebPages.OAuth;
using WebMatrix.WebData;

namespace MvcApplication
{
    public static class AuthConfig
    {
        public static void RegisterAuth()
        {
        }
    }
}
