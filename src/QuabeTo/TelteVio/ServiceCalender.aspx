<%@ Page Title="Scheduler" Language="C#" MasterPageFile="~/TelteVio/Site1.Master" AutoEventWireup="false" CodeBehind="ServiceCalender.aspx.cs" Inherits="QuabeTo.TelteVio.ServiceCalender" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
    <asp:Calendar ID="Calendar1" runat="server" />
    <asp:Label ID="EventDetailsLabel" runat="server" />
    <asp:GridView ID="gvPivot" runat="server" />
    <asp:GridView ID="GVSearch" runat="server" />
</asp:Content>
