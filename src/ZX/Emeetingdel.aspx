<%@ Page Language="C#" Inherits="Meeting.ZX.Emeetingdel" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>会议记录</title>
    <style type="text/css">
        body { font-size: 12px; } td { padding: 2px 4px; }
        .grid { border-collapse: collapse; width: 100%; } .grid th, .grid td { border: 1px solid #9ab; }
        .grid th { background: #dde8f0; }
    </style>
    <script type="text/javascript" src="../pubs/meeting.js"></script>
</head>
<body>
<form id="form2" runat="server">
    <table>
        <tr>
            <td id="TDmeeting_idm" runat="server">会议编号</td>
            <td><asp:TextBox ID="TBmeeting_idm" runat="server" Width="90px" onkeyup="googleComplete('', 'TBmeeting_idm,TBmeet_name', 250, 200, true)" /></td>
            <td id="TDmeet_name" runat="server">会议名称</td>
            <td colspan="3"><asp:TextBox ID="TBmeet_name" runat="server" Width="300px" />
                <asp:Button ID="IBSearch" runat="server" Text="查询" OnClick="IBSearch_click" /></td>
        </tr>
        <tr>
            <td id="TDcontent" runat="server">交办事项</td>
            <td colspan="5"><asp:TextBox ID="TBcontent" runat="server" TextMode="MultiLine" Rows="2" Width="560px" /></td>
        </tr>
        <tr>
            <td id="TDemp_no_log" runat="server">责任人</td>
            <td><asp:TextBox ID="TBemp_no_log" runat="server" Width="90px" onkeyup="googleComplete('', 'TBemp_no_log,TBemp_name,TBdept_no,TBdept_name', 300, 200, true)" /></td>
            <td id="TDemp_name" runat="server">姓名</td>
            <td><asp:TextBox ID="TBemp_name" runat="server" Width="80px" /></td>
            <td id="TDhasten" runat="server">催办</td>
            <td><asp:RadioButtonList ID="RBLhasten" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
                    <asp:ListItem Value="1" Selected="True">是</asp:ListItem>
                    <asp:ListItem Value="0">否</asp:ListItem>
                </asp:RadioButtonList></td>
        </tr>
        <tr>
            <td id="TDdept_no" runat="server">部门编号</td>
            <td><asp:TextBox ID="TBdept_no" runat="server" Width="90px" /></td>
            <td id="TDdept_name" runat="server">责任部门</td>
            <td colspan="3"><asp:TextBox ID="TBdept_name" runat="server" Width="150px" onkeyup="googleComplete('', 'TBdept_name', 200, 200, true)" /></td>
        </tr>
    </table>
    <div>
        <net2:ImgBtn ID="IBadd" runat="server" AlternateText="添加" OnClick="AgencyDetail_Click" />
        <net2:ImgBtn ID="IBedit" runat="server" AlternateText="修改" OnClick="AgencyDetail_Click" />
        <net2:ImgBtn ID="IBdel" runat="server" AlternateText="删除" OnClick="AgencyDetail_Click" />
        <net2:ImgBtn ID="IBeditcancel" runat="server" AlternateText="取消" OnClick="AgencyDetail_Click" />
        <asp:Button ID="IBSave" runat="server" Text="保存" OnClick="IBSave_click" />
        <asp:Button ID="IBRest" runat="server" Text="复原" OnClick="IBRest_click" />
        <asp:Button ID="IBClose" runat="server" Text="关闭" OnClick="IBClose_click" />
    </div>
    <asp:GridView ID="GVdetail" runat="server" AutoGenerateColumns="false" CssClass="grid" OnRowDataBound="GVdetail_RowDataBound">
        <Columns>
            <asp:BoundField DataField="item_no" HeaderText="项次" />
            <asp:BoundField DataField="content" HeaderText="交办事项" />
            <asp:BoundField DataField="emp_no" HeaderText="责任人" />
            <asp:BoundField DataField="emp_name" HeaderText="姓名" />
            <asp:BoundField DataField="dept_no" HeaderText="部门编号" />
            <asp:BoundField DataField="dept_name" HeaderText="责任部门" />
            <asp:BoundField DataField="hasten" HeaderText="催办" />
        </Columns>
    </asp:GridView>
    <asp:LinkButton ID="GridViewRow" runat="server" OnClick="GridViewRow_Click" />
    <asp:HiddenField ID="HDemp_type" runat="server" />
    <asp:HiddenField ID="HDflow_no" runat="server" />
    <asp:HiddenField ID="HDdept_no" runat="server" />
    <asp:HiddenField ID="HDmeet_id" runat="server" />
    <asp:HiddenField ID="HDmeet_py" runat="server" />
    <asp:HiddenField ID="HDpresider" runat="server" />
    <asp:HiddenField ID="HDperiods" runat="server" />
    <asp:HiddenField ID="HDgrade" runat="server" />
    <asp:HiddenField ID="HDhold" runat="server" />
    <asp:HiddenField ID="HDplace" runat="server" />
    <asp:HiddenField ID="HDdate_meeting" runat="server" />
    <asp:HiddenField ID="HDemp_entry" runat="server" />
    <asp:HiddenField ID="HDremark" runat="server" />
    <asp:HiddenField ID="HDcoltype" runat="server" />
    <asp:HiddenField ID="HDnullable" runat="server" />
    <asp:HiddenField ID="HDinputtype" runat="server" />
    <asp:HiddenField ID="HDemp_no" runat="server" />
    <asp:HiddenField ID="HDemp_name" runat="server" />
    <asp:HiddenField ID="HDsearchstate" runat="server" />
</form>
</body>
</html>
