<%@ Page Language="C#" AutoEventWireup="true" CodeFile="Default.aspx.cs" Inherits="_Default" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>登录</title></head>
<body>
<form id="form1" runat="server">
  <p>帐号：<asp:TextBox ID="txt_aID" runat="server" /></p>
  <p>密码：<asp:TextBox ID="txt_aPwd" runat="server" TextMode="Password" /></p>
  <p><asp:Button ID="btn_login" runat="server" Text="登录" OnClick="btn_login_Click" /></p>
</form>
</body>
</html>
