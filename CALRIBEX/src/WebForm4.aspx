<%@ Page Language="C#" AutoEventWireup="true" Inherits="SYNODOR.WebForm4" %>
<!DOCTYPE html>
<html>
<head><title>WebForm4</title></head>
<body>
    <form id="form1" runat="server">
        <asp:TextBox ID="textBox1" runat="server" />
        <asp:Button runat="server" Text="Go" OnClick="Unnamed1_Click" />
        <asp:HyperLink ID="HyperLink1" runat="server" />
        <asp:Label ID="Label1" runat="server" />
    </form>
</body>
</html>
