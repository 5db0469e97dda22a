<%@ Page Language="C#" AutoEventWireup="true" Inherits="CALRIBEX.PasswordResetLinkSent" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><title>Password reset</title></head>
<body>
    <form id="form1" runat="server">
        <asp:Label ID="lblLinkSent" runat="server" Text="A link to reset your password has been sent to your email." />
    </form>
</body>
</html>
