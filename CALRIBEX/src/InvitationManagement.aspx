<%@ Page Language="C#" AutoEventWireup="true" Inherits="CALRIBEX.InvitationManagement" %>
<!DOCTYPE html>
<html>
<head><title>Invitation management</title></head>
<body>
    <h1>Invitation management</h1>
</body>
</html>
