<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ErrorPage.aspx.cs" Inherits="QuabeTo.ErrorPage" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Error</title></head>
<body>
    <form id="form1" runat="server">
        <h2>Sorry, an error occurred while processing your request.</h2>
        <a href="Login.aspx">Back to sign in</a>
    </form>
</body>
</html>
