namespace QuabeTo.Schedular
{
    public partial class Galveria
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm popupForm;
        protected global::System.Web.UI.ScriptManager ScriptManager1;
        protected global::System.Web.UI.WebControls.Label lblsrno;
        protected global::System.Web.UI.WebControls.HiddenField hdnClientID;
        protected global::System.Web.UI.WebControls.Label lblAgent;
        protected global::System.Web.UI.WebControls.HiddenField StartDate;
        protected global::System.Web.UI.WebControls.HiddenField EndDate;
        protected global::System.Web.UI.WebControls.HiddenField Entity;
        protected global::System.Web.UI.WebControls.Label lblName;
        protected global::System.Web.UI.WebControls.Label lblContact;
        protected global::System.Web.UI.WebControls.Label lblEamail;
        protected global::System.Web.UI.WebControls.Label lblAltContact;
        protected global::System.Web.UI.WebControls.Label lblLang;
        protected global::System.Web.UI.WebControls.Label lblCallStatus;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl leadtypeSelling;
        protected global::System.Web.UI.WebControls.Label lblLeadType;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl leadid;
        protected global::System.Web.UI.WebControls.Label lbllead;
        protected global::System.Web.UI.WebControls.Label lblBranch;
        protected global::System.Web.UI.WebControls.Label lblEmirates;
        protected global::System.Web.UI.WebControls.Label lblMake;
        protected global::System.Web.UI.WebControls.Label lblModel;
        protected global::System.Web.UI.WebControls.Label lblYear;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl plate;
        protected global::System.Web.UI.WebControls.Label lblPlate;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl trading1;
        protected global::System.Web.UI.WebControls.Label lblTrim;
        protected global::System.Web.UI.WebControls.Label lblLine;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl carmileage;
        protected global::System.Web.UI.WebControls.Label lblService;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl calltype;
        protected global::System.Web.UI.WebControls.Label lblCallType;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl leadchannel;
        protected global::System.Web.UI.WebControls.Label lblLeadChannel;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl camptype;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl desc;
        protected global::System.Web.UI.WebControls.Label lblDesc;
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
