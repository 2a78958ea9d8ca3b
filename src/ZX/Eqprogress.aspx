<%@ Page Language="C#" Inherits="Meeting.ZX.Eqprogress" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>执行进度</title>
    <style type="text/css">
        body { font-size: 12px; }
        table { border-collapse: collapse; width: 100%; margin-bottom: 6px; }
        td { border: 1px solid #9ab; padding: 2px 4px; }
    </style>
</head>
<body>
<form id="form1" runat="server">
    <table><tbody id="div1" runat="server"></tbody></table>
    <table><tbody id="divtext" runat="server"></tbody></table>
</form>
</body>
</html>
