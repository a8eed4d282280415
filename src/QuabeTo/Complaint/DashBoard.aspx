<%@ Page Title="Complaints" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="DashBoard.aspx.cs" Inherits="TelteVio.Complaint.DashBoard" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
    <p>Received: <asp:Label ID="lblDials" runat="server" /> Open: <asp:Label ID="lblNew" runat="server" /> Closed: <asp:Label ID="lblMeeting" runat="server" /></p>
    <p>From <asp:TextBox ID="txtrangestart" runat="server" /> to <asp:TextBox ID="txtrangeend" runat="server" TextMode="Date" />
        <asp:Button ID="btndaterange" runat="server" Text="Show" OnClick="btndaterange_Click" /></p>
    <p><asp:TextBox ID="txtSearch" runat="server" /> <asp:Button ID="btnSearch" runat="server" Text="Search" OnClick="btnSearch_Click" /></p>
    <asp:GridView ID="GVSearch" runat="server" AllowPaging="true" AllowSorting="true" OnRowCommand="GVSearch_RowCommand"
        OnPageIndexChanging="GVSearch_PageIndexChanging" OnSorting="GVSearch_Sorting">
        <Columns>
            <asp:TemplateField HeaderText="Open">
                <ItemTemplate><asp:LinkButton ID="lnkSrNo" runat="server" CommandName="srno" CommandArgument='<%# Eval("SrNo") %>' Text='<%# Eval("SrNo") %>' /></ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
</asp:Content>
