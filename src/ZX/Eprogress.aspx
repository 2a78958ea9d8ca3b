<%@ Page Language="C#" Inherits="Meeting.ZX.Eprogress" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>完成进度</title>
    <style type="text/css">
        body { font-size: 12px; }
        .demoTable { border-collapse: collapse; width: 100%; }
        .demoTable th, .demoTable td { border: 1px solid #9ab; padding: 2px 4px; }
        .demoTable th { background: #dde8f0; }
        .demoTable .redColumn, .demoTable td:nth-child(7), .demoTable td:nth-child(8), .demoTable td:nth-child(9) { color: #c00; }
        .grayRows { background: #f2f2f2; }
    </style>
</head>
<body>
<form id="form1" runat="server">
    <div>
        会议编号 <asp:TextBox ID="TBmeeting_idm" runat="server" Width="80px" onkeyup="googleComplete('', 'TBmeeting_idm,TBmeet_name', 250, 200, true)" />
        会议名称 <asp:TextBox ID="TBmeet_name" runat="server" Width="150px" />
        会议日期 <asp:TextBox ID="TBbegin_date" runat="server" Width="80px" /> 至 <asp:TextBox ID="TBend_date" runat="server" Width="80px" />
        <asp:ImageButton ID="IBsearch" runat="server" AlternateText="查询" OnClick="IBsearch_Click" />
        <asp:ImageButton ID="IBpdf" runat="server" AlternateText="打印" />
    </div>
    <div id="fakeContainer" runat="server"></div>
    <asp:GridView ID="GridView1" runat="server" Visible="false" />
    <div id="div1" runat="server"></div>
</form>
<script type="text/javascript" src="../pubs/meeting.js"></script>
<script type="text/javascript">
// Red columns 6, 7, 8 (进度, 责任人, 姓名) are edited in place; each change goes to the handler,
// keyed by meeting_id + seq_no (the third cell).
document.getElementById('fakeContainer').onclick = function (e) {
    var td = e.target, tr = td.parentNode, idx = td.cellIndex;
    if (td.tagName != 'TD' || idx < 6 || idx > 8) return;
    var old = td.textContent, box = document.createElement('input');
    box.value = old; td.textContent = ''; td.appendChild(box); box.focus();
    box.onkeydown = function (k) { if (k.keyCode == 13) { k.preventDefault(); box.blur(); } };
    box.onblur = function () {
        var val = box.value; td.textContent = val;
        if (val == old) return;
        var req = new XMLHttpRequest();
        req.open('GET', '../Ashx/Emeetingprogress.ashx?id=' + encodeURIComponent(tr.cells[0].textContent + tr.cells[2].textContent)
            + '&val=' + encodeURIComponent(val) + '&idx=' + idx, true);
        req.send();
    };
};
</script>
</body>
</html>
