<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="MenuCategory.aspx.cs" Inherits="QuabeTo.MenuCategory" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Menu</title></head>
<body>
    <form id="form1" runat="server">
        <div id="AGServices" runat="server">
            <h3>AG Car Service</h3>
            <asp:ImageButton ID="MinorService" runat="server" AlternateText="Minor Service" OnClick="MinorService_Click" />
            <asp:ImageButton ID="CarWash" runat="server" AlternateText="Car Wash" OnClick="CarWash_Click" />
            <asp:ImageButton ID="Mechanical" runat="server" AlternateText="Auto Mechanical" OnClick="Mechanical_Click" />
            <asp:ImageButton ID="Complaint" runat="server" AlternateText="Service Complaint" OnClick="Complaint_Click" />
        </div>
        <div id="AGUsedCars" runat="server">
            <h3>AG Used Cars</h3>
            <asp:ImageButton ID="BuyingCars" runat="server" AlternateText="Buying Cars" OnClick="BuyingCars_Click" />
            <asp:ImageButton ID="SellingCars" runat="server" AlternateText="Selling Cars" OnClick="SellingCars_Click" />
        </div>
        <div id="AGCarCare" runat="server">
            <h3>AG Car Care</h3>
            <asp:ImageButton ID="AGCareCare" runat="server" AlternateText="AG Car Care" OnClick="AGCareCare_Click" />
            <asp:ImageButton ID="CarCareComplaint" runat="server" AlternateText="Car Care Complaint" OnClick="CarCareComplaint_Click" />
        </div>
        <div id="AGVTC" runat="server">
            <h3>Vehicle Testing Centre</h3>
        </div>
    </form>
</body>
</html>
