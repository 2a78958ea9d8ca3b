<%@ Page Language="C#" Inherits="Meeting.ZX.Meetingkey" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>会议记录</title>
    <style type="text/css">body { font-size: 12px; } td { padding: 2px 4px; }</style>
    <script type="text/javascript" src="../pubs/meeting.js"></script>
</head>
<body>
<form id="form2" runat="server">
    <table>
        <tr>
            <td id="TDcontent" runat="server">交办事项</td>
            <td><asp:TextBox ID="TBcontent" runat="server" Width="300px" /></td>
            <td id="TDemp_name" runat="server">责任人</td>
            <td><asp:TextBox ID="TBemp_name" runat="server" Width="70px" onkeyup="googleComplete('', 'TBemp_name,TBdept_name', 200, 200, true)" /></td>
            <td id="TDdept_name" runat="server">责任部门</td>
            <td><asp:TextBox ID="TBdept_name" runat="server" Width="90px" onkeyup="googleComplete('', 'TBdept_name', 200, 200, true)" /></td>
            <td><asp:Button ID="IBSave" runat="server" Text="保存" OnClick="IBSave_click" /></td>
        </tr>
    </table>
    <asp:HiddenField ID="HDemp_type" runat="server" />
    <asp:HiddenField ID="HDemp_name" runat="server" />
    <asp:HiddenField ID="HDemp_no_key" runat="server" />
    <asp:HiddenField ID="HDdept_no_key" runat="server" />
    <asp:HiddenField ID="HDmeeting_id" runat="server" />
    <asp:HiddenField ID="HDmeet_name" runat="server" />
    <asp:HiddenField ID="HDflow_no" runat="server" />
    <asp:HiddenField ID="HDdept_no" runat="server" />
    <asp:HiddenField ID="HDcoltype" runat="server" />
    <asp:HiddenField ID="HDmaxlength" runat="server" />
    <asp:HiddenField ID="HDnullable" runat="server" />
    <asp:HiddenField ID="HDinputtype" runat="server" />
    <asp:HiddenField ID="HDemp_no" runat="server" />
    <asp:HiddenField ID="HDsearchstate" runat="server" />
</form>
</body>
</html>
