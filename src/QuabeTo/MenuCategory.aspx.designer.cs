namespace QuabeTo
{
    public partial class MenuCategory
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl AGServices;

        protected global::System.Web.UI.WebControls.ImageButton MinorService;

        protected global::System.Web.UI.WebControls.ImageButton CarWash;

        protected global::System.Web.UI.WebControls.ImageButton Mechanical;

        protected global::System.Web.UI.WebControls.ImageButton Complaint;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl AGUsedCars;

        protected global::System.Web.UI.WebControls.ImageButton BuyingCars;

        protected global::System.Web.UI.WebControls.ImageButton SellingCars;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl AGCarCare;

        protected global::System.Web.UI.WebControls.ImageButton AGCareCare;

        protected global::System.Web.UI.WebControls.ImageButton CarCareComplaint;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl AGVTC;
    }
}
