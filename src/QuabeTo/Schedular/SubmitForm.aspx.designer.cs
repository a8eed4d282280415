namespace QuabeTo.Schedular
{
    public partial class SubmitForm
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
