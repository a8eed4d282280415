<%@ Page Title="Lead" Language="C#" MasterPageFile="~/TelteVio/Site1.Master" AutoEventWireup="true" CodeBehind="AG_Entity.aspx.cs" Inherits="QuabeTo.TelteVio.AG_Entity" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <div>SrNo: <asp:Label ID="lblsrno" runat="server" /> Agent: <asp:Label ID="lblAgent" runat="server" /></div>
    <div>Entity: <asp:Label ID="lblAGEntity" runat="server" /> / <asp:Label ID="lblAGSub" runat="server" /> <asp:Label ID="lblCarCareSub" runat="server" /></div>
    <div>Name: <asp:Label ID="lblName" runat="server" /> Contact: <asp:Label ID="lblContact" runat="server" /> Email: <asp:Label ID="lblEamail" runat="server" /> Other: <asp:Label ID="lblAltContact" runat="server" /></div>
    <div>Language: <asp:Label ID="lblLang" runat="server" /></div>
    <div>Vehicle: <asp:Label ID="lblMake" runat="server" /> <asp:Label ID="lblModel" runat="server" /> <asp:Label ID="lblYear" runat="server" /> Plate: <asp:Label ID="lblPlate" runat="server" /></div>
    <div>Call type: <asp:Label ID="lblCallType" runat="server" /> Lead channel: <asp:Label ID="lblLeadChannel" runat="server" /> Campaign type: <asp:Label ID="lblCampaignType" runat="server" /></div>
    <div>Branch: <asp:Label ID="lblBranch" runat="server" /> Call status: <asp:Label ID="lblCallStatus" runat="server" /> Appointment: <asp:Label ID="lblApp" runat="server" /></div>
    <div>Customer status: <asp:Label ID="lblCustStatus" runat="server" /> Heard of us: <asp:Label ID="lblHow" runat="server" /> Remarks: <asp:Label ID="lblCallRemarks" runat="server" /></div>
    <div>Status: <asp:DropDownList ID="ddlAGTeamStatus" runat="server">
            <asp:ListItem Text="Select" Value="" />
            <asp:ListItem>Contacted</asp:ListItem>
            <asp:ListItem>Interested</asp:ListItem>
            <asp:ListItem>Not Interested</asp:ListItem>
            <asp:ListItem>Booked</asp:ListItem>
            <asp:ListItem>Closed</asp:ListItem>
        </asp:DropDownList></div>
    <div>Summary: <asp:TextBox ID="txtCallSummary" runat="server" TextMode="MultiLine" /></div>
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
