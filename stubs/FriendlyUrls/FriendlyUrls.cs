// Stand-in for Microsoft.AspNet.FriendlyUrls (not served by NuGet here): only what QuabeTo calls.
// An extensionless URL (/Login) serves the .aspx of that path; the route AspNet.FriendlyUrls.SwitchView
// records the chosen view (Mobile or Desktop) in a cookie and returns to ReturnUrl; FriendlyUrlsModule
// gives a page on ~/Site.Master the ~/Site.Mobile.Master in mobile view.
using System;
using System.Web;
using System.Web.Compilation;
using System.Web.Hosting;
using System.Web.Routing;
using System.Web.UI;
using Microsoft.AspNet.FriendlyUrls.Resolvers;

namespace Microsoft.AspNet.FriendlyUrls
{
    public enum RedirectMode
    {
        Permanent,
        Temporary,
        Off
    }

    public class FriendlyUrlSettings
    {
        public RedirectMode AutoRedirectMode { get; set; }
    }

    public static class FriendlyUrlExtensions
    {
        /// <summary>
        /// The settings argument is ignored here, so AutoRedirectMode changes nothing; the library
        /// uses it to redirect requests for a page's .aspx URL to its extensionless one.
        /// </summary>
        public static void EnableFriendlyUrls(this RouteCollection routes, FriendlyUrlSettings settings)
        {
            routes.Add(WebFormsFriendlyUrlResolver.SwitchViewRouteName, new Route("__FriendlyUrls_SwitchView/{view}",
                new RouteValueDictionary { { "__redir__", true } }, new SwitchViewHandler()));
            routes.Add(new FriendlyUrlRoute());
        }
    }

    class FriendlyUrlRoute : RouteBase, IRouteHandler
    {
        public override RouteData GetRouteData(HttpContextBase httpContext)
        {
            string path = httpContext.Request.AppRelativeCurrentExecutionFilePath.TrimEnd('/');
            // Only a path that names a page exactly is served; the library also serves longer
            // paths such as /Page/5 from Page.aspx, passing the rest as URL segments.
            if (path.Length < 3 || VirtualPathUtility.GetExtension(path) != "" || !HostingEnvironment.VirtualPathProvider.FileExists(path + ".aspx"))
                return null;
            var data = new RouteData(this, this);
            data.DataTokens["page"] = path + ".aspx";
            return data;
        }

        public override VirtualPathData GetVirtualPath(RequestContext requestContext, RouteValueDictionary values)
        {
            return null;
        }

        public IHttpHandler GetHttpHandler(RequestContext requestContext)
        {
            return (IHttpHandler)BuildManager.CreateInstanceFromVirtualPath((string)requestContext.RouteData.DataTokens["page"], typeof(Page));
        }
    }

    class SwitchViewHandler : IRouteHandler, IHttpHandler
    {
        public IHttpHandler GetHttpHandler(RequestContext requestContext)
        {
            return this;
        }

        public bool IsReusable
        {
            get { return true; }
        }

        public void ProcessRequest(HttpContext context)
        {
            string view = (string)context.Request.RequestContext.RouteData.Values["view"];
            context.Response.Cookies.Add(new HttpCookie(WebFormsFriendlyUrlResolver.ViewCookieName, view) { Path = "/" });
            context.Response.Redirect(context.Request.QueryString["ReturnUrl"] ?? "~/");
        }
    }

    public class FriendlyUrlsModule : IHttpModule
    {
        public void Init(HttpApplication application)
        {
            application.PreRequestHandlerExecute += (sender, e) =>
            {
                var page = application.Context.Handler as Page;
                if (page != null)
                    page.PreInit += (s, a) =>
                    {
                        if (page.MasterPageFile != null && string.Equals(VirtualPathUtility.ToAppRelative(page.MasterPageFile), "~/Site.Master", StringComparison.OrdinalIgnoreCase)
                            && WebFormsFriendlyUrlResolver.IsMobileView(new HttpContextWrapper(application.Context)))
                            page.MasterPageFile = "~/Site.Mobile.Master";
                    };
            };
        }

        public void Dispose()
        {
        }
    }
}

namespace Microsoft.AspNet.FriendlyUrls.Resolvers
{
    public class WebFormsFriendlyUrlResolver
    {
        internal const string SwitchViewRouteName = "AspNet.FriendlyUrls.SwitchView";
        internal const string ViewCookieName = "FriendlyUrls.View";

        public static bool IsMobileView(HttpContextBase httpContext)
        {
            HttpCookie chosen = httpContext.Request.Cookies[ViewCookieName];
            if (chosen != null)
                return chosen.Value == "Mobile";
            return httpContext.Request.Browser.IsMobileDevice;
        }
    }
}
