<%@ Page Language="C#" AutoEventWireup="true" Inherits="CALRIBEX.UserManagement" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>User management</title></head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <asp:RadioButton ID="rbActive" runat="server" GroupName="status" Text="Active" Checked="true" />
        <asp:RadioButton ID="rbinactive" runat="server" GroupName="status" Text="Inactive" />
        <asp:Button ID="btnSearch" runat="server" Text="Search" OnClick="btnSearch_Click" />
        <asp:CheckBoxList ID="cbListMembers" runat="server" />
        <asp:Button ID="btnActive" runat="server" Text="Active" OnClick="btnActive_Click" />
        <asp:Button ID="btnInactive" runat="server" Text="Inactive" OnClick="btnInactive_Click" />
        <asp:Label ID="lblResults" runat="server" />
    </form>
</body>
</html>
