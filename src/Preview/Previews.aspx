<%@ Page Language="C#" Inherits="Meeting.Preview.Previews" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>签核单预览</title>
    <style type="text/css">
        body { font-size: 12px; }
        #d121title { font-size: 20px; font-weight: bold; text-align: center; }
        #d13attach, #d14flw, #d15allnotes { margin-top: 8px; }
    </style>
</head>
<body>
<form id="form1" runat="server">
<div id="d1mypreview" runat="server">
    <div id="d11top" runat="server">单号：<asp:Label ID="LBsheet_serial1" runat="server" /></div>
    <div id="d12mydocument" runat="server">
        <div id="d121title" runat="server"></div>
        <div id="d122sheet_serial" runat="server">编号：<asp:Label ID="LBsheet_serial2" runat="server" /></div>
        <div id="d123mycontent" runat="server"></div>
        <asp:Table ID="R1Table" runat="server" />
    </div>
    <div id="d13attach" runat="server">
        <table><tr><td>附件：</td><td id="TDattach" runat="server"></td></tr></table>
    </div>
    <div id="d14flw" runat="server">
        <div id="DIVflow" runat="server">
            <table><tr><td>审核流程：</td><td id="TDflow" runat="server"></td></tr></table>
        </div>
    </div>
    <div id="d15allnotes" runat="server"></div>
    <div id="d16bottom" runat="server" visible="false">打印时间：<asp:Label ID="LBcreatedate" runat="server" /></div>
</div>
</form>
</body>
</html>
