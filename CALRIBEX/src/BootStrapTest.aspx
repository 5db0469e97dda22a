<%@ Page Language="C#" AutoEventWireup="true" Inherits="CALRIBEX.BootStrapTest" %>
<!DOCTYPE html>
<html>
<head><title>Bootstrap test</title></head>
<body>
    <h1>Bootstrap test</h1>
</body>
</html>
