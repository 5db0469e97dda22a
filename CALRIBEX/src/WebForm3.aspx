<%@ Page Language="C#" AutoEventWireup="true" Inherits="SYNODOR.WebForm3" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>RSVP report</title></head>
<body>
    <form id="form1" runat="server">
        <asp:Label ID="lblHeading" runat="server" Text="RSVP report" /><br />
        Name: <asp:TextBox ID="txtMember" runat="server" />
        <asp:CheckBox ID="chkPaidByOthers" runat="server" Text="Paid by others" />
        <asp:CheckBox ID="chkIsPaid" runat="server" Text="Paid" />
        <asp:DropDownList ID="ddlPaymentType" runat="server"><asp:ListItem Text="Diwali" Value="21" /><asp:ListItem Text="Picnic" Value="20" /><asp:ListItem Text="Navratri" Value="4" /></asp:DropDownList>
        <asp:Button ID="btnSearch" runat="server" Text="Search" OnClick="btnSearch_Click" />
        <asp:Button ID="btnEmail" runat="server" Text="Email" OnClick="btnEmail_Click" />
        <asp:Label ID="lblTotalAttendingMembers" runat="server" />
        <asp:GridView ID="gvResult" runat="server" ShowFooter="true" OnRowDataBound="gvResult_RowDataBound" />
    </form>
</body>
</html>
