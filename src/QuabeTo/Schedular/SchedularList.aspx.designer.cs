namespace QuabeTo.Schedular
{
    public partial class SchedularList
    {
        protected global::System.Web.UI.WebControls.Label lblDials;
        protected global::System.Web.UI.WebControls.Label lblNew;
        protected global::System.Web.UI.WebControls.Label lblMeeting;
        protected global::System.Web.UI.WebControls.Label lblText;
        protected global::System.Web.UI.WebControls.TextBox txtrangestart;
        protected global::System.Web.UI.WebControls.DropDownList ddlShowroom;
        protected global::System.Web.UI.WebControls.Button btndaterange;
        protected global::System.Web.UI.WebControls.Label lblMessage;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl example1_wrapper;
        protected global::System.Web.UI.WebControls.TextBox txtSearch;
        protected global::System.Web.UI.WebControls.Button btnSearch;
        protected global::System.Web.UI.WebControls.GridView GVSearch;
    }
}
