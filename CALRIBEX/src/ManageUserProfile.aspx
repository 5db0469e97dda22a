<%@ Page Language="C#" AutoEventWireup="true" Inherits="CALRIBEX.ManageUserProfile" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Manage user profile</title></head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <asp:Label ID="lblHouseHoldName" runat="server" /><br />
        <asp:Label ID="lblAddress" runat="server" /><br />
        User name: <asp:Label ID="lblUserName" runat="server" /><br />
        <asp:CheckBox ID="cbIsActive" runat="server" Text="Active" /><br />
        Comments: <asp:TextBox ID="txtComments" runat="server" TextMode="MultiLine" /><br />
        <asp:Button ID="btnUpdate" runat="server" Text="Update" OnClick="btnUpdate_Click" />
        <asp:Button ID="btnCancel" runat="server" Text="Cancel" OnClick="btnCancel_Click" />
    </form>
</body>
</html>
