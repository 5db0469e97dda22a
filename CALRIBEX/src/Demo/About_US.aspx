<%@ Page Language="C#" AutoEventWireup="true" Inherits="CALRIBEX.Demo.AboutUS" %>
<!DOCTYPE html>
<html>
<head><title>About us</title></head>
<body>
    <h1>About us</h1>
</body>
</html>
