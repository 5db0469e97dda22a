<%@ Page Language="C#" AutoEventWireup="false" Inherits="APIError" %>
<!DOCTYPE html>
<html>
<head><title>PayPal error</title></head>
<body>
    <p>The payment could not be started.</p>
</body>
</html>
