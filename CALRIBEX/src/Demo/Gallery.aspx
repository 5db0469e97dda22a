<%@ Page Language="C#" AutoEventWireup="true" Inherits="CALRIBEX.Demo.Gallery" %>
<!DOCTYPE html>
<html>
<head><title>Gallery</title></head>
<body>
    <h1>Gallery</h1>
</body>
</html>
