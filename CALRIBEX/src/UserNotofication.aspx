<%@ Page Language="C#" AutoEventWireup="true" Inherits="CALRIBEX.UserNotofication" %>
<!DOCTYPE html>
<html>
<head><title>Notification</title></head>
<body>
    <h1>Notification</h1>
</body>
</html>
