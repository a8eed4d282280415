namespace QuabeTo.Schedular
{
    public partial class Sales
    {
        protected global::System.Web.UI.ScriptManager ScriptManager1;
        protected global::System.Web.UI.WebControls.Label lblsrno;
        protected global::System.Web.UI.WebControls.Literal lblAgent;
        protected global::System.Web.UI.WebControls.TextBox txtPlate;
        protected global::System.Web.UI.WebControls.TextBox txtMonthNo;
        protected global::System.Web.UI.WebControls.TextBox txtMonthName;
        protected global::System.Web.UI.WebControls.TextBox txtYear;
        protected global::System.Web.UI.WebControls.TextBox txtInvoiceDate;
        protected global::System.Web.UI.WebControls.TextBox txtShowroom;
        protected global::System.Web.UI.WebControls.TextBox txtSalesType;
        protected global::System.Web.UI.WebControls.TextBox txDeliveryStatus;
        protected global::System.Web.UI.WebControls.TextBox txtDeliveryDate;
        protected global::System.Web.UI.WebControls.TextBox txtVIN;
        protected global::System.Web.UI.WebControls.TextBox txtAgeCategory;
        protected global::System.Web.UI.WebControls.TextBox txtModel;
        protected global::System.Web.UI.WebControls.TextBox txtVariant;
        protected global::System.Web.UI.WebControls.TextBox txtColor;
        protected global::System.Web.UI.WebControls.TextBox txtInterior;
        protected global::System.Web.UI.WebControls.TextBox txtInsurance;
        protected global::System.Web.UI.WebControls.TextBox txtType;
        protected global::System.Web.UI.WebControls.TextBox txtTinting;
        protected global::System.Web.UI.WebControls.TextBox txtCeramic;
        protected global::System.Web.UI.WebControls.TextBox txtSerCont;
        protected global::System.Web.UI.WebControls.TextBox txtReg;
        protected global::System.Web.UI.WebControls.TextBox txtCampaign;
        protected global::System.Web.UI.WebControls.TextBox txtPaymentMode;
        protected global::System.Web.UI.WebControls.TextBox txtPayDetails;
        protected global::System.Web.UI.WebControls.TextBox txtBankType;
        protected global::System.Web.UI.WebControls.TextBox txtSC;
        protected global::System.Web.UI.WebControls.TextBox txtQty;
        protected global::System.Web.UI.WebControls.TextBox txtDob;
        protected global::System.Web.UI.WebControls.TextBox txtAge;
        protected global::System.Web.UI.WebControls.DropDownList ddlNationality;
        protected global::System.Web.UI.WebControls.TextBox txtMobile;
        protected global::System.Web.UI.WebControls.TextBox txtEmail;
        protected global::System.Web.UI.WebControls.TextBox txtInvoice;
        protected global::System.Web.UI.WebControls.TextBox txtDate;
        protected global::System.Web.UI.WebControls.TextBox txtCustAccount;
        protected global::System.Web.UI.WebControls.TextBox txtInvoiceAccount;
        protected global::System.Web.UI.WebControls.TextBox txtSalesOrder;
        protected global::System.Web.UI.WebControls.TextBox txtVoucher;
        protected global::System.Web.UI.WebControls.TextBox txtName;
        protected global::System.Web.UI.WebControls.TextBox txtInvoiceID;
        protected global::System.Web.UI.WebControls.TextBox txtFTI;
        protected global::System.Web.UI.WebControls.TextBox txtDetails;
        protected global::System.Web.UI.WebControls.TextBox txtCurrency;
        protected global::System.Web.UI.WebControls.TextBox txtInvoiceAmount;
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
