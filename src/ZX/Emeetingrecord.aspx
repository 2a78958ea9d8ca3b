<%@ Page Language="C#" Inherits="Meeting.ZX.Emeetingrecord" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>会议记录</title>
    <style type="text/css">
        body { font-size: 12px; }
        table.list { border-collapse: collapse; width: 100%; }
        table.list th, table.list td { border: 1px solid #9ab; padding: 2px 4px; }
        table.list th { background: #dde8f0; }
    </style>
</head>
<body>
<form id="form1" runat="server">
    <h4>近期会议记录</h4>
    <table class="list">
        <thead><tr><th>会议编号</th><th>会议名称</th><th>会议日期</th><th>逐条记录</th><th>会议记录</th><th>查看/修改</th><th>发送</th></tr></thead>
        <tbody id="divtext" runat="server"></tbody>
    </table>
    <asp:LinkButton ID="IBmail" runat="server" OnClick="IBmail_Click" />
</form>
</body>
</html>
