<%@ Page Title="Search" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="Search.aspx.cs" Inherits="TelteVio.Complaint.Search" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
    <asp:RadioButtonList ID="rdlCheck" runat="server" RepeatDirection="Horizontal">
        <asp:ListItem Value="Plate">Plate</asp:ListItem>
        <asp:ListItem Value="PhoneNumber">Phone Number</asp:ListItem>
        <asp:ListItem Value="VIN">VIN</asp:ListItem>
    </asp:RadioButtonList>
    <asp:TextBox ID="txtSearchh" runat="server" />
    <asp:Button ID="btnSubmit" runat="server" Text="Search" OnClick="btnSubmit_Click" />
    <asp:Label ID="lblMessage" runat="server" />
    <asp:GridView ID="GVSearch" runat="server" OnRowCommand="GVSearch_RowCommand">
        <Columns>
            <asp:TemplateField HeaderText="Open">
                <ItemTemplate><asp:LinkButton ID="lnkSrNo" runat="server" CommandName="srno" CommandArgument='<%# Eval("SrNo") %>' Text='<%# Eval("SrNo") %>' /></ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
</asp:Content>
