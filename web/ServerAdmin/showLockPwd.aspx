<%@ Page Language="C#" AutoEventWireup="true" CodeFile="showLockPwd.aspx.cs" Inherits="serverAdmin_showLockPwd" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>服务器密码</title></head>
<body>
<form id="form1" runat="server">
  <p>服务器密码：<input type="text" id="Text1" runat="server" readonly="readonly" /></p>
  <p><asp:Button ID="btn_fanhui" runat="server" Text="返回" OnClick="btn_fanhui_Click" /></p>
</form>
</body>
</html>
