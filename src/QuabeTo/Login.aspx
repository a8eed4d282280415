<%@ Page Title="Login" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="Login.aspx.cs" Inherits="TelteVio.Login" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
    <h2>Sign in</h2>
    <asp:TextBox ID="txtUserName" runat="server" placeholder="User name" />
    <asp:TextBox ID="txtPassword" runat="server" TextMode="Password" placeholder="Password" />
    <asp:Button ID="btnSubmit" runat="server" Text="Login" OnClick="btnSubmit_Click" />
    <asp:Label ID="lblerror" runat="server" />
</asp:Content>
