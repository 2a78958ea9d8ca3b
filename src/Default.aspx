<%@ Page Language="C#" Inherits="Meeting._Default" %>
<!DOCTYPE html>
<html>
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>会议管理</title>
    <script type="text/javascript" src="pubs/meeting.js"></script>
    <style type="text/css">body { font-size: 12px; }</style>
</head>
<body>
<form id="form1" runat="server">
    <a id="ss" runat="server" href="#">会议安排</a>
</form>
</body>
</html>
