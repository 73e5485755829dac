<%@ Page Language="C#" Inherits="adminZ_MWebLh_zhistory_data" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>历史数据</title><link rel="stylesheet" href="Site.css" /><script src="Site.js"></script></head>
<body>
<form id="form1" runat="server">
<table id="TableA" runat="server" class="m_tab">
  <tr class="m_title"><td colspan="6"><asp:Label ID="LabGameCaption" runat="server" /> 历史数据 第 <select id="DDPage" runat="server" onchange="var u = new window.URL(location.href); u.searchParams.set('Pageid', this.value); location.href = u;"></select> 页 / 共 <asp:Label ID="ContSumPage" runat="server" /> 页</td></tr>
  <tr class="m_title"><td>选择</td><td>日期</td><td>期数</td><td>投注金额</td><td>结果</td><td>结果金额</td></tr>
</table>
<p><asp:Button ID="ButDelete" runat="server" Text="删除" OnClick="ButDelete_Click" /></p>
</form>
</body>
</html>
