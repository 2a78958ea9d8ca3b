<%@ Page Language="C#" Inherits="Meeting.Preview.LogPreview" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>会议记录</title>
    <style type="text/css">
        body { font-size: 12px; }
        table { border-collapse: collapse; width: 100%; }
        td, th { border: 1px solid #9ab; padding: 2px 4px; }
    </style>
</head>
<body>
<form id="form1" runat="server">
    <div id="d123mycontent" runat="server">
        <table>
            <tr><th>会议编号</th><td id="meeting_id" runat="server"></td><th>会议名称</th><td id="meet_name" runat="server"></td></tr>
        </table>
        <asp:DataList ID="Dlstdetail" runat="server" Width="100%">
            <HeaderTemplate><b>会议记录</b></HeaderTemplate>
            <ItemTemplate>
                <%# Eval("item_no") %>. <%# HttpUtility.HtmlEncode(Convert.ToString(Eval("content"))) %>
                （责任部门：<%# HttpUtility.HtmlEncode(Convert.ToString(Eval("dept_name"))) %>，责任人：<%# HttpUtility.HtmlEncode(Convert.ToString(Eval("emp_name"))) %>，催办：<%# Convert.ToString(Eval("hasten")) == "1" ? "是" : "否" %>）
            </ItemTemplate>
        </asp:DataList>
    </div>
</form>
</body>
</html>
