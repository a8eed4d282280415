namespace QuabeTo
{
    public partial class ErrorPage
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
