<%@ Page Language="C#" AutoEventWireup="true" Inherits="LimitDaohang_Admin_ToSetSystem" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>系统设置</title></head>
<body>
<form id="form1" runat="server">
  <asp:ScriptManager ID="ScriptManager1" runat="server" />
  <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
  <p>系统名称：<asp:TextBox ID="txt_sName" runat="server" />
    <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txt_sName" ErrorMessage="*" /></p>
  <p>系统网址：<asp:TextBox ID="txt_sUrl" runat="server" /></p>
  <p>公司网址：<asp:TextBox ID="txt_cUrl" runat="server" /></p>
  <p>备案号：<asp:TextBox ID="txt_recordID" runat="server" /></p>
  <p>验证：<asp:RadioButton ID="rbtn_yanzheng1" runat="server" GroupName="yanzheng" Text="是" />
    <asp:RadioButton ID="rbtn_yanzheng2" runat="server" GroupName="yanzheng" Text="否" /></p>
  <p>到期提醒天数：<asp:TextBox ID="txtDateAllot" runat="server" />
    <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txtDateAllot" ErrorMessage="*" />
    <asp:RangeValidator ID="RangeValidator1" runat="server" ControlToValidate="txtDateAllot" Type="Integer" MinimumValue="0" MaximumValue="365" ErrorMessage="0-365" /></p>
  <p><asp:Button ID="btn_baocun" runat="server" Text="保存" OnClick="btn_baocun_Click" /></p>
  </ContentTemplate></asp:UpdatePanel>
</form>
</body>
</html>
