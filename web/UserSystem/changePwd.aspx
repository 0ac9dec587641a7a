<%@ Page Language="C#" AutoEventWireup="true" CodeFile="changePwd.aspx.cs" Inherits="UserSystem_changePwd" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>修改密码</title></head>
<body>
<form id="form1" runat="server">
  <p>原密码：<asp:TextBox ID="txtOldPwd" runat="server" TextMode="Password" /></p>
  <p>新密码：<asp:TextBox ID="txtNewPwd" runat="server" TextMode="Password" /></p>
  <p>确认新密码：<asp:TextBox ID="txtNewPwdt" runat="server" TextMode="Password" /></p>
  <p>验证码：<asp:TextBox ID="txtYZ" runat="server" /> <img src="../ValidateCode.aspx" alt="验证码" /></p>
  <p><asp:Button ID="btnXG" runat="server" Text="修改" OnClick="btnXG_Click" />
    <asp:Button ID="btnQX" runat="server" Text="取消" OnClick="btnQX_Click" CausesValidation="false" /></p>
</form>
</body>
</html>
