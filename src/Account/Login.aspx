<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Login.aspx.cs" Inherits="sybevan.Login" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Login</title>
</head>
<body>
    <form id="form1" runat="server">
        <h2>Log in</h2>
        <p>User Id <asp:TextBox ID="txtUserId" runat="server" /></p>
        <p>Password <asp:TextBox ID="txtPassword" runat="server" TextMode="Password" /></p>
        <p><asp:Button ID="btnLogin" runat="server" Text="Log in" OnClick="btnLogin_Click" /></p>
        <p><asp:Label ID="lblMessage" runat="server" ForeColor="Red" /></p>
    </form>
</body>
</html>
