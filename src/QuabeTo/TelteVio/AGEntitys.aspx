<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="AGEntitys.aspx.cs" Inherits="QuabeTo.TelteVio.AGEntitys" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Lead</title>
    <script>function submitAndClose() { if (window.opener) window.opener.location.reload(); window.close(); }</script>
</head>
<body>
    <form id="popupForm" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <asp:HiddenField ID="hdnClientID" runat="server" />
    <asp:HiddenField ID="StartDate" runat="server" />
    <asp:HiddenField ID="EndDate" runat="server" />
    <asp:HiddenField ID="Entity" runat="server" />
        <div>SrNo: <asp:Label ID="lblsrno" runat="server" /> Agent: <asp:Label ID="lblAgent" runat="server" /></div>
        <div>Entity: <asp:Label ID="lblAGEntity" runat="server" /> / <asp:Label ID="lblAGSub" runat="server" /></div>
        <div id="carcaresub" runat="server">Car care: <asp:Label ID="lblCarCareSub" runat="server" /></div>
        <div>Name: <asp:Label ID="lblName" runat="server" /></div>
        <div>Contact: <asp:Label ID="lblContact" runat="server" /> Email: <asp:Label ID="lblEamail" runat="server" /> Other: <asp:Label ID="lblAltContact" runat="server" /></div>
        <div>Language: <asp:Label ID="lblLang" runat="server" /></div>
        <div>Call status: <asp:Label ID="lblCallStatus" runat="server" /></div>
        <div id="leadtypeSelling" runat="server">Lead type: <asp:Label ID="lblLeadType" runat="server" /></div>
        <div id="app" runat="server">Appointment: <asp:Label ID="lblApp" runat="server" /></div>
        <div id="branch" runat="server">Branch: <asp:Label ID="lblBranch" runat="server" /></div>
        <div id="make" runat="server">Make: <asp:Label ID="lblMake" runat="server" /></div>
        <div>Model: <asp:Label ID="lblModel" runat="server" /></div>
        <div id="year" runat="server">Year: <asp:Label ID="lblYear" runat="server" /></div>
        <div id="plate" runat="server">Plate: <asp:Label ID="lblPlate" runat="server" /></div>
        <div id="trading1" runat="server">Trim / line: <asp:Label ID="lblTrim" runat="server" /> <asp:Label ID="lblLine" runat="server" /></div>
        <div id="UsedCar" runat="server">Mileage: <asp:Label ID="lblMileage" runat="server" /> Specs: <asp:Label ID="lblVehicleSpecs" runat="server" /> Expected: <asp:Label ID="lblExpectedValue" runat="server" /></div>
        <div id="trading" runat="server">Units: <asp:Label ID="lblUnit" runat="server" /> Nationality: <asp:Label ID="lblNationality" runat="server" /> Calling: <asp:Label ID="lblCalling" runat="server" /> Source: <asp:Label ID="lblSource" runat="server" /></div>
        <div id="calltype" runat="server">Call type: <asp:Label ID="lblCallType" runat="server" /></div>
        <div id="leadchannel" runat="server">Lead channel: <asp:Label ID="lblLeadChannel" runat="server" /></div>
        <div id="camptype" runat="server">Campaign type: <asp:Label ID="lblCampaignType" runat="server" /></div>
        <div id="CustStatus" runat="server">Customer status: <asp:Label ID="lblCustStatus" runat="server" /></div>
        <div id="KnowAbout" runat="server">Heard of us: <asp:Label ID="lblHow" runat="server" /></div>
        <div>Remarks: <asp:Label ID="lblCallRemarks" runat="server" /> <asp:Label ID="lblDescription" runat="server" /></div>
        <div>Status: <asp:DropDownList ID="ddlAGTeamStatus" runat="server">
            <asp:ListItem Text="Select" Value="" />
            <asp:ListItem>Contacted</asp:ListItem>
            <asp:ListItem>Interested</asp:ListItem>
            <asp:ListItem>Not Interested</asp:ListItem>
            <asp:ListItem>Booked</asp:ListItem>
            <asp:ListItem>Closed</asp:ListItem>
        </asp:DropDownList></div>
        <div>Summary: <asp:TextBox ID="txtCallSummary" runat="server" TextMode="MultiLine" /></div>
    <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click1" />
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
    </form>
</body>
</html>
