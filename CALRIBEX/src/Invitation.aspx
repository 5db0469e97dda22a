<%@ Page Language="C#" AutoEventWireup="true" Inherits="SYNODOR.Invitation" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Invitation</title></head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <asp:DropDownList ID="ddlInvitationType" runat="server">
            <asp:ListItem Text="Diwali" Value="1" />
            <asp:ListItem Text="Donation" Value="2" />
            <asp:ListItem Text="Navratri" Value="4" />
            <asp:ListItem Text="Email verification" Value="6" />
            <asp:ListItem Text="Picnic 2022" Value="13" />
            <asp:ListItem Text="Picnic" Value="20" />
        </asp:DropDownList>
        <asp:CheckBoxList ID="cbListMembers" runat="server" />
        <asp:Button ID="btnSendInvitaion" runat="server" Text="Send invitation" OnClick="btnSendInvitaion_Click" />
        <asp:Button ID="btnSendAll" runat="server" Text="Send all" OnClick="btnSendAll_Click" />
        <asp:Button ID="btnSendEmail" runat="server" Text="Send email" OnClick="btnSendEmail_Click" />
        <asp:Label ID="lblResults" runat="server" />
    </form>
</body>
</html>
