<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Menu.aspx.cs" Inherits="TelteVio.Menu" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Campaigns</title></head>
<body>
    <form id="form1" runat="server">
        <asp:DataList ID="dlImages" runat="server" OnItemCommand="dlImages_ItemCommand" OnItemDataBound="dlImages_ItemDataBound">
            <ItemTemplate>
                <asp:ImageButton ID="btnApprove" runat="server" CommandName="Select" CommandArgument='<%# Eval("CampID") %>' AlternateText='<%# Eval("Campaign") %>' />
            </ItemTemplate>
        </asp:DataList>
    </form>
</body>
</html>
