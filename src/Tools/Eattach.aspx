<%@ Page Language="C#" Inherits="Meeting.Tools.Eattach" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>上传会议资料</title>
    <style type="text/css">body { font-size: 12px; }</style>
</head>
<body>
<form id="form1" runat="server" enctype="multipart/form-data">
    <div>会议编号：<asp:Label ID="TBmeeting_id" runat="server" /></div>
    <div>
        <asp:FileUpload ID="fileUp" runat="server" />
        <asp:Button ID="IBupload" runat="server" Text="上传" OnClick="IBupload_Click" />
    </div>
    <div>已上传：</div>
    <div id="DIVimg" runat="server"></div>
</form>
</body>
</html>
