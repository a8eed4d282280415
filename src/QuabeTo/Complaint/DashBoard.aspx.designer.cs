namespace TelteVio.Complaint
{
    public partial class DashBoard
    {
        protected global::System.Web.UI.WebControls.Label lblDials;
        protected global::System.Web.UI.WebControls.Label lblNew;
        protected global::System.Web.UI.WebControls.Label lblMeeting;
        protected global::System.Web.UI.WebControls.TextBox txtrangestart;
        protected global::System.Web.UI.WebControls.TextBox txtrangeend;
        protected global::System.Web.UI.WebControls.Button btndaterange;
        protected global::System.Web.UI.WebControls.TextBox txtSearch;
        protected global::System.Web.UI.WebControls.Button btnSearch;
        protected global::System.Web.UI.WebControls.GridView GVSearch;
    }
}
