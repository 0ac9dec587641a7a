<%@ Control Language="C#" AutoEventWireup="true" CodeFile="CabinetNUse.ascx.cs" Inherits="test_CabinetNUse" %>
<table id="cNUse" runat="server" border="1" width="600"><tr>
  <td>机位 <asp:Label ID="lbl_cID" runat="server" /></td>
  <td>未使用</td>
  <td>VLAN：<%= Server.HtmlEncode(Vlan) %> <a href="UpdateVlan.aspx?cRoom=<%= CRoom %>&cID=<%= Server.UrlEncode(CID) %>&mID=<%= MID %>">修改VLAN</a></td>
  <td><a href="deleteCabinet.aspx?cID=<%= Server.UrlEncode(CID) %>&mID=<%= MID %>&cRoom=<%= CRoom %>" onclick="return confirm('确定删除此机位？')">删除机位</a></td>
</tr></table>
