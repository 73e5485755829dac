<%@ Page Language="C#" Inherits="adminZ_MWebLh_zhistory_data_Super_Mx" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>注单明细</title><link rel="stylesheet" href="Site.css" /><script src="Site.js"></script></head>
<body>
<form id="form1" runat="server">
<table id="TableA" runat="server" class="m_tab">
  <tr class="m_title"><td colspan="12"><asp:Label ID="date_start" runat="server" /> 至 <asp:Label ID="date_end" runat="server" /> 第 <select id="DDPage" runat="server" onchange="var u = new window.URL(location.href); u.searchParams.set('Pageid', this.value); location.href = u;"></select> 页 / 共 <asp:Label ID="ContSumPage" runat="server" /> 页</td></tr>
  <tr class="m_title"><td>帐号</td><td>注单号</td><td>类别</td><td>盘</td><td>内容</td><td>投注金额</td><td>实际金额</td><td>退水率</td><td>退水</td><td>结果</td><td>占成</td><td>占成金额</td></tr>
</table>
</form>
</body>
</html>
