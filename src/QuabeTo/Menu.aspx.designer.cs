namespace TelteVio
{
    public partial class Menu
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.DataList dlImages;
    }
}
