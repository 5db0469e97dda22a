<%@ Page Language="C#" MasterPageFile="~/Page.master" AutoEventWireup="true" Inherits="CALRIBEX.Profiel" Title="Profile" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server" />
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <p><asp:Label ID="lblHouseHoldName" runat="server" /></p>
    <p><asp:Label ID="lblAddress" runat="server" /></p>
    <p><asp:Label ID="lblUserName" runat="server" /></p>
    <asp:LinkButton ID="lbtnChangePassword" runat="server" Text="Change password" OnClick="lbtnChangePassword_Click" />
    <asp:LinkButton ID="lbtnCancel" runat="server" Text="Cancel" OnClick="lbtnCancel_Click" />
    New password: <asp:TextBox ID="txtNewPassword" runat="server" TextMode="Password" Enabled="false" />
    Confirm: <asp:TextBox ID="txtConfirm" runat="server" TextMode="Password" Enabled="false" />
    <asp:Button ID="btnUpdate" runat="server" Text="Update" OnClick="btnUpdate_Click" Enabled="false" />
    <asp:Button ID="btnCancel" runat="server" Text="Cancel" OnClick="btnCancel_Click" Enabled="false" />
</asp:Content>
