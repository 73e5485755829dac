<%@ Control Language="C#" Inherits="adminZ_MWebLh_WebSetup_Pl_MenuToolsBar" %>
<div class="m_menu">
  <asp:Label ID="LabGameCaption" runat="server" CssClass="m_caption" />
  <a id="ItemAwardDateSetup" runat="server" href="WebAwardDateSetup.aspx">开奖日期设置</a>
  <a id="ItemStartAward" runat="server" href="WebStartAward.aspx">开奖</a>
  <a id="ItemHistoryTm" runat="server" href="zhistory_data.aspx?gt=tm">主盘历史</a>
  <a id="ItemHistoryD3" runat="server" href="zhistory_data.aspx?gt=d3">福彩历史</a>
  <a id="ItemHistoryP3" runat="server" href="zhistory_data.aspx?gt=p3">體彩历史</a>
  <a id="ItemTodaySuper" runat="server" href="ztoday_data_Super.aspx?ctype=ZH&amp;wtype=ZH">今日报表</a>
  <a id="ItemHistorySuper" runat="server" href="zhistory_data_Super.aspx?date_start=2000-01-01&amp;date_end=2099-12-31&amp;ctype=ZH&amp;wtype=ZH&amp;ReportType=0">历史报表</a>
</div>
