<%@ Page Language="C#" MasterPageFile="~/Demo/Website.Master" AutoEventWireup="true" Inherits="CALRIBEX.Demo.Announcement" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server" />
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder2" runat="server">
    <h1>Announcement</h1>
    <asp:HyperLink ID="HyperLink1" runat="server" NavigateUrl="~/Demo/Default.aspx" Text="Home" />
</asp:Content>
