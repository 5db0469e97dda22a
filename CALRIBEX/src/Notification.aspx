<%@ Page Language="C#" MasterPageFile="~/Page.master" AutoEventWireup="true" Inherits="CALRIBEX.Notification" Title="Notifications" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server" />
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblTask" runat="server" />
    <asp:HyperLink ID="hlRSVPDiwali" runat="server" Text="RSVP for Diwali" Visible="false" />
    <asp:HyperLink ID="hlDonation" runat="server" Text="Donate" Visible="false" />
</asp:Content>
