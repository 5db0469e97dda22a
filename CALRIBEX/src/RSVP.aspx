<%@ Page Language="C#" AutoEventWireup="true" Inherits="SYNODOR.RSVP" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>RSVP</title></head>
<body>
    <form id="form1" runat="server">
        <h2>Welcome <asp:Label ID="lblHouseHoldName" runat="server" /></h2>
        <p><asp:Label ID="lblPreviousPayment" runat="server" Text="Previous RSVP: " /><asp:Label ID="lblPaidAmount" runat="server" /></p>
        <p><asp:Label ID="lblPayingFor" runat="server" /></p>
        <asp:Button ID="btnPayforOther" runat="server" Text="Pay for other" OnClick="btnPayforOther_Click" />
        <table>
            <tr><td>Vegetarian adults</td><td><asp:DropDownList ID="ddlVegAdult" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlVegAdult_SelectedIndexChanged"><asp:ListItem Text="0" Value="0" /><asp:ListItem Text="1" Value="1" /><asp:ListItem Text="2" Value="2" /><asp:ListItem Text="3" Value="3" /><asp:ListItem Text="4" Value="4" /><asp:ListItem Text="5" Value="5" /><asp:ListItem Text="6" Value="6" /><asp:ListItem Text="7" Value="7" /><asp:ListItem Text="8" Value="8" /><asp:ListItem Text="9" Value="9" /><asp:ListItem Text="10" Value="10" /></asp:DropDownList></td></tr>
            <tr><td>Non-vegetarian adults</td><td><asp:DropDownList ID="ddlNonVegAdult" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlNonVegAdult_SelectedIndexChanged"><asp:ListItem Text="0" Value="0" /><asp:ListItem Text="1" Value="1" /><asp:ListItem Text="2" Value="2" /><asp:ListItem Text="3" Value="3" /><asp:ListItem Text="4" Value="4" /><asp:ListItem Text="5" Value="5" /><asp:ListItem Text="6" Value="6" /><asp:ListItem Text="7" Value="7" /><asp:ListItem Text="8" Value="8" /><asp:ListItem Text="9" Value="9" /><asp:ListItem Text="10" Value="10" /></asp:DropDownList></td></tr>
            <tr><td>Vegetarian kids</td><td><asp:DropDownList ID="ddlVegKid" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlVegKid_SelectedIndexChanged"><asp:ListItem Text="0" Value="0" /><asp:ListItem Text="1" Value="1" /><asp:ListItem Text="2" Value="2" /><asp:ListItem Text="3" Value="3" /><asp:ListItem Text="4" Value="4" /><asp:ListItem Text="5" Value="5" /><asp:ListItem Text="6" Value="6" /><asp:ListItem Text="7" Value="7" /><asp:ListItem Text="8" Value="8" /><asp:ListItem Text="9" Value="9" /><asp:ListItem Text="10" Value="10" /></asp:DropDownList></td></tr>
            <tr><td>Non-vegetarian kids</td><td><asp:DropDownList ID="ddlNonVegKids" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlNonVegKids_SelectedIndexChanged"><asp:ListItem Text="0" Value="0" /><asp:ListItem Text="1" Value="1" /><asp:ListItem Text="2" Value="2" /><asp:ListItem Text="3" Value="3" /><asp:ListItem Text="4" Value="4" /><asp:ListItem Text="5" Value="5" /><asp:ListItem Text="6" Value="6" /><asp:ListItem Text="7" Value="7" /><asp:ListItem Text="8" Value="8" /><asp:ListItem Text="9" Value="9" /><asp:ListItem Text="10" Value="10" /></asp:DropDownList></td></tr>
            <tr><td>Total vegetarian</td><td><asp:Label ID="lblTotalVeg" runat="server" Text="0" /></td></tr>
            <tr><td>Total non-vegetarian</td><td><asp:Label ID="lblTotalNonVeg" runat="server" Text="0" /></td></tr>
            <tr><td>Total members</td><td><asp:Label ID="lblTotalMembers" runat="server" Text="0" /></td></tr>
            <tr><td>Total amount</td><td>$<asp:Label ID="lblTotalAmount" runat="server" Text="0" /></td></tr>
        </table>
        <p>
            <asp:CheckBox ID="cbNoAttendie" runat="server" Text="We are not attending" AutoPostBack="true" OnCheckedChanged="cbNoAttendie_CheckedChanged" />
            <asp:Button ID="btnNotAttending" runat="server" Text="Not attending" OnClick="btnNotAttending_Click" />
        </p>
        <p>Performances:
            <asp:CheckBox ID="cbDance" runat="server" Text="Dance" />
            <asp:CheckBox ID="cbJokes" runat="server" Text="Jokes" />
            <asp:CheckBox ID="cbOther" runat="server" Text="Other" />
            <asp:TextBox ID="txtOther" runat="server" />
            Group details: <asp:TextBox ID="txtGroupDetails" runat="server" />
        </p>
        <h3>Card and billing address</h3>
        <table>
            <tr><td>Card number</td><td><asp:TextBox ID="txtCardNumber" runat="server" MaxLength="19" autocomplete="off" /></td></tr>
            <tr><td>Name on card</td><td><asp:TextBox ID="txtNameOnCard" runat="server" /></td></tr>
            <tr><td>Card type</td><td><asp:DropDownList ID="ddlCardType" runat="server"><asp:ListItem Text="Visa" Value="Visa" /><asp:ListItem Text="MasterCard" Value="MasterCard" /><asp:ListItem Text="Discover" Value="Discover" /><asp:ListItem Text="American Express" Value="Amex" /></asp:DropDownList></td></tr>
            <tr><td>Expiry</td><td><asp:DropDownList ID="ddlExpirtMonth" runat="server"><asp:ListItem Text="01" Value="01" /><asp:ListItem Text="02" Value="02" /><asp:ListItem Text="03" Value="03" /><asp:ListItem Text="04" Value="04" /><asp:ListItem Text="05" Value="05" /><asp:ListItem Text="06" Value="06" /><asp:ListItem Text="07" Value="07" /><asp:ListItem Text="08" Value="08" /><asp:ListItem Text="09" Value="09" /><asp:ListItem Text="10" Value="10" /><asp:ListItem Text="11" Value="11" /><asp:ListItem Text="12" Value="12" /></asp:DropDownList>
                <asp:DropDownList ID="ddlExpirtYear" runat="server"><asp:ListItem Text="2025" Value="2025" /><asp:ListItem Text="2026" Value="2026" /><asp:ListItem Text="2027" Value="2027" /><asp:ListItem Text="2028" Value="2028" /><asp:ListItem Text="2029" Value="2029" /><asp:ListItem Text="2030" Value="2030" /><asp:ListItem Text="2031" Value="2031" /><asp:ListItem Text="2032" Value="2032" /><asp:ListItem Text="2033" Value="2033" /><asp:ListItem Text="2034" Value="2034" /><asp:ListItem Text="2035" Value="2035" /><asp:ListItem Text="2036" Value="2036" /><asp:ListItem Text="2037" Value="2037" /><asp:ListItem Text="2038" Value="2038" /><asp:ListItem Text="2039" Value="2039" /><asp:ListItem Text="2040" Value="2040" /></asp:DropDownList></td></tr>
            <tr><td>CVV</td><td><asp:TextBox ID="txtCVVNumber" runat="server" MaxLength="4" autocomplete="off" /></td></tr>
            <tr><td>Address</td><td><asp:TextBox ID="txtAddress" runat="server" /></td></tr>
            <tr><td>Street</td><td><asp:TextBox ID="txtStreet" runat="server" /></td></tr>
            <tr><td>City</td><td><asp:TextBox ID="txtCity" runat="server" /></td></tr>
            <tr><td>State</td><td><asp:DropDownList ID="ddlState" runat="server">
                <asp:ListItem Text="Alabama" Value="AL" />
                <asp:ListItem Text="Alaska" Value="AK" />
                <asp:ListItem Text="Arizona" Value="AZ" />
                <asp:ListItem Text="Arkansas" Value="AR" />
                <asp:ListItem Text="California" Value="CA" />
                <asp:ListItem Text="Colorado" Value="CO" />
                <asp:ListItem Text="Connecticut" Value="CT" />
                <asp:ListItem Text="Delaware" Value="DE" />
                <asp:ListItem Text="District of Columbia" Value="DC" />
                <asp:ListItem Text="Florida" Value="FL" />
                <asp:ListItem Text="Georgia" Value="GA" />
                <asp:ListItem Text="Hawaii" Value="HI" />
                <asp:ListItem Text="Idaho" Value="ID" />
                <asp:ListItem Text="Illinois" Value="IL" />
                <asp:ListItem Text="Indiana" Value="IN" />
                <asp:ListItem Text="Iowa" Value="IA" />
                <asp:ListItem Text="Kansas" Value="KS" />
                <asp:ListItem Text="Kentucky" Value="KY" />
                <asp:ListItem Text="Louisiana" Value="LA" />
                <asp:ListItem Text="Maine" Value="ME" />
                <asp:ListItem Text="Maryland" Value="MD" />
                <asp:ListItem Text="Massachusetts" Value="MA" Selected="True" />
                <asp:ListItem Text="Michigan" Value="MI" />
                <asp:ListItem Text="Minnesota" Value="MN" />
                <asp:ListItem Text="Mississippi" Value="MS" />
                <asp:ListItem Text="Missouri" Value="MO" />
                <asp:ListItem Text="Montana" Value="MT" />
                <asp:ListItem Text="Nebraska" Value="NE" />
                <asp:ListItem Text="Nevada" Value="NV" />
                <asp:ListItem Text="New Hampshire" Value="NH" />
                <asp:ListItem Text="New Jersey" Value="NJ" />
                <asp:ListItem Text="New Mexico" Value="NM" />
                <asp:ListItem Text="New York" Value="NY" />
                <asp:ListItem Text="North Carolina" Value="NC" />
                <asp:ListItem Text="North Dakota" Value="ND" />
                <asp:ListItem Text="Ohio" Value="OH" />
                <asp:ListItem Text="Oklahoma" Value="OK" />
                <asp:ListItem Text="Oregon" Value="OR" />
                <asp:ListItem Text="Pennsylvania" Value="PA" />
                <asp:ListItem Text="Rhode Island" Value="RI" />
                <asp:ListItem Text="South Carolina" Value="SC" />
                <asp:ListItem Text="South Dakota" Value="SD" />
                <asp:ListItem Text="Tennessee" Value="TN" />
                <asp:ListItem Text="Texas" Value="TX" />
                <asp:ListItem Text="Utah" Value="UT" />
                <asp:ListItem Text="Vermont" Value="VT" />
                <asp:ListItem Text="Virginia" Value="VA" />
                <asp:ListItem Text="Washington" Value="WA" />
                <asp:ListItem Text="West Virginia" Value="WV" />
                <asp:ListItem Text="Wisconsin" Value="WI" />
                <asp:ListItem Text="Wyoming" Value="WY" />
                </asp:DropDownList></td></tr>
            <tr><td>Postal code</td><td><asp:TextBox ID="txtPostalCode" runat="server" /></td></tr>
            <tr><td>Phone number</td><td><asp:TextBox ID="txtPhoneNumber" runat="server" /></td></tr>
        </table>
        <asp:Button ID="btnSubmit" runat="server" Text="Save" OnClick="btnSave_Click" />
        <asp:Button ID="btnRequestforPayment" runat="server" Text="Request for payment" OnClick="btnRequestforPayment_Click" />
        <p><asp:Label ID="lblResult" runat="server" /></p>
    </form>
</body>
</html>
