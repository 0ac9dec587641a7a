<%@ Page Language="C#" AutoEventWireup="true" Inherits="LimitDaohang_Admin_Email" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>邮件设置</title></head>
<body>
<form id="form1" runat="server">
  <asp:ScriptManager ID="ScriptManager1" runat="server" />
  <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
  <p>SMTP服务器地址：<asp:TextBox ID="txt_eHost" runat="server" />
    <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txt_eHost" ErrorMessage="*" /></p>
  <p>SMTP服务帐号：<asp:TextBox ID="txt_eAccount" runat="server" />
    <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txt_eAccount" ErrorMessage="*" /></p>
  <p>SMTP服务密码：<asp:TextBox ID="txt_ePwd" runat="server" TextMode="Password" />
    <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="txt_ePwd" ErrorMessage="*" /></p>
  <p>发送方邮件地址：<asp:TextBox ID="txt_eFrom" runat="server" />
    <asp:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="txt_eFrom" ErrorMessage="*" /></p>
  <p><asp:Button ID="btn_baocun" runat="server" Text="保存" OnClick="btn_baocun_Click" /></p>
  </ContentTemplate></asp:UpdatePanel>
</form>
</body>
</html>
