<%@ Page Language="C#" AutoEventWireup="true" Inherits="CALRIBEX.TransactionHistory" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Transaction history</title></head>
<body>
    <form id="form1" runat="server">
        Name: <asp:TextBox ID="txtMember" runat="server" />
        <asp:Button ID="btnSearch" runat="server" Text="Search" OnClick="btnSearch_Click" />
        <asp:Label ID="lblSearchResult" runat="server" />
        <asp:GridView ID="gvResult" runat="server" AutoGenerateColumns="false">
            <Columns>
                <asp:BoundField DataField="fname" HeaderText="First name" />
                <asp:BoundField DataField="fname2" HeaderText="Second first name" />
                <asp:BoundField DataField="lname" HeaderText="Last name" />
                <asp:BoundField DataField="email" HeaderText="Email" />
                <asp:BoundField DataField="rsvpid" HeaderText="Reference" />
                <asp:BoundField DataField="rsvp_type" HeaderText="Type" />
                <asp:BoundField DataField="tx_date" HeaderText="Date" />
                <asp:BoundField DataField="tx_status" HeaderText="Status" />
                <asp:BoundField DataField="totalamount" HeaderText="Amount" />
                <asp:HyperLinkField DataNavigateUrlFields="link_transactions" Text="All transactions" />
                <asp:HyperLinkField DataNavigateUrlFields="link_profile" Text="Profile" />
            </Columns>
        </asp:GridView>
    </form>
</body>
</html>
