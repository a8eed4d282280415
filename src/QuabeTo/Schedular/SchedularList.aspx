<%@ Page Title="Scheduler" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="SchedularList.aspx.cs" Inherits="QuabeTo.Schedular.SchedularList" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
    <asp:Label ID="lblDials" runat="server" /> <asp:Label ID="lblNew" runat="server" /> <asp:Label ID="lblMeeting" runat="server" /> <asp:Label ID="lblText" runat="server" />
    <p>Date <asp:TextBox ID="txtrangestart" runat="server" />
        Showroom <asp:DropDownList ID="ddlShowroom" runat="server">
            <asp:ListItem>Select</asp:ListItem>
            <asp:ListItem>Dubai</asp:ListItem>
            <asp:ListItem>Abu Dhabi</asp:ListItem>
            <asp:ListItem>Sharjah</asp:ListItem>
            <asp:ListItem>Al Ain</asp:ListItem>
        </asp:DropDownList>
        <asp:Button ID="btndaterange" runat="server" Text="Show" OnClick="btndaterange_Click" />
        <asp:Label ID="lblMessage" runat="server" /></p>
    <div id="example1_wrapper" runat="server">
        <asp:TextBox ID="txtSearch" runat="server" /> <asp:Button ID="btnSearch" runat="server" Text="Search" OnClick="btnSearch_Click" />
        <asp:GridView ID="GVSearch" runat="server" AllowPaging="true" AllowSorting="true" OnRowCommand="GVSearch_RowCommand"
            OnPageIndexChanging="GVSearch_PageIndexChanging" OnSorting="GVSearch_Sorting" OnRowEditing="GVSearch_RowEditing"
            OnRowUpdating="GVSearch_RowUpdating" OnRowCancelingEdit="GVSearch_RowCancelingEdit" OnRowDataBound="GVSearch_RowDataBound">
            <Columns>
                <asp:TemplateField HeaderText="SrNo">
                    <ItemTemplate><asp:Label ID="lbl_ID" runat="server" Text='<%# Eval("SrNo") %>' /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Status">
                    <ItemTemplate><%# Eval("App_Status") %></ItemTemplate>
                    <EditItemTemplate>
                        <asp:DropDownList ID="ddlStatus" runat="server">
                            <asp:ListItem>Booked</asp:ListItem>
                            <asp:ListItem>Confirmed</asp:ListItem>
                            <asp:ListItem>Arrived</asp:ListItem>
                            <asp:ListItem>No Show</asp:ListItem>
                            <asp:ListItem>Cancelled</asp:ListItem>
                        </asp:DropDownList>
                    </EditItemTemplate>
                </asp:TemplateField>
                <asp:CommandField ShowEditButton="true" />
                <asp:TemplateField>
                    <ItemTemplate><asp:LinkButton ID="lnkView" runat="server" CommandName="View" CommandArgument='<%# Eval("PhoneNumber") %>' Text="View" /></ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
    </div>
</asp:Content>
