<%@ Page Title="Team leads" Language="C#" MasterPageFile="~/TelteVio/Site1.Master" AutoEventWireup="true" CodeBehind="AG_LeadsList_TeamNew.aspx.cs" Inherits="QuabeTo.TelteVio.AG_LeadsList_Team" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
    <p>Entity <asp:TextBox ID="txtEntity" runat="server" ReadOnly="true" OnInit="txtEntity_Init" /> <asp:DropDownList ID="ddlSub" runat="server" /></p>
    <p>From <asp:TextBox ID="txtrangestart" runat="server" /> to <asp:TextBox ID="txtrangeend" runat="server" />
        <asp:Button ID="btndaterange" runat="server" Text="Show" OnClick="btndaterange_Click" />
        <asp:Button ID="btnExport" runat="server" Text="Export" OnClick="btnExport_Click" />
        <asp:Label ID="lblMessage" runat="server" /></p>
    <asp:GridView ID="GVSearch" runat="server" OnRowCommand="GVSearch_RowCommand">
        <Columns>
            <asp:TemplateField HeaderText="Open">
                <ItemTemplate><asp:LinkButton ID="lnkSrNo" runat="server" CommandName="srno" CommandArgument='<%# Eval("SrNo") %>' Text='<%# Eval("SrNo") %>' /></ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
    <asp:GridView ID="gvUsed" runat="server" OnRowCommand="gvUsed_RowCommand">
        <Columns>
            <asp:TemplateField HeaderText="Open">
                <ItemTemplate><asp:LinkButton ID="lnkSrNo" runat="server" CommandName="srno" CommandArgument='<%# Eval("SrNo") %>' Text='<%# Eval("SrNo") %>' /></ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
    <asp:GridView ID="gvVTC" runat="server" OnRowCommand="gvVTC_RowCommand">
        <Columns>
            <asp:TemplateField HeaderText="Open">
                <ItemTemplate><asp:LinkButton ID="lnkSrNo" runat="server" CommandName="srno" CommandArgument='<%# Eval("SrNo") %>' Text='<%# Eval("SrNo") %>' /></ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
    <asp:GridView ID="gvDealership" runat="server" OnRowCommand="gvDealership_RowCommand">
        <Columns>
            <asp:TemplateField HeaderText="Open">
                <ItemTemplate><asp:LinkButton ID="lnkSrNo" runat="server" CommandName="srno" CommandArgument='<%# Eval("SrNo") %>' Text='<%# Eval("SrNo") %>' /></ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
    <asp:GridView ID="gvTrading" runat="server" OnRowCommand="gvTrading_RowCommand">
        <Columns>
            <asp:TemplateField HeaderText="Open">
                <ItemTemplate><asp:LinkButton ID="lnkSrNo" runat="server" CommandName="srno" CommandArgument='<%# Eval("SrNo") %>' Text='<%# Eval("SrNo") %>' /></ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
</asp:Content>
