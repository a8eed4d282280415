namespace QuabeTo.Schedular
{
    public partial class Ex_OutList
    {
        protected global::System.Web.UI.WebControls.TextBox txtrangestart;
        protected global::System.Web.UI.WebControls.TextBox txtrangeend;
        protected global::System.Web.UI.WebControls.Button btndaterange;
        protected global::System.Web.UI.WebControls.GridView GVSearch;
    }
}
