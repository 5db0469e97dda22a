<%@ Page Language="C#" AutoEventWireup="true" Inherits="SYNODOR.PaymentResult" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Payment result</title></head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <asp:Label ID="lblResult" runat="server" />
        <br />
        <asp:Label ID="lblReceipt" runat="server" />
        <br />
        <asp:Button ID="btnPayforOther" runat="server" Text="Pay for other" OnClick="btnPayforOther_Click" />
    </form>
</body>
</html>
