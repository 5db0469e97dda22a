<%@ Page Language="C#" AutoEventWireup="false" Inherits="APIError" %>
<!DOCTYPE html>
<html>
<head><title>PayPal error</title></head>
<body>
    <p>The payment could not be started.</p>
    <p>Error code: <%: Request.QueryString["ErrorCode"] %></p>
    <p><%: Request.QueryString["Desc"] %></p>
    <p><%: Request.QueryString["Desc2"] %></p>
</body>
</html>
