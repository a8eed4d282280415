<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="SyncTest.aspx.cs" Inherits="QuabeTo.SyncTest" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>SyncTest</title></head>
<body>
    <form id="form1" runat="server">
        <div>SyncTest</div>
    </form>
</body>
</html>
