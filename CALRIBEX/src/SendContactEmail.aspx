<%@ Page Language="C#" AutoEventWireup="true" Inherits="CALRIBEX.sendContactusemail" %>
<!DOCTYPE html>
<html>
<head><title>Contact us</title></head>
<body>
    <form id="form1" runat="server">
        <h1>Contact us</h1>
    </form>
</body>
</html>
