<%@ Page Language="C#" Inherits="Meeting.ZX.Emeetingfiles" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>会议资料</title>
    <script type="text/javascript" src="../pubs/meeting.js"></script>
    <style type="text/css">
        body { font-size: 12px; }
        table { border-collapse: collapse; }
        td, th { border: 1px solid #9bb; padding: 2px 6px; }
        th { background: #def; }
        a { cursor: pointer; color: #00c; }
    </style>
</head>
<body>
<form id="form1" runat="server">
    <h3>近七天会议（点会议编号看与会人员及资料）</h3>
    <table>
        <thead><tr><th>会议编号</th><th>会议名称</th><th>会议日期</th><th>主持人</th></tr></thead>
        <tbody id="divtext" runat="server"></tbody>
    </table>
    <h3>与会人员资料</h3>
    <div id="div2" runat="server" style="display:none"></div>
    <asp:HiddenField ID="HDattach" runat="server" />
    <asp:HiddenField ID="HDshuaxin" runat="server" />
    <asp:LinkButton ID="show" runat="server" OnClick="show_Click" />
</form>
</body>
</html>
