<%@ Page Language="C#" AutoEventWireup="true" CodeFile="showUserDetails.aspx.cs" Inherits="UserSystem_showUserDetails" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>用户详情</title></head>
<body>
<table border="1" cellspacing="0">
  <tr><td>帐号</td><td><asp:Label ID="lbl_aID" runat="server" /></td><td>姓名</td><td><asp:Label ID="lbl_aName" runat="server" /></td></tr>
  <tr><td>角色</td><td><asp:Label ID="lbl_aLimit" runat="server" /></td><td>状态</td><td><asp:Label ID="lbl_aState" runat="server" /></td></tr>
  <tr><td>公司</td><td><asp:Label ID="lbl_uCompany" runat="server" /></td><td>地址</td><td><asp:Label ID="lbl_uAddress" runat="server" /></td></tr>
  <tr><td>电话</td><td><asp:Label ID="lbl_uPhone" runat="server" /></td><td>传真</td><td><asp:Label ID="lbl_uFax" runat="server" /></td></tr>
  <tr><td>手机</td><td><asp:Label ID="lbl_uTelephone" runat="server" /></td><td>QQ</td><td><asp:Label ID="lbl_uQQ" runat="server" /></td></tr>
  <tr><td>邮箱</td><td><asp:Label ID="lbl_uEmail" runat="server" /></td><td>主页</td><td><asp:Label ID="lbl_uUrl" runat="server" /></td></tr>
  <tr><td>余额</td><td><asp:Label ID="lbl_uMoney" runat="server" /></td><td>代理人</td><td><asp:Label ID="lbl_dailiID" runat="server" /></td></tr>
</table>
</body>
</html>
