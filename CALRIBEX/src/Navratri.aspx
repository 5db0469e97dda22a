<%@ Page Language="C#" AutoEventWireup="true" EnableEventValidation="false" Inherits="CALRIBEX.Navratri" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Navratri RSVP</title></head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <asp:Label ID="lblWelcomeMember" runat="server" /><br />
        <asp:Label ID="lblPayingFor" runat="server" /><br />
        <asp:Label ID="lblDonationAmount" runat="server" /><br />
        <asp:Button ID="btnPayforOther" runat="server" Text="Pay for other" OnClick="btnPayforOther_Click" /><br />
        <asp:CheckBox ID="cbNoAttendie" runat="server" Text="Not attending" AutoPostBack="true" OnCheckedChanged="cbNoAttendie_CheckedChanged" /><br />
        Adults <asp:DropDownList ID="ddlVegAdult" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlVegAdult_SelectedIndexChanged"><asp:ListItem>0</asp:ListItem><asp:ListItem>1</asp:ListItem><asp:ListItem>2</asp:ListItem><asp:ListItem>3</asp:ListItem><asp:ListItem>4</asp:ListItem><asp:ListItem>5</asp:ListItem><asp:ListItem>6</asp:ListItem><asp:ListItem>7</asp:ListItem><asp:ListItem>8</asp:ListItem><asp:ListItem>9</asp:ListItem><asp:ListItem>10</asp:ListItem></asp:DropDownList> kids <asp:DropDownList ID="ddlVegKid" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlVegKid_SelectedIndexChanged"><asp:ListItem>0</asp:ListItem><asp:ListItem>1</asp:ListItem><asp:ListItem>2</asp:ListItem><asp:ListItem>3</asp:ListItem><asp:ListItem>4</asp:ListItem><asp:ListItem>5</asp:ListItem><asp:ListItem>6</asp:ListItem><asp:ListItem>7</asp:ListItem><asp:ListItem>8</asp:ListItem><asp:ListItem>9</asp:ListItem><asp:ListItem>10</asp:ListItem></asp:DropDownList><br />
        Total members <asp:Label ID="lblTotalMembers" runat="server" Text="0" /><br />
        <asp:CheckBox ID="cbDonate" runat="server" Text="I would like to donate" AutoPostBack="true" OnCheckedChanged="cbDonate_CheckedChanged" /><br />
        <asp:RadioButton ID="rb50" runat="server" GroupName="donation" Text="$50" />
        <asp:RadioButton ID="rb100" runat="server" GroupName="donation" Text="$100" />
        <asp:RadioButton ID="rbother" runat="server" GroupName="donation" Text="Other" AutoPostBack="true" OnCheckedChanged="rbother_CheckedChanged" />
        <asp:TextBox ID="txtOtherAmount" runat="server" AutoPostBack="true" OnTextChanged="txtOtherAmount_TextChanged" /><br />
        Total amount <asp:Label ID="lblTotalAmount" runat="server" Text="0.00" /><br />
        New email <asp:TextBox ID="txtNewEmail" runat="server" /><br />
        Comments <asp:TextBox ID="txtcomments" runat="server" TextMode="MultiLine" /><br />
        <asp:Button ID="btnNotAttending" runat="server" Text="Not attending" OnClick="btnNotAttending_Click" /><br />
        Card number <asp:TextBox ID="txtCardNumber" runat="server" /><br />
        CVV <asp:TextBox ID="txtCVVNumber" runat="server" /><br />
        Name on card <asp:TextBox ID="txtNameOnCard" runat="server" /><br />
        Card type <asp:DropDownList ID="ddlCardType" runat="server"><asp:ListItem>Visa</asp:ListItem><asp:ListItem>MasterCard</asp:ListItem><asp:ListItem>Discover</asp:ListItem><asp:ListItem>Amex</asp:ListItem></asp:DropDownList><br />
        Expiry <asp:DropDownList ID="ddlExpirtMonth" runat="server"><asp:ListItem>01</asp:ListItem><asp:ListItem>02</asp:ListItem><asp:ListItem>03</asp:ListItem><asp:ListItem>04</asp:ListItem><asp:ListItem>05</asp:ListItem><asp:ListItem>06</asp:ListItem><asp:ListItem>07</asp:ListItem><asp:ListItem>08</asp:ListItem><asp:ListItem>09</asp:ListItem><asp:ListItem>10</asp:ListItem><asp:ListItem>11</asp:ListItem><asp:ListItem>12</asp:ListItem></asp:DropDownList>
        <asp:DropDownList ID="ddlExpirtYear" runat="server"><asp:ListItem>2025</asp:ListItem><asp:ListItem>2026</asp:ListItem><asp:ListItem>2027</asp:ListItem><asp:ListItem>2028</asp:ListItem><asp:ListItem>2029</asp:ListItem><asp:ListItem>2030</asp:ListItem><asp:ListItem>2031</asp:ListItem><asp:ListItem>2032</asp:ListItem><asp:ListItem>2033</asp:ListItem><asp:ListItem>2034</asp:ListItem><asp:ListItem>2035</asp:ListItem></asp:DropDownList><br />
        Street <asp:TextBox ID="txtStreet" runat="server" /><br />
        Apartment <asp:TextBox ID="txtAppartment" runat="server" /><br />
        City <asp:TextBox ID="txtCity" runat="server" /><br />
        State <asp:DropDownList ID="ddlState" runat="server">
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
        </asp:DropDownList><br />
        Postal code <asp:TextBox ID="txtPostalCode" runat="server" /><br />
        Phone <asp:TextBox ID="txtPhoneNumber" runat="server" /><br />
        <asp:Button ID="btnSubmit" runat="server" Text="Submit" OnClick="btnSave_Click" /><br />
        <asp:Label ID="lblResult" runat="server" />
    </form>
</body>
</html>
