<%@ Page Language="C#" AutoEventWireup="true" Inherits="CALRIBEX.MemberSearch" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Member details</title></head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <asp:Label ID="lblInformation0" runat="server" Text="Member details" /><br />
        <asp:Label ID="lblInformation" runat="server" /><br />
        <asp:Label ID="lblIemail" runat="server" /><br />
        <asp:Label ID="lblIAddress" runat="server" /><br />
        <asp:Label ID="lblPhoneNumber" runat="server" /><br />
        <asp:Label ID="Label2" runat="server" Text="Request to add or update your details" /><br />
        <asp:Label ID="Label3" runat="server" Text="Full name, email, address and phone" /><br />
        <asp:TextBox ID="txtFullName" runat="server" />
        <asp:TextBox ID="txtEmail" runat="server" />
        <asp:TextBox ID="txtStreet" runat="server" />
        <asp:TextBox ID="txtAppartment" runat="server" />
        <asp:TextBox ID="txtCity" runat="server" />
        <asp:DropDownList ID="ddlState" runat="server"><asp:ListItem>AL</asp:ListItem><asp:ListItem>AK</asp:ListItem><asp:ListItem>AZ</asp:ListItem><asp:ListItem>AR</asp:ListItem><asp:ListItem>CA</asp:ListItem><asp:ListItem>CO</asp:ListItem><asp:ListItem>CT</asp:ListItem><asp:ListItem>DE</asp:ListItem><asp:ListItem>DC</asp:ListItem><asp:ListItem>FL</asp:ListItem><asp:ListItem>GA</asp:ListItem><asp:ListItem>HI</asp:ListItem><asp:ListItem>ID</asp:ListItem><asp:ListItem>IL</asp:ListItem><asp:ListItem>IN</asp:ListItem><asp:ListItem>IA</asp:ListItem><asp:ListItem>KS</asp:ListItem><asp:ListItem>KY</asp:ListItem><asp:ListItem>LA</asp:ListItem><asp:ListItem>ME</asp:ListItem><asp:ListItem>MD</asp:ListItem><asp:ListItem>MA</asp:ListItem><asp:ListItem>MI</asp:ListItem><asp:ListItem>MN</asp:ListItem><asp:ListItem>MS</asp:ListItem><asp:ListItem>MO</asp:ListItem><asp:ListItem>MT</asp:ListItem><asp:ListItem>NE</asp:ListItem><asp:ListItem>NV</asp:ListItem><asp:ListItem>NH</asp:ListItem><asp:ListItem>NJ</asp:ListItem><asp:ListItem>NM</asp:ListItem><asp:ListItem>NY</asp:ListItem><asp:ListItem>NC</asp:ListItem><asp:ListItem>ND</asp:ListItem><asp:ListItem>OH</asp:ListItem><asp:ListItem>OK</asp:ListItem><asp:ListItem>OR</asp:ListItem><asp:ListItem>PA</asp:ListItem><asp:ListItem>RI</asp:ListItem><asp:ListItem>SC</asp:ListItem><asp:ListItem>SD</asp:ListItem><asp:ListItem>TN</asp:ListItem><asp:ListItem>TX</asp:ListItem><asp:ListItem>UT</asp:ListItem><asp:ListItem>VT</asp:ListItem><asp:ListItem>VA</asp:ListItem><asp:ListItem>WA</asp:ListItem><asp:ListItem>WV</asp:ListItem><asp:ListItem>WI</asp:ListItem><asp:ListItem>WY</asp:ListItem></asp:DropDownList>
        <asp:TextBox ID="txtPostalCode" runat="server" />
        <asp:TextBox ID="txtPhoneNumber" runat="server" />
        <asp:TextBox ID="txtRequest" runat="server" TextMode="MultiLine" />
        <asp:Button ID="btnRequest" runat="server" Text="Request" OnClick="btnRequest_Click" />
    </form>
</body>
</html>
