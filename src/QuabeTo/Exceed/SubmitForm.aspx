<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="SubmitForm.aspx.cs" Inherits="QuabeTo.Exceed.SubmitForm" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Submitted</title></head>
<body>
    <form id="form1" runat="server">
        <div>Data Submitted Successfully</div>
    </form>
</body>
</html>
