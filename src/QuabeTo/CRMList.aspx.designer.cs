namespace QuabeTo
{
    public partial class CRMList
    {
        protected global::System.Web.UI.ScriptManager ScriptManager1;

        protected global::System.Web.UI.WebControls.TextBox txtAccountCode;

        protected global::System.Web.UI.WebControls.TextBox txtMobile;

        protected global::System.Web.UI.WebControls.TextBox txtAgent;

        protected global::System.Web.UI.WebControls.TextBox txtSkill;

        protected global::System.Web.UI.WebControls.DropDownList ddlCampaign;

        protected global::System.Web.UI.WebControls.DropDownList ddlSubCamp;

        protected global::System.Web.UI.WebControls.DropDownList ddlCallType;

        protected global::System.Web.UI.WebControls.Button dummybuton1;

        protected global::AjaxControlToolkit.ModalPopupExtender mpPopup;

        protected global::System.Web.UI.WebControls.Panel PanelDiplay2;

        protected global::System.Web.UI.UpdatePanel UpdatePanel1;

        protected global::System.Web.UI.WebControls.ImageButton btnClose1;

        protected global::System.Web.UI.WebControls.Label Label38;

        protected global::System.Web.UI.WebControls.Label lblMP;
    }
}
