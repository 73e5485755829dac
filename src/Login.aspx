<%-- Stand-in sign-in page (see Login.aspx.cs). --%>
<%@ Page Language="C#" Inherits="adminZ_Login" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>登录</title></head>
<body>
<form id="form1" runat="server">
  <p>帐号 <asp:TextBox ID="TxtAdminId" runat="server" /></p>
  <p>密码 <asp:TextBox ID="TxtPassword" runat="server" TextMode="Password" /></p>
  <p><asp:Button ID="ButLogin" runat="server" Text="登录" OnClick="ButLogin_Click" /></p>
  <p><asp:Label ID="LabMessage" runat="server" ForeColor="Red" /></p>
</form>
</body>
</html>
