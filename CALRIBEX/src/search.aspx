<%@ Page Language="C#" AutoEventWireup="true" Inherits="SYNODOR.Search" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Search member</title></head>
<body>
    <form id="form1" runat="server">
        <h2>Find a member to pay for</h2>
        <p>Name: <asp:TextBox ID="txtMember" runat="server" /></p>
        <p>Mobile: <asp:TextBox ID="txtMobile" runat="server" /></p>
        <p>Event:
            <asp:DropDownList ID="ddlEventType" runat="server">
                <asp:ListItem Text="Diwali" Value="21" />
                <asp:ListItem Text="Picnic" Value="20" />
                <asp:ListItem Text="Navratri" Value="4" />
                <asp:ListItem Text="Donation" Value="2" />
            </asp:DropDownList>
        </p>
        <asp:Button ID="btnSearch" runat="server" Text="Search" OnClick="btnSearch_Click" />
        <p><asp:Label ID="lblSearchResult" runat="server" /></p>
        <asp:GridView ID="gvResult" runat="server" AutoGenerateColumns="false"
            OnRowCommand="gvResult_RowCommand" OnSelectedIndexChanged="gvResult_SelectedIndexChanged">
            <Columns>
                <asp:BoundField DataField="fname" HeaderText="First name" />
                <asp:BoundField DataField="lname" HeaderText="Last name" />
                <asp:BoundField DataField="address2" HeaderText="City" />
                <asp:BoundField DataField="name" HeaderText="Event" />
                <asp:HyperLinkField DataNavigateUrlFields="link" Text="RSVP" HeaderText="Link" />
                <asp:HyperLinkField DataNavigateUrlFields="MemberDetails" Text="Update details" HeaderText="Details" />
            </Columns>
        </asp:GridView>
    </form>
</body>
</html>
