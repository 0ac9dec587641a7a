<%@ Page Language="C#" AutoEventWireup="true" CodeFile="websites.aspx.cs" Inherits="addYM" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>网站备案申请</title></head>
<body>
<form id="form1" runat="server">
  <asp:ScriptManager ID="ScriptManager1" runat="server" />
  <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
  <table>
    <tr><td>IP：</td><td><asp:DropDownList ID="dp_iIP" runat="server" /></td></tr>
    <tr id="txt_ym" runat="server"><td>域名：</td><td><asp:TextBox ID="txt_iYuming" runat="server" /></td></tr>
    <tr><td>来源域名：</td><td><asp:TextBox ID="txt_iLYuming" runat="server" />（多个以,分隔）</td></tr>
    <tr id="txt_sy" runat="server"><td>首页：</td><td><asp:TextBox ID="txt_wsShouye" runat="server" /></td></tr>
    <tr><td>主办单位：</td><td><asp:TextBox ID="txt_iCompany" runat="server" /></td></tr>
  </table>
  <asp:Button ID="btn_insert" runat="server" Text="提交申请" OnClick="btn_insert_Click" />
  <asp:Button ID="btn_reset" runat="server" Text="重置" OnClick="btn_reset_Click" />
  <asp:Timer ID="Timer1" runat="server" Interval="300000" OnTick="Timer1_Tick" />
  </ContentTemplate></asp:UpdatePanel>
</form>
</body>
</html>
