<%@ Page Language="C#" AutoEventWireup="true" Inherits="CALRIBEX.Demo.Default" %>
<!DOCTYPE html>
<html>
<head><title>Home</title></head>
<body>
    <h1>Home</h1>
</body>
</html>
