<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Enquiry.aspx.cs" Inherits="QuabeTo.Exceed.Enquiry" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Enquiry</title></head>
<body>
    <form id="form1" runat="server">
        <div>Enquiry</div>
    </form>
</body>
</html>
