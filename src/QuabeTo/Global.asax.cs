using System;
using System.Web;
using System.Web.Routing;

namespace QuabeTo
{
    public class Global : HttpApplication
    {
        // Debian's libgdiplus (Pango) corrupts memory and brings the host down when two requests measure text at once,
        // as two Excel exports' AutoFitColumns do; the exports take this lock around it.
        public static readonly object MeasureText = new object();

        /// <summary>
        /// Routes are registered once, when the application starts, before any request is handled.
        /// </summary>
        void Application_Start(object sender, EventArgs e)
        {
            RouteConfig.RegisterRoutes(RouteTable.Routes);
        }
    }
}
