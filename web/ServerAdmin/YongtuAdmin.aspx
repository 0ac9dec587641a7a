<%@ Page Language="C#" AutoEventWireup="true" Inherits="serverAdmin_YongtuAdmin" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>服务器用途</title></head>
<body>
<form id="form1" runat="server">
  <p>用途：<asp:TextBox ID="txt_yongtu" runat="server" />
    <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txt_yongtu" ErrorMessage="用途不能为空！" /></p>
  <p>监控方式：<asp:DropDownList ID="ddl_jiankong" runat="server">
      <asp:ListItem>全监控</asp:ListItem><asp:ListItem>Ping</asp:ListItem><asp:ListItem>URL</asp:ListItem><asp:ListItem>FTP端</asp:ListItem><asp:ListItem>邮件端</asp:ListItem><asp:ListItem>Nulix</asp:ListItem>
    </asp:DropDownList></p>
  <p><asp:Button ID="btn_baocun" runat="server" Text="保存" OnClick="btn_baocun_Click" /></p>
</form>
</body>
</html>
