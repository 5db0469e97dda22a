<%@ Page Language="C#" AutoEventWireup="true" Inherits="PayPalEC" %>
<!DOCTYPE html>
<html>
<head><title>PayPal Express Checkout</title></head>
<body>
</body>
</html>
