<%@ Page Language="C#" AutoEventWireup="true" Inherits="CALRIBEX.EmailVerification" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Email verification</title></head>
<body>
    <form id="form1" runat="server">
        <asp:Label ID="lblHeading" runat="server" Text="Email verification report" />
        <asp:GridView ID="gvResult" runat="server" />
    </form>
</body>
</html>
