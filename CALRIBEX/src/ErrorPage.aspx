<%@ Page Language="C#" AutoEventWireup="true" Inherits="CALRIBEX.ErrorPage" %>
<!DOCTYPE html>
<html>
<head><title>Error</title></head>
<body>
    <h1>Error</h1>
</body>
</html>
