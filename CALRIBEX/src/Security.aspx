<%@ Page Language="C#" AutoEventWireup="true" Inherits="SYNODOR.Security" %>
<!DOCTYPE html>
<html>
<head><title>Security</title></head>
<body>
    <form id="form1" runat="server">
        <h1>Security</h1>
    </form>
</body>
</html>
