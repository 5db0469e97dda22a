<%@ Page Language="C#" AutoEventWireup="true" Inherits="CALRIBEX.DemoDefault" %>
<!DOCTYPE html>
<html>
<head><title>Home</title></head>
<body>
    <form id="form1" runat="server">
        <h1>Home</h1>
    </form>
</body>
</html>
