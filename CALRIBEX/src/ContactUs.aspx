<%@ Page Language="C#" AutoEventWireup="true" Inherits="CALRIBEX.ContactUs" %>
<!DOCTYPE html>
<html>
<head><title>Contact us</title></head>
<body>
    <h1>Contact us</h1>
</body>
</html>
