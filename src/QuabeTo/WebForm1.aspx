<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="WebForm1.aspx.cs" Inherits="QuabeTo.WebForm1" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>WebForm1</title></head>
<body>
    <form id="form1" runat="server">
        <div>WebForm1</div>
    </form>
</body>
</html>
