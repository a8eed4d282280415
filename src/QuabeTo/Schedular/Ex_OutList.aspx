<%@ Page Title="Outbound leads" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="Ex_OutList.aspx.cs" Inherits="QuabeTo.Schedular.Ex_OutList" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
    <h2>Outbound leads</h2>
    <p>From <asp:TextBox ID="txtrangestart" runat="server" /> to <asp:TextBox ID="txtrangeend" runat="server" />
        <asp:Button ID="btndaterange" runat="server" Text="Show" OnClick="btndaterange_Click" /></p>
    <asp:GridView ID="GVSearch" runat="server" OnRowCommand="GVSearch_RowCommand" OnRowEditing="GVSearch_RowEditing" OnRowUpdating="GVSearch_RowUpdating">
        <Columns>
            <asp:TemplateField HeaderText="SrNo">
                <ItemTemplate><asp:Label ID="lbl_ID" runat="server" Text='<%# Eval("SrNo") %>' /></ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField>
                <ItemTemplate><asp:LinkButton ID="lnkEdit" runat="server" CommandName="Edit" Text="Edit" /></ItemTemplate>
                <EditItemTemplate><asp:LinkButton ID="lnkUpdate" runat="server" CommandName="Update" Text="Update" /></EditItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
</asp:Content>
