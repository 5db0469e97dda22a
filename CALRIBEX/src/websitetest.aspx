<%@ Page Language="C#" AutoEventWireup="true" Inherits="CALRIBEX.websitetest" %>
<!DOCTYPE html>
<html>
<head><title>Website test</title></head>
<body>
    <h1>Website test</h1>
</body>
</html>
