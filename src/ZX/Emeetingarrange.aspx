<%@ Page Language="C#" Inherits="Meeting.ZX.Emeetingarrange" %>
<!DOCTYPE html>
<html>
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>会议安排</title>
    <script type="text/javascript" src="../pubs/meeting.js"></script>
    <style type="text/css">
        body { font-size: 12px; }
        h3 { font-size: 14px; margin: 8px 0 4px; }
        .STYLE11 { border-bottom: 1px solid #9BB5D6; }
        a { cursor: pointer; }
    </style>
</head>
<body>
<form id="form1" runat="server">
    <h3>公司会议 <a id="IBopenwin" runat="server" href="#">安排公司会议</a></h3>
    <div id="divtext" runat="server"></div>
    <h3>部门会议 <a id="IBopenwin1" runat="server" href="#">安排部门会议</a></h3>
    <div id="div1" runat="server"></div>
    <asp:LinkButton ID="IBdel" runat="server" OnClick="IBdel_Click" />
</form>
</body>
</html>
