namespace TelteVio
{
    public partial class SiteMaster
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Menu;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl SalesAd;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Booking;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Search;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl SalesList;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl ServiceList;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Outbound;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl NewSales;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl NewService;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl crmmenu;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl logout;
        protected global::System.Web.UI.WebControls.ContentPlaceHolder MainContent;
    }
}
