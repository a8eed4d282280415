<%@ Page Title="Search" Language="C#" MasterPageFile="~/TelteVio/Site1.Master" AutoEventWireup="true" CodeBehind="SearchServices.aspx.cs" Inherits="QuabeTo.TelteVio.SearchServices" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
    <p>Section <asp:DropDownList ID="ddlSections" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlSections_SelectedIndexChanged" />
        Sub category <asp:DropDownList ID="ddlSubCategory" runat="server"><asp:ListItem>Select</asp:ListItem></asp:DropDownList></p>
    <asp:RadioButtonList ID="rdlCheck" runat="server" RepeatDirection="Horizontal">
        <asp:ListItem Value="CustomerName">Customer name</asp:ListItem>
        <asp:ListItem Value="PhoneNumber">Phone number</asp:ListItem>
        <asp:ListItem Value="PlateNumber">Plate number</asp:ListItem>
    </asp:RadioButtonList>
    <asp:TextBox ID="txtSearchh" runat="server" /> <asp:Button ID="btnSubmit" runat="server" Text="Search" OnClick="btnSubmit_Click" />
    <asp:Label ID="lblMessage" runat="server" />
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
</asp:Content>
