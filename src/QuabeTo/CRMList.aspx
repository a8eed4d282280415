<%@ Page Title="CRM" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="CRMList.aspx.cs" Inherits="QuabeTo.CRMList" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <p>Account: <asp:TextBox ID="txtAccountCode" runat="server" /> Mobile: <asp:TextBox ID="txtMobile" runat="server" />
        Agent: <asp:TextBox ID="txtAgent" runat="server" /> Skill: <asp:TextBox ID="txtSkill" runat="server" /></p>
    <p>Campaign: <asp:DropDownList ID="ddlCampaign" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlCampaign_SelectedIndexChanged" />
        Sub campaign: <asp:DropDownList ID="ddlSubCamp" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlSubCamp_SelectedIndexChanged" />
        Call type: <asp:DropDownList ID="ddlCallType" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlCallType_SelectedIndexChanged" /></p>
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
