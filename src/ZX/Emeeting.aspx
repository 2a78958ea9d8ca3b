<%@ Page Language="C#" Inherits="Meeting.ZX.Emeeting" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>会议安排</title>
    <script type="text/javascript" src="../pubs/meeting.js"></script>
    <style type="text/css">
        body { font-size: 12px; }
        table.form td { padding: 2px 4px; }
        table.form td.cap { background: #EDF3FA; text-align: right; white-space: nowrap; }
    </style>
</head>
<body>
<form id="form2" runat="server">
    <table class="form">
        <tr>
            <td id="TDmeeting_id" runat="server" class="cap">会议编号</td>
            <td><asp:TextBox ID="TBmeeting_id" runat="server" Width="120px" onkeyup="googleComplete('', 'TBmeeting_id', 200, 200, true)" /></td>
            <td id="TDmeet_idm" runat="server" class="cap">会议类型编号</td>
            <td colspan="3"><asp:TextBox ID="TBmeet_idm" runat="server" Width="120px" onkeyup="googleComplete('', 'TBmeet_idm,TBmeet_name', 260, 200, true)" />
                <asp:Button ID="IBSearch" runat="server" Text="查询" OnClick="IBSearch_Click" /></td>
        </tr>
        <tr>
            <td id="TDmeet_name" runat="server" class="cap">会议名称</td>
            <td colspan="3"><asp:TextBox ID="TBmeet_name" runat="server" Width="300px" /></td>
            <td id="TDmeet_py" runat="server" class="cap">拼音简码</td>
            <td><asp:TextBox ID="TBmeet_py" runat="server" Width="120px" /></td>
        </tr>
        <tr>
            <td id="TDpresider" runat="server" class="cap">会议主席</td>
            <td><asp:TextBox ID="TBpresider" runat="server" Width="120px" onkeyup="googleComplete('', 'TBpresider', 200, 200, true)" /></td>
            <td id="TDperiods" runat="server" class="cap">会议周期</td>
            <td><asp:TextBox ID="TBperiods" runat="server" Width="120px" /></td>
            <td id="TDgrade_meet" runat="server" class="cap">会议等级</td>
            <td><asp:TextBox ID="TBgrade_meet" runat="server" Width="120px" onkeyup="googleComplete('', 'TBgrade_meet', 200, 200, true)" /></td>
        </tr>
        <tr>
            <td id="TDhold" runat="server" class="cap">主办部门</td>
            <td><asp:TextBox ID="TBhold" runat="server" Width="120px" onkeyup="googleComplete('', 'TBhold', 200, 200, true)" /></td>
            <td id="TDplace" runat="server" class="cap">会议地点</td>
            <td><asp:TextBox ID="TBplace" runat="server" Width="120px" onkeyup="googleComplete('', 'TBplace', 200, 200, true)" /></td>
            <td id="TDemp_entry" runat="server" class="cap">会议记录员</td>
            <td><asp:TextBox ID="TBemp_entry" runat="server" Width="120px" onkeyup="googleComplete('', 'TBemp_entry', 200, 200, true)" /></td>
        </tr>
        <tr>
            <td id="TDdate_meeting" runat="server" class="cap">会议日期</td>
            <td colspan="3"><asp:TextBox ID="TBdate_meeting" runat="server" Width="90px" />
                时间 <asp:TextBox ID="TBtime_meeting" runat="server" Width="60px" onkeyup="googleComplete('', 'TBtime_meeting', 100, 200, true)" />
                至 <asp:TextBox ID="TBdate_end" runat="server" Width="60px" onkeyup="googleComplete('', 'TBdate_end', 100, 200, true)" />
                (日期如 2026-12-14)</td>
            <td id="TDremark" runat="server" class="cap">备注</td>
            <td><asp:TextBox ID="TBremark" runat="server" Width="120px" /></td>
        </tr>
    </table>
    <asp:GridView ID="GVdetail" runat="server" AutoGenerateColumns="false" OnRowDataBound="GVdetail_RowDataBound"
        CellPadding="3" Width="600px">
        <Columns>
            <asp:BoundField DataField="emp_type" HeaderText="类别" />
            <asp:BoundField DataField="emp_no" HeaderText="员工编号" />
            <asp:BoundField DataField="emp_name" HeaderText="员工姓名" />
            <asp:BoundField DataField="dept_name" HeaderText="部门名称" />
        </Columns>
    </asp:GridView>
    <div>
        <asp:Button ID="IBSave" runat="server" Text="保存" OnClick="IBSave_Click" />
        <asp:Button ID="IBRest" runat="server" Text="重置" OnClick="IBRest_click" />
        <asp:Button ID="IBClose" runat="server" Text="关闭" OnClick="IBClose_click" />
    </div>
    <asp:HiddenField ID="HDemp_type" runat="server" />
    <asp:HiddenField ID="HDemp_nom" runat="server" />
    <asp:HiddenField ID="HDemp_namem" runat="server" />
    <asp:HiddenField ID="HDrpt_file" runat="server" />
    <asp:HiddenField ID="HDpost" runat="server" />
    <asp:HiddenField ID="HDdept_name" runat="server" />
    <asp:HiddenField ID="HDflow_no" runat="server" />
    <asp:HiddenField ID="HDdept_no" runat="server" />
    <asp:HiddenField ID="HDcoltype" runat="server" />
    <asp:HiddenField ID="HDmaxlength" runat="server" />
    <asp:HiddenField ID="HDnullable" runat="server" />
    <asp:HiddenField ID="HDinputtype" runat="server" />
    <asp:HiddenField ID="HDemp_no" runat="server" />
    <asp:HiddenField ID="HDemp_name" runat="server" />
    <asp:HiddenField ID="HDemp_apply" runat="server" />
    <asp:HiddenField ID="HDdate_apply" runat="server" />
    <asp:HiddenField ID="HDsearchstate" runat="server" Value="0" />
</form>
</body>
</html>
