<%@ Page Language="C#" AutoEventWireup="true" Inherits="LimitDaohang_Admin_SMS" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>短信设置</title></head>
<body>
<form id="form1" runat="server">
  <asp:ScriptManager ID="ScriptManager1" runat="server" />
  <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
  <p>用户帐号：<asp:TextBox ID="txt_userName" runat="server" />
    <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txt_userName" ErrorMessage="*" /></p>
  <p>MD5密匙：<asp:TextBox ID="txt_MD5" runat="server" TextMode="Password" />
    <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txt_MD5" ErrorMessage="*" /></p>
  <p><asp:Button ID="btn_baocun" runat="server" Text="保存" OnClick="btn_baocun_Click" /></p>
  </ContentTemplate></asp:UpdatePanel>
</form>
</body>
</html>
