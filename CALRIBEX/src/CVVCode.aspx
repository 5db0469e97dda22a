<%@ Page Language="C#" AutoEventWireup="true" Inherits="CALRIBEX.CVVCode" %>
<!DOCTYPE html>
<html>
<head><title>CVV code</title></head>
<body>
    <h1>CVV code</h1>
</body>
</html>
