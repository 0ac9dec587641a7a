<%@ Page Language="C#" AutoEventWireup="true" CodeFile="helpBuy.aspx.cs" Inherits="Question_helpBuy" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>代客户购买</title></head>
<body>
<form id="form1" runat="server">
  <p>客户账号：<asp:TextBox ID="txtUserID" runat="server" /></p>
  <p>验证码：<asp:TextBox ID="txtYz" runat="server" /> <img src="../ValidateCode.aspx" alt="验证码" /></p>
  <p><asp:ImageButton ID="ibtnRegister" runat="server" AlternateText="确定" OnClick="ibtnRegister_Click" /></p>
</form>
</body>
</html>
