<%@ Page Language="C#" AutoEventWireup="true" Inherits="SYNODOR.Default1" %>
<!DOCTYPE html>
<html>
<head><title>Receipt</title></head>
<body>
    <form id="form1" runat="server">
        <h1>Receipt</h1>
        <asp:HyperLink ID="HyperLink1" runat="server" NavigateUrl="~/ReceiptFormat.aspx" Text="Receipt" />
    </form>
</body>
</html>
