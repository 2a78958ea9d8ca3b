<%@ Page Language="C#" Inherits="Meeting.inc.rollmsg_squery" %>
<!DOCTYPE html>
<html>
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>rollmsg</title>
    <%= script1 %>
</head>
<body style="margin:0;font-size:12px">
    <%= script2 %>
</body>
</html>
