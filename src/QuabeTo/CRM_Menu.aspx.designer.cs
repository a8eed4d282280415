namespace QuabeTo
{
    public partial class CRM_Menu
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.ImageButton AGServices;

        protected global::System.Web.UI.WebControls.ImageButton AGUsedCars;

        protected global::System.Web.UI.WebControls.ImageButton AGVTC;

        protected global::System.Web.UI.WebControls.ImageButton AGCarCare;

        protected global::System.Web.UI.WebControls.Literal lblAccountCode;

        protected global::System.Web.UI.WebControls.Literal lblContact;

        protected global::System.Web.UI.WebControls.Literal lblSkill;

        protected global::System.Web.UI.WebControls.Literal lblAgent;

        protected global::System.Web.UI.WebControls.Label lblLang;

        protected global::System.Web.UI.WebControls.ImageButton Ex_Sales;

        protected global::System.Web.UI.WebControls.ImageButton Ex_Service;

        protected global::System.Web.UI.WebControls.Label lblCallDate;

        protected global::System.Web.UI.WebControls.Label lblSrNo;

        protected global::System.Web.UI.WebControls.TextBox txtCustName;

        protected global::System.Web.UI.WebControls.ImageButton AGAuto;

        protected global::System.Web.UI.WebControls.ImageButton Complaint;

        protected global::System.Web.UI.WebControls.DropDownList ddlDisp;

        protected global::System.Web.UI.WebControls.Button btnSave;
    }
}
