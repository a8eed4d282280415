namespace QuabeTo.TelteVio
{
    public partial class Ex_SalesList
    {
        protected global::System.Web.UI.WebControls.TextBox txtrangestart;

        protected global::System.Web.UI.WebControls.TextBox txtrangeend;

        protected global::System.Web.UI.WebControls.Button btndaterange;

        protected global::System.Web.UI.WebControls.Label lblMessage;

        protected global::System.Web.UI.WebControls.GridView GVSearch;
    }
}
