<%@ Page Title="Sales" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="Sales.aspx.cs" Inherits="QuabeTo.Schedular.Sales" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <p>SrNo <asp:Label ID="lblsrno" runat="server" /> Agent <asp:Literal ID="lblAgent" runat="server" Mode="Encode" /></p>
    <p>Nationality <asp:DropDownList ID="ddlNationality" runat="server" /></p>
    <p>Name <asp:TextBox ID="txtName" runat="server" /></p>
    <p>Mobile <asp:TextBox ID="txtMobile" runat="server" /></p>
    <p>Email <asp:TextBox ID="txtEmail" runat="server" /></p>
    <p>Dob <asp:TextBox ID="txtDob" runat="server" /></p>
    <p>Age <asp:TextBox ID="txtAge" runat="server" /></p>
    <p>Plate <asp:TextBox ID="txtPlate" runat="server" /></p>
    <p>VIN <asp:TextBox ID="txtVIN" runat="server" /></p>
    <p>Model <asp:TextBox ID="txtModel" runat="server" /></p>
    <p>Variant <asp:TextBox ID="txtVariant" runat="server" /></p>
    <p>Color <asp:TextBox ID="txtColor" runat="server" /></p>
    <p>Interior <asp:TextBox ID="txtInterior" runat="server" /></p>
    <p>SerCont <asp:TextBox ID="txtSerCont" runat="server" /></p>
    <p>MonthNo <asp:TextBox ID="txtMonthNo" runat="server" /></p>
    <p>MonthName <asp:TextBox ID="txtMonthName" runat="server" /></p>
    <p>Year <asp:TextBox ID="txtYear" runat="server" /></p>
    <p>InvoiceDate <asp:TextBox ID="txtInvoiceDate" runat="server" /></p>
    <p>Showroom <asp:TextBox ID="txtShowroom" runat="server" /></p>
    <p>SalesType <asp:TextBox ID="txtSalesType" runat="server" /></p>
    <p>DeliveryDate <asp:TextBox ID="txtDeliveryDate" runat="server" /></p>
    <p>AgeCategory <asp:TextBox ID="txtAgeCategory" runat="server" /></p>
    <p>Insurance <asp:TextBox ID="txtInsurance" runat="server" /></p>
    <p>Type <asp:TextBox ID="txtType" runat="server" /></p>
    <p>Tinting <asp:TextBox ID="txtTinting" runat="server" /></p>
    <p>Ceramic <asp:TextBox ID="txtCeramic" runat="server" /></p>
    <p>Reg <asp:TextBox ID="txtReg" runat="server" /></p>
    <p>Campaign <asp:TextBox ID="txtCampaign" runat="server" /></p>
    <p>PaymentMode <asp:TextBox ID="txtPaymentMode" runat="server" /></p>
    <p>PayDetails <asp:TextBox ID="txtPayDetails" runat="server" /></p>
    <p>BankType <asp:TextBox ID="txtBankType" runat="server" /></p>
    <p>SC <asp:TextBox ID="txtSC" runat="server" /></p>
    <p>Qty <asp:TextBox ID="txtQty" runat="server" /></p>
    <p>Invoice <asp:TextBox ID="txtInvoice" runat="server" /></p>
    <p>Date <asp:TextBox ID="txtDate" runat="server" /></p>
    <p>CustAccount <asp:TextBox ID="txtCustAccount" runat="server" /></p>
    <p>InvoiceAccount <asp:TextBox ID="txtInvoiceAccount" runat="server" /></p>
    <p>SalesOrder <asp:TextBox ID="txtSalesOrder" runat="server" /></p>
    <p>Voucher <asp:TextBox ID="txtVoucher" runat="server" /></p>
    <p>InvoiceID <asp:TextBox ID="txtInvoiceID" runat="server" /></p>
    <p>FTI <asp:TextBox ID="txtFTI" runat="server" /></p>
    <p>Details <asp:TextBox ID="txtDetails" runat="server" /></p>
    <p>Currency <asp:TextBox ID="txtCurrency" runat="server" /></p>
    <p>InvoiceAmount <asp:TextBox ID="txtInvoiceAmount" runat="server" /></p>
    <p>DeliveryStatus <asp:TextBox ID="txDeliveryStatus" runat="server" /></p>
    <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
    <asp:Button ID="dummybuton1" runat="server" Style="display:none" />
    <ajaxToolkit:ModalPopupExtender ID="mpPopup" runat="server" TargetControlID="dummybuton1" PopupControlID="PanelDiplay2" />
    <asp:Panel ID="PanelDiplay2" runat="server">
        <asp:UpdatePanel ID="UpdatePanel1" runat="server">
            <ContentTemplate>
                <asp:ImageButton ID="btnClose1" runat="server" AlternateText="Close" />
                <asp:Label ID="Label38" runat="server" Text="Message" />
                <asp:Label ID="lblMP" runat="server" />
            </ContentTemplate>
        </asp:UpdatePanel>
    </asp:Panel>
</asp:Content>
