namespace TelteVio.Complaint
{
    public partial class Search
    {
        protected global::System.Web.UI.WebControls.TextBox txtSearchh;

        protected global::System.Web.UI.WebControls.Button btnSubmit;

        protected global::System.Web.UI.WebControls.RadioButtonList rdlCheck;

        protected global::System.Web.UI.WebControls.Label lblMessage;

        protected global::System.Web.UI.WebControls.GridView GVSearch;
    }
}
