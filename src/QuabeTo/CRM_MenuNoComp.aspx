<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="CRM_MenuNoComp.aspx.cs" Inherits="QuabeTo.CRM_MenuNoComp" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>CRM Menu</title></head>
<body>
    <form id="form1" runat="server">
        <p>Account: <asp:Literal ID="lblAccountCode" runat="server" Mode="Encode" /> Contact: <asp:Literal ID="lblContact" runat="server" Mode="Encode" />
            Skill: <asp:Literal ID="lblSkill" runat="server" Mode="Encode" /> Language: <asp:Label ID="lblLang" runat="server" />
            Agent: <asp:Literal ID="lblAgent" runat="server" Mode="Encode" /> Call date: <asp:Label ID="lblCallDate" runat="server" />
            <asp:Label ID="lblSrNo" runat="server" /></p>
        <p>Name: <asp:TextBox ID="txtCustName" runat="server" />
            Disposition: <asp:DropDownList ID="ddlDisp" runat="server">
                <asp:ListItem Text="" Value="" />
                <asp:ListItem>Enquiry</asp:ListItem>
                <asp:ListItem>Complaint</asp:ListItem>
                <asp:ListItem>Call Back</asp:ListItem>
                <asp:ListItem>Not Interested</asp:ListItem>
            </asp:DropDownList>
            <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" /></p>
        <p><asp:ImageButton ID="AGServices" runat="server" AlternateText="AG Car Service" OnClick="AGServices_Click" />
            <asp:ImageButton ID="AGUsedCars" runat="server" AlternateText="AG Used Cars" OnClick="AGUsedCars_Click" />
            <asp:ImageButton ID="AGCarCare" runat="server" AlternateText="AG Auto Dealership" OnClick="AGCarCare_Click" />
            <asp:ImageButton ID="AGVTC" runat="server" AlternateText="Vehicle Testing Center" OnClick="AGVTC_Click" />
            <asp:ImageButton ID="Ex_Sales" runat="server" AlternateText="Exceed Sales" OnClick="Ex_Sales_Click" />
            <asp:ImageButton ID="Ex_Service" runat="server" AlternateText="Exceed Service" OnClick="Ex_Service_Click" /></p>
    </form>
</body>
</html>
