<%@ Page Language="C#" AutoEventWireup="true" Inherits="SYNODOR.ReceiptFormat" %>
<!DOCTYPE html>
<html>
<head><title>Receipt</title></head>
<body>
    <form id="form1" runat="server">
    </form>
</body>
</html>
