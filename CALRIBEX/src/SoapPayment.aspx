<%@ Page Language="C#" AutoEventWireup="true" Inherits="CALRIBEX.SoapPayment" %>
<!DOCTYPE html>
<html>
<head><title>Payment</title></head>
<body>
    <form runat="server">
        <asp:Label ID="Label1" runat="server" Text="First name" />
        <asp:TextBox ID="txtFirstName" runat="server" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="txtFirstName" ErrorMessage="*" />
        <br /><asp:Label ID="Label2" runat="server" Text="Last name" />
        <asp:TextBox ID="txtLastName" runat="server" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="txtLastName" ErrorMessage="*" />
        <br /><asp:Label ID="Label3" runat="server" Text="Address 1" />
        <asp:TextBox ID="txtStAddr1" runat="server" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidator5" runat="server" ControlToValidate="txtStAddr1" ErrorMessage="*" />
        <br /><asp:Label ID="Label4" runat="server" Text="Address 2" />
        <asp:TextBox ID="txtStAddr2" runat="server" />
        <br /><asp:Label ID="Label8" runat="server" Text="Country" />
        <asp:DropDownList ID="cmbCountries" runat="server" />
        <br /><asp:Label ID="StateLabel" runat="server" Text="State" />
        <asp:DropDownList ID="cmbStates" runat="server" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidator6" runat="server" ControlToValidate="cmbStates" ErrorMessage="*" />
        <br /><asp:Label ID="Label5" runat="server" Text="City" />
        <asp:TextBox ID="txtCity" runat="server" />
        <br /><asp:Label ID="Label7" runat="server" Text="Zip code" />
        <asp:TextBox ID="txtZipCode" runat="server" />
        <br /><asp:Label ID="Label14" runat="server" Text="Card type" />
        <asp:DropDownList ID="cmbCreditCardType" runat="server" />
        <br /><asp:Label ID="Label10" runat="server" Text="Card number" />
        <asp:TextBox ID="txtCreditCardNumber" runat="server" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txtCreditCardNumber" ErrorMessage="*" />
        <br />Expires <asp:DropDownList ID="cmbExpiryDateMonth" runat="server" />
        <asp:DropDownList ID="cmbExpiryDateYear" runat="server" />
        CVV2 <asp:TextBox ID="txtCvv2Code" runat="server" />
        <br /><asp:Label ID="Label12" runat="server" Text="Amount" />
        <asp:TextBox ID="txtAmountToPay" runat="server" />
        <br /><asp:Label ID="Label15" runat="server" Text="Currency" />
        <asp:TextBox ID="txtCurrency" runat="server" />
        <br /><asp:Label ID="lblStatus" runat="server" />
        <br /><asp:Button ID="btnPayNow" runat="server" Text="Pay now" />
        <input type="button" id="btnContinue1" runat="server" value="Continue" />
        <input type="button" id="btnContinue2" runat="server" value="Continue" />
        <br /><asp:Label ID="Malay" runat="server" />
    </form>
</body>
</html>
