<%@ Page Language="C#" AutoEventWireup="true" Inherits="CALRIBEX.ProcessingEmails" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Email confirmation</title></head>
<body>
    <form id="form1" runat="server">
        <h2><asp:Label ID="lblWelcomeMember" runat="server" /></h2>
        <p><asp:Label ID="lblStatusUpdate" runat="server" /></p>
    </form>
</body>
</html>
