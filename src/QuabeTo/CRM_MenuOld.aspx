<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="CRM_MenuOld.aspx.cs" Inherits="QuabeTo.CRM_MenuOld" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>CRM Menu</title></head>
<body>
    <form id="form1" runat="server">
        <p>Call: <asp:Label ID="lblsrno" runat="server" /> Contact: <asp:Label ID="lblContact" runat="server" /> Agent: <asp:Literal ID="lblAgent" runat="server" Mode="Encode" /></p>
        <asp:Button ID="btnMinor" runat="server" Text="Minor Service" OnClick="btnMinor_Click" />
        <asp:Button ID="btnCarWash" runat="server" Text="Car Wash" OnClick="btnCarWash_Click" />
        <asp:Button ID="btnMechanical" runat="server" Text="Mechanical" OnClick="btnMechanical_Click" />
        <asp:Button ID="btnAutoBody" runat="server" Text="Auto Body" OnClick="btnAutoBody_Click" />
        <asp:Button ID="btnComplaint" runat="server" Text="Complaint" OnClick="btnComplaint_Click" />
        <asp:Button ID="btnCSAT" runat="server" Text="CSAT" OnClick="btnCSAT_Click" />
        <asp:Button ID="btnBuying" runat="server" Text="Buying Cars" OnClick="btnBuying_Click" />
        <asp:Button ID="btnSelling" runat="server" Text="Selling Cars" OnClick="btnSelling_Click" />
        <asp:Button ID="btnAGCarCare" runat="server" Text="AG Car Care" OnClick="btnAGCarCare_Click" />
        <asp:Button ID="btnCarCareComplaint" runat="server" Text="Car Care Complaint" OnClick="btnCarCareComplaint_Click" />
        <asp:Button ID="btnCareCSAT" runat="server" Text="Car Care CSAT" OnClick="btnCareCSAT_Click" />
        <asp:Button ID="btnSukoon" runat="server" Text="Sukoon" OnClick="btnSukoon_Click" />
        <asp:Button ID="btnEval" runat="server" Text="Evaluation" OnClick="btnEval_Click" />
        <asp:Button ID="btnCompTesting" runat="server" Text="Complaint Testing" OnClick="btnCompTesting_Click" />
    </form>
</body>
</html>
