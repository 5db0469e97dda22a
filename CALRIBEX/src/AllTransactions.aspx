<%@ Page Language="C#" AutoEventWireup="true" Inherits="CALRIBEX.AllTransactions" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>All transactions</title></head>
<body>
    <form id="form1" runat="server">
        <asp:Label ID="lblWelcomeMember" runat="server" />
        <asp:GridView ID="gvResult" runat="server" />
    </form>
</body>
</html>
