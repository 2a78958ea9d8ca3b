<%@ Page Language="C#" Inherits="Meeting.ZX.Emeetdel" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>会议人员修改</title>
    <script type="text/javascript" src="../pubs/meeting.js"></script>
    <style type="text/css">
        body { font-size: 12px; }
        table.form td { padding: 2px 4px; }
        table.form td.cap { background: #EDF3FA; text-align: right; white-space: nowrap; }
    </style>
</head>
<body>
<form id="form1" runat="server">
    <table class="form">
        <tr>
            <td id="TDmeet_id" runat="server" class="cap">会议编号</td>
            <td><asp:TextBox ID="TBmeet_id" runat="server" Width="120px" /></td>
            <td id="TDmeet_name" runat="server" class="cap">会议名称</td>
            <td colspan="3"><asp:TextBox ID="TBmeet_name" runat="server" Width="220px" /></td>
        </tr>
        <tr>
            <td id="TDmeet_py" runat="server" class="cap">拼音简码</td>
            <td><asp:TextBox ID="TBmeet_py" runat="server" Width="120px" /></td>
            <td id="TDpresider" runat="server" class="cap">会议主席</td>
            <td><asp:TextBox ID="TBpresider" runat="server" Width="120px" onkeyup="googleComplete('', 'TBpresider', 200, 200, true)" /></td>
            <td id="TDperiods" runat="server" class="cap">会议周期</td>
            <td><asp:TextBox ID="TBperiods" runat="server" Width="120px" /></td>
        </tr>
        <tr>
            <td id="TDgrade_meet" runat="server" class="cap">会议等级</td>
            <td><asp:TextBox ID="TBgrade_meet" runat="server" Width="120px" onkeyup="googleComplete('', 'TBgrade_meet', 200, 200, true)" /></td>
            <td id="TDhold" runat="server" class="cap">主办部门</td>
            <td><asp:TextBox ID="TBhold" runat="server" Width="120px" onkeyup="googleComplete('', 'TBhold', 200, 200, true)" /></td>
            <td id="TDplace" runat="server" class="cap">会议地点</td>
            <td><asp:TextBox ID="TBplace" runat="server" Width="120px" onkeyup="googleComplete('', 'TBplace', 200, 200, true)" /></td>
        </tr>
        <tr>
            <td id="TDemp_apply" runat="server" class="cap">申请人</td>
            <td><asp:TextBox ID="TBemp_apply" runat="server" Width="120px" onkeyup="googleComplete('', 'TBemp_apply', 200, 200, true)" /></td>
            <td id="TDdate_apply" runat="server" class="cap">申请日期</td>
            <td><asp:TextBox ID="TBdate_apply" runat="server" Width="120px" /></td>
            <td id="TDremark" runat="server" class="cap">备注</td>
            <td><asp:TextBox ID="TBremark" runat="server" Width="120px" /></td>
        </tr>
    </table>
    <hr />
    <table class="form">
        <tr>
            <td id="TDemp_type" runat="server" class="cap">人员类别</td>
            <td><asp:RadioButtonList ID="RBLemp_type" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"
                    AutoPostBack="true" OnSelectedIndexChanged="RBLemp_type_SelectedIndexChanged1">
                    <asp:ListItem Value="1" Selected="True">内部</asp:ListItem>
                    <asp:ListItem Value="2">来宾</asp:ListItem>
                </asp:RadioButtonList></td>
            <td id="TDemp_no" runat="server" class="cap">员工编号</td>
            <td id="TDemp" runat="server"><asp:TextBox ID="TBemp_no" runat="server" Width="100px" /></td>
            <td id="TDemp_name" runat="server" class="cap">员工姓名</td>
            <td><asp:TextBox ID="TBemp_name" runat="server" Width="100px" onkeyup="googleComplete('', 'TBemp_name,TBdept_name', 200, 200, true)" /></td>
            <td id="TDdept_name" runat="server" class="cap">部门名称</td>
            <td><asp:TextBox ID="TBdept_name" runat="server" Width="100px" onkeyup="googleComplete('', 'TBdept_name', 200, 200, true)" /></td>
        </tr>
    </table>
    <div>
        <net2:ImgBtn ID="IBadd" runat="server" AlternateText="添加" OnClick="AgencyDetail_Click" />
        <net2:ImgBtn ID="IBdel" runat="server" AlternateText="删除" OnClick="AgencyDetail_Click" Enabled="false" />
        <net2:ImgBtn ID="IBedit" runat="server" AlternateText="修改" OnClick="AgencyDetail_Click" Enabled="false" />
        <net2:ImgBtn ID="IBeditcancel" runat="server" AlternateText="取消" OnClick="AgencyDetail_Click" />
    </div>
    <asp:GridView ID="GVdetail" runat="server" AutoGenerateColumns="false" OnRowDataBound="GVdetail_RowDataBound"
        CellPadding="3" Width="600px">
        <Columns>
            <asp:BoundField DataField="emp_type" HeaderText="类别" />
            <asp:BoundField DataField="emp_no" HeaderText="员工编号" />
            <asp:BoundField DataField="emp_name" HeaderText="员工姓名" />
            <asp:BoundField DataField="dept_name" HeaderText="部门名称" />
        </Columns>
    </asp:GridView>
    <p>点击一行选中修改，在类别格上按右键删除该行。</p>
    <div>
        <asp:Button ID="IBSave" runat="server" Text="保存" OnClick="IBSave_click" />
        <asp:Button ID="IBRest" runat="server" Text="重置" OnClick="IBRest_click" />
        <asp:Button ID="IBClose" runat="server" Text="关闭" OnClick="IBClose_click" />
    </div>
    <asp:LinkButton ID="GridViewRow" runat="server" OnClick="GridViewRow_Click" />
    <asp:HiddenField ID="HDemp_type" runat="server" />
    <asp:HiddenField ID="HDflow_no" runat="server" />
    <asp:HiddenField ID="HDdept_no" runat="server" />
    <asp:HiddenField ID="HDcoltype" runat="server" />
    <asp:HiddenField ID="HDmaxlength" runat="server" />
    <asp:HiddenField ID="HDnullable" runat="server" />
    <asp:HiddenField ID="HDinputtype" runat="server" />
    <asp:HiddenField ID="HDemp_no" runat="server" />
    <asp:HiddenField ID="HDemp_name" runat="server" />
    <asp:HiddenField ID="HDsearchstate" runat="server" Value="0" />
</form>
</body>
</html>
