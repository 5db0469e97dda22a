<%@ Page Language="C#" AutoEventWireup="true" Inherits="SYNODOR.WebForm2" %>
<!DOCTYPE html>
<html>
<head><title>WebForm2</title></head>
<body>
    <form id="form1" runat="server">
        <h1>WebForm2</h1>
    </form>
</body>
</html>
