<%@ Page Language="C#" Inherits="Meeting.ZX.Eqmeets" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>会议类型</title>
    <style type="text/css">
        body { font-size: 12px; }
        table { border-collapse: collapse; }
        td { border: 1px solid #9BB5D6; padding: 2px 4px; }
        .STYLE14 { background: #EDF3FA; white-space: nowrap; }
        .STYLE15 { background: #EDF3FA; font-weight: bold; }
    </style>
</head>
<body>
<form id="form1" runat="server">
    <table width="100%"><tbody id="divtext" runat="server"></tbody></table>
    <br />
    <table width="100%"><tbody id="div1" runat="server"></tbody></table>
</form>
</body>
</html>
