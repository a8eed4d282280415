<%@ Page Title="Outbound" Language="C#" MasterPageFile="~/TelteVio/Site1.Master" AutoEventWireup="true" CodeBehind="Ex_OutboundList.aspx.cs" Inherits="QuabeTo.TelteVio.Ex_OutboundList" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
    <p>From <asp:TextBox ID="txtrangestart" runat="server" /> to <asp:TextBox ID="txtrangeend" runat="server" />
        <asp:Button ID="btndaterange" runat="server" Text="Show" OnClick="btndaterange_Click" />
        <asp:Label ID="lblMessage" runat="server" /></p>
    <asp:GridView ID="GVSearch" runat="server" OnRowCommand="GVSearch_RowCommand">
        <Columns>
            <asp:TemplateField>
                <ItemTemplate>
                    <asp:LinkButton ID="lnkNewLead" runat="server" CommandName="NewLead" CommandArgument='<%# Container.DataItemIndex %>' Text="New leads" />
                    <asp:LinkButton ID="lnkFollowups" runat="server" CommandName="Followups" CommandArgument='<%# Container.DataItemIndex %>' Text="Follow-ups" />
                    <asp:LinkButton ID="lnkAppointments" runat="server" CommandName="Appointments" CommandArgument='<%# Container.DataItemIndex %>' Text="Appointments" />
                </ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
    <asp:GridView ID="gvAGServices" runat="server" OnRowCommand="gvAGServices_RowCommand">
        <Columns>
            <asp:TemplateField HeaderText="Open">
                <ItemTemplate><asp:LinkButton ID="lnkSrNo" runat="server" CommandName="srno" CommandArgument='<%# Eval("SrNo") %>' Text='<%# Eval("SrNo") %>' /></ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
</asp:Content>
