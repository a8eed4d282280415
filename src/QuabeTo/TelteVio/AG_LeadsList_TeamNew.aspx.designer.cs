namespace QuabeTo.TelteVio
{
    public partial class AG_LeadsList_Team
    {
        protected global::System.Web.UI.WebControls.TextBox txtrangestart;

        protected global::System.Web.UI.WebControls.TextBox txtrangeend;

        protected global::System.Web.UI.WebControls.TextBox txtEntity;

        protected global::System.Web.UI.WebControls.DropDownList ddlSub;

        protected global::System.Web.UI.WebControls.Button btndaterange;

        protected global::System.Web.UI.WebControls.Button btnExport;

        protected global::System.Web.UI.WebControls.Label lblMessage;

        protected global::System.Web.UI.WebControls.GridView GVSearch;

        protected global::System.Web.UI.WebControls.GridView gvUsed;

        protected global::System.Web.UI.WebControls.GridView gvVTC;

        protected global::System.Web.UI.WebControls.GridView gvDealership;

        protected global::System.Web.UI.WebControls.GridView gvTrading;
    }
}
