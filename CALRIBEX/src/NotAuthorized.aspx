<%@ Page Language="C#" MasterPageFile="~/NotAuthorizedM.Master" Title="Not authorized" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server" />
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <p>You are not authorized to view this page, or the link is no longer valid.</p>
</asp:Content>
