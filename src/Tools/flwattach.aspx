<%@ Page Language="C#" Inherits="Meeting.Tools.flwattach" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>附件</title>
    <style type="text/css">body { font-size: 12px; }</style>
</head>
<body>
<form id="form1" runat="server" enctype="multipart/form-data">
    <div><asp:Label ID="Label1" runat="server" /></div>
    <div>
        选择附件：<asp:FileUpload ID="fileUp" runat="server" onchange="document.getElementById('HiddenBtn').click();" />
        <asp:Button ID="HiddenBtn" runat="server" Text="添加" OnClick="HiddenBtn_Click" style="display:none" />
    </div>
    <div id="content" runat="server">
        <asp:Panel ID="Pnl1" runat="server" ScrollBars="Auto">
            <asp:DataList ID="DataList1" runat="server">
                <ItemTemplate><%# Eval("fileinfo") %>
                    <asp:LinkButton ID="LinkButton1" runat="server" OnClick="LinkButton1_Click">删除</asp:LinkButton></ItemTemplate>
            </asp:DataList>
        </asp:Panel>
    </div>
    <div>
        <asp:ImageButton ID="IBupload" runat="server" AlternateText="确定" OnClick="IBupload_Click" />
        <asp:ImageButton ID="IBcancle" runat="server" AlternateText="取消" />
    </div>
    <asp:HiddenField ID="HDparamEn" runat="server" />
    <asp:HiddenField ID="HDemp_no" runat="server" />
    <asp:HiddenField ID="HDfilecount" runat="server" />
</form>
</body>
</html>
