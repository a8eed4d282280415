namespace QuabeTo.TelteVio
{
    public partial class Ex_TeamSalesListNew
    {
        protected global::System.Web.UI.ScriptManager ScriptManager1;

        protected global::System.Web.UI.WebControls.TextBox txtrangestart;

        protected global::System.Web.UI.WebControls.TextBox txtrangeend;

        protected global::System.Web.UI.WebControls.Button btndaterange;

        protected global::System.Web.UI.WebControls.Button btnExport;

        protected global::System.Web.UI.WebControls.Label lblMessage;

        protected global::System.Web.UI.UpdatePanel UpdatePanel1;

        protected global::System.Web.UI.WebControls.GridView GVSearch;
    }
}
