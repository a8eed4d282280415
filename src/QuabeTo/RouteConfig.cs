/*
 * Turns on Friendly URLs for the route table with automatic redirection off, so .aspx addresses
 * are served as requested.
 */
using System.Web;
using System.Web.UI;
using System.Web.Routing;
using Microsoft.AspNet.FriendlyUrls;

namespace QuabeTo
{
    public static class RouteConfig
    {
        public static void RegisterRoutes(RouteCollection routes)
        {
            var settings = new FriendlyUrlSettings();
            settings.AutoRedirectMode = RedirectMode.Off;
            routes.EnableFriendlyUrls(settings);
        }
    }
}
