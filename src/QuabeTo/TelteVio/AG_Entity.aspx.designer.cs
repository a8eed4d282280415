namespace QuabeTo.TelteVio
{
    public partial class AG_Entity
    {
        protected global::System.Web.UI.ScriptManager ScriptManager1;
        protected global::System.Web.UI.WebControls.Label lblsrno;
        protected global::System.Web.UI.WebControls.Label lblAgent;
        protected global::System.Web.UI.WebControls.Label lblAGEntity;
        protected global::System.Web.UI.WebControls.Label lblAGSub;
        protected global::System.Web.UI.WebControls.Label lblCarCareSub;
        protected global::System.Web.UI.WebControls.Label lblName;
        protected global::System.Web.UI.WebControls.Label lblContact;
        protected global::System.Web.UI.WebControls.Label lblEamail;
        protected global::System.Web.UI.WebControls.Label lblAltContact;
        protected global::System.Web.UI.WebControls.Label lblLang;
        protected global::System.Web.UI.WebControls.Label lblMake;
        protected global::System.Web.UI.WebControls.Label lblModel;
        protected global::System.Web.UI.WebControls.Label lblYear;
        protected global::System.Web.UI.WebControls.Label lblPlate;
        protected global::System.Web.UI.WebControls.Label lblCallType;
        protected global::System.Web.UI.WebControls.Label lblLeadChannel;
        protected global::System.Web.UI.WebControls.Label lblCampaignType;
        protected global::System.Web.UI.WebControls.Label lblBranch;
        protected global::System.Web.UI.WebControls.Label lblCallStatus;
        protected global::System.Web.UI.WebControls.Label lblApp;
        protected global::System.Web.UI.WebControls.Label lblCustStatus;
        protected global::System.Web.UI.WebControls.Label lblHow;
        protected global::System.Web.UI.WebControls.Label lblCallRemarks;
        protected global::System.Web.UI.WebControls.DropDownList ddlAGTeamStatus;
        protected global::System.Web.UI.WebControls.TextBox txtCallSummary;
        protected global::System.Web.UI.WebControls.Button btnSave;
        protected global::System.Web.UI.WebControls.Button dummybuton1;
        protected global::AjaxControlToolkit.ModalPopupExtender mpPopup;
        protected global::System.Web.UI.WebControls.Panel PanelDiplay2;
        protected global::System.Web.UI.UpdatePanel UpdatePanel1;
        protected global::System.Web.UI.WebControls.ImageButton btnClose1;
        protected global::System.Web.UI.WebControls.Label Label38;
        protected global::System.Web.UI.WebControls.Label lblMP;
    }
}
