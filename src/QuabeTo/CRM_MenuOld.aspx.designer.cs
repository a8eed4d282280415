namespace QuabeTo
{
    public partial class CRM_MenuOld
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.Label lblsrno;

        protected global::System.Web.UI.WebControls.Label lblContact;

        protected global::System.Web.UI.WebControls.Literal lblAgent;

        protected global::System.Web.UI.WebControls.Button btnMinor;

        protected global::System.Web.UI.WebControls.Button btnCarWash;

        protected global::System.Web.UI.WebControls.Button btnComplaint;

        protected global::System.Web.UI.WebControls.Button btnCSAT;

        protected global::System.Web.UI.WebControls.Button btnBuying;

        protected global::System.Web.UI.WebControls.Button btnAGCarCare;

        protected global::System.Web.UI.WebControls.Button btnCareCSAT;

        protected global::System.Web.UI.WebControls.Button btnSukoon;

        protected global::System.Web.UI.WebControls.Button btnEval;

        protected global::System.Web.UI.WebControls.Button btnMechanical;

        protected global::System.Web.UI.WebControls.Button btnAutoBody;

        protected global::System.Web.UI.WebControls.Button btnSelling;

        protected global::System.Web.UI.WebControls.Button btnCarCareComplaint;

        protected global::System.Web.UI.WebControls.Button btnCompTesting;
    }
}
