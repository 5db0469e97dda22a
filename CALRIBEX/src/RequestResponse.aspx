<%@ Page Language="C#" %>
<!DOCTYPE html>
<html>
<head><title>Request received</title></head>
<body>
    <p>Thank you. Your request has been saved; we will update your details.</p>
</body>
</html>
