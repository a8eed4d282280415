<%@ Page Title="Team service leads" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="Ex_TeamServiceList.aspx.cs" Inherits="QuabeTo.Schedular.Ex_TeamServiceList" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
    <h2>Team service leads</h2>
    <p>From <asp:TextBox ID="txtrangestart" runat="server" /> to <asp:TextBox ID="txtrangeend" runat="server" />
        <asp:Button ID="btndaterange" runat="server" Text="Show" OnClick="btndaterange_Click" /> <asp:Button ID="btnExport" runat="server" Text="Export" OnClick="btnExport_Click" />
        <asp:Label ID="lblMessage" runat="server" /></p>
    <asp:GridView ID="GVSearch" runat="server" OnRowCommand="GVSearch_RowCommand">
        <Columns>
            <asp:TemplateField HeaderText="Open">
                <ItemTemplate><asp:LinkButton ID="lnkSrNo" runat="server" CommandName="srno" CommandArgument='<%# Eval("SrNo") %>' Text='<%# Eval("SrNo") %>' /></ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
</asp:Content>
