<%@ Page Language="C#" Inherits="Meeting.ZX.Emeetingnotic" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>会议通知</title>
    <style type="text/css">
        body { font-size: 12px; }
        table.list { border-collapse: collapse; width: 100%; }
        table.list th, table.list td { border: 1px solid #9ab; padding: 2px 4px; }
        table.list th { background: #dde8f0; }
    </style>
    <script type="text/javascript" src="../pubs/meeting.js"></script>
</head>
<body>
<form id="form1" runat="server">
    <h4>今日会议</h4>
    <table class="list">
        <thead><tr><th>会议编号</th><th>会议名称</th><th>地点</th><th>会议时间</th><th>主持人</th><th>参会人员</th><th colspan="2">通知</th></tr></thead>
        <tbody id="divtext" runat="server"></tbody>
    </table>
    <h4>未来六天会议</h4>
    <table class="list">
        <thead><tr><th>会议编号</th><th>会议名称</th><th>地点</th><th>会议时间</th><th>主持人</th><th>参会人员</th><th colspan="2">通知</th></tr></thead>
        <tbody id="div1" runat="server"></tbody>
    </table>
    <asp:LinkButton ID="IBmail" runat="server" OnClick="IBmail_Click" />
</form>
</body>
</html>
