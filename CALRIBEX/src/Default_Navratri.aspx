<%@ Page Language="C#" AutoEventWireup="true" Inherits="CALRIBEX.Default_Navratri" %>
<!DOCTYPE html>
<html>
<head><title>Navratri</title></head>
<body>
    <form id="form1" runat="server">
        <h1>Navratri</h1>
        <asp:Image ID="img" runat="server" />
        <asp:Image ID="Image1" runat="server" />
    </form>
</body>
</html>
