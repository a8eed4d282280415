/*
 * Renders a link for switching between the mobile and desktop views. The view the resolver reports
 * for the request picks the current and alternate views. The control hides itself when the
 * FriendlyUrls switch-view route is not registered. Otherwise it builds a URL to that route for
 * the alternate view, with the current raw URL added as ReturnUrl.
 */
using Microsoft.AspNet.FriendlyUrls.Resolvers;
using System;
using System.Web;
using System.Web.Routing;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace QuabeTo
{
    public partial class ViewSwitcher : System.Web.UI.UserControl
    {
        protected string CurrentView { get; private set; }
        protected string AlternateView { get; private set; }
        protected string SwitchUrl { get; private set; }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Determine the current view
            bool isMobile = WebFormsFriendlyUrlResolver.IsMobileView(new HttpContextWrapper(Context));
            // For a desktop request, CurrentView is "Desktop" and AlternateView is "Mobile"; for a
            // mobile request they are reversed.
            CurrentView = isMobile ? "Mobile" : "Desktop";
            AlternateView = isMobile ? "Desktop" : "Mobile";

            // Check if the SwitchView route is mapped
            var switchViewRoute = "AspNet.FriendlyUrls.SwitchView";
            RouteBase switchViewRouteBase = RouteTable.Routes[switchViewRoute];
            if (switchViewRouteBase == null)
            {
                // Without the route, no switch URL can be generated, so the whole control is
                // hidden and SwitchUrl stays null.
                this.Visible = false;
            }

            else
            {
                // Construct switch URL to point to the current route
                string switchUrl = GetRouteUrl(switchViewRoute, new { view = AlternateView, __redir__ = true });
                // Append the return URL if it exists
                switchUrl += "?ReturnUrl=" + HttpUtility.UrlEncode(Request.RawUrl);
                // The raw URL is URL-encoded so its own query string survives inside the ReturnUrl
                // parameter.
                SwitchUrl = switchUrl;
            }
        }
    }
}
