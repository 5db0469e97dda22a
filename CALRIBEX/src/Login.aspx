<%@ Page Language="C#" AutoEventWireup="true" Inherits="SYNODOR.Login" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><title>Login</title></head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        User name: <asp:TextBox ID="txtMember" runat="server" />
        Password: <asp:TextBox ID="txtPassword" runat="server" TextMode="Password" />
        <asp:Button ID="btnLogin" runat="server" Text="Login" OnClick="btnSearch_Click" />
        <asp:Button ID="btnEmail" runat="server" Text="Clear" OnClick="btnEmail_Click" />
        <asp:HyperLink ID="HyperLink1" runat="server" />
    </form>
</body>
</html>
