<%@ Page Language="C#" AutoEventWireup="true" CodeFile="baDetails.aspx.cs" Inherits="baDetails" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>备案详情</title></head>
<body>
<form id="form1" runat="server">
<table>
  <tr><td>IP：</td><td><asp:Label ID="lbl_iIP" runat="server" /></td></tr>
  <tr><td>域名：</td><td><asp:Label ID="lbl_iYuming" runat="server" /></td></tr>
  <tr><td>来源域名：</td><td><asp:ListBox ID="lbox_iLYuming" runat="server" /></td></tr>
  <tr><td>网站首页：</td><td><asp:ListBox ID="lbox_wsShouye" runat="server" /></td></tr>
  <tr><td>主办单位：</td><td><asp:Label ID="lbl_iCompany" runat="server" /></td></tr>
  <tr><td>备案结果：</td><td><asp:Label ID="lbl_baResult" runat="server" /></td></tr>
  <tr><td>备案状态：</td><td><asp:Label ID="lbl_baState" runat="server" /></td></tr>
  <tr><td>网站状况：</td><td><asp:Label ID="lbl_wsState" runat="server" /></td></tr>
  <tr><td>名称：</td><td><asp:Label ID="lbl_iName" runat="server" /></td></tr>
</table>
</form>
</body>
</html>
