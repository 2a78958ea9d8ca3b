<%@ Control Language="C#" Inherits="Meeting.UCtrls.uapprove" %>
<table style="width:100%; border-top:1px dashed #999; font-size:12px">
    <tr>
        <td>审核人：<asp:Label ID="LBemp_no" runat="server" /></td>
        <td>意见：<asp:Label ID="LBnotes" runat="server" /></td>
        <td>日期：<asp:Label ID="LBchk_date" runat="server" /></td>
    </tr>
    <tr><td id="TDdetail" runat="server" colspan="3"></td></tr>
</table>
