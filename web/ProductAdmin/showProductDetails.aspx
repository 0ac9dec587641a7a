<%@ Page Language="C#" AutoEventWireup="true" CodeFile="showProductDetails.aspx.cs" Inherits="ProductAdmin_showProductDetails" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>产品详情</title></head>
<body>
<form id="form1" runat="server">
<table>
  <tr><td>产品名称</td><td><asp:Label ID="lbl_pName" runat="server" /></td><td>状态</td><td><asp:Label ID="lbl_pState" runat="server" /></td></tr>
  <tr><td>类型</td><td><asp:Label ID="lbl_pType" runat="server" /></td><td>库存</td><td><asp:Label ID="lbl_productKucun" runat="server" /></td></tr>
  <tr><td>价格</td><td><asp:Label ID="lbl_pPrice" runat="server" /></td><td>原价</td><td><asp:Label ID="lbl_pPrimePrice" runat="server" /></td></tr>
  <tr><td>机房</td><td><asp:Label ID="lbl_cRoom" runat="server" /></td><td>带宽</td><td><asp:Label ID="lbl_sDaikuan" runat="server" /></td></tr>
  <tr><td>机位</td><td><asp:Label ID="lbl_mHeight" runat="server" /></td><td>配置</td><td><asp:Label ID="lbl_sPeizhi" runat="server" /></td></tr>
  <tr><td>机箱</td><td><asp:Label ID="lbl_jxxh" runat="server" /></td><td>数量</td><td><asp:Label ID="lbl_jxsl" runat="server" /></td></tr>
  <tr><td>主板</td><td><asp:Label ID="lbl_zbxh" runat="server" /></td><td>数量</td><td><asp:Label ID="lbl_zbsl" runat="server" /></td></tr>
  <tr><td>电源</td><td><asp:Label ID="lbl_dyxh" runat="server" /></td><td>数量</td><td><asp:Label ID="lbl_dysl" runat="server" /></td></tr>
  <tr><td>CPU</td><td><asp:Label ID="lbl_cpuxh" runat="server" /></td><td>数量</td><td><asp:Label ID="lbl_cpusl" runat="server" /></td></tr>
  <tr><td>风扇</td><td><asp:Label ID="lbl_fsxh" runat="server" /></td><td>数量</td><td><asp:Label ID="lbl_fssl" runat="server" /></td></tr>
  <tr><td>内存</td><td><asp:Label ID="lbl_ncxh" runat="server" /></td><td>数量</td><td><asp:Label ID="lbl_ncsl" runat="server" /></td></tr>
  <tr><td>硬盘</td><td><asp:Label ID="lbl_ypxh" runat="server" /></td><td>数量</td><td><asp:Label ID="lbl_ypsl" runat="server" /></td></tr>
  <tr><td>IP</td><td><asp:Label ID="lbl_pIPNum" runat="server" /></td><td>动态域名</td><td><asp:Label ID="lbl_pYumingNum" runat="server" /></td></tr>
  <tr><td>备注</td><td colspan="3"><asp:Label ID="lbl_sRemarks" runat="server" /></td></tr>
  <tr><td><asp:Label ID="lblPwd" runat="server" Text="服务器密码" /></td><td colspan="3"><asp:Label ID="lblPwdTxt" runat="server" /></td></tr>
</table>
</form>
</body>
</html>
