<%@ Control Language="C#" AutoEventWireup="true" CodeFile="CabinetUse.ascx.cs" Inherits="CabinetUse" %>
<table id="cUse" runat="server" border="1" width="600"><tr>
  <td>机位 <asp:Label ID="lbl_cID" runat="server" /></td>
  <td><%= Server.HtmlEncode(SID) %> <asp:Label ID="lbl_sState" runat="server" /> <%= Server.HtmlEncode(Details) %></td>
  <td>IP：<asp:Label ID="lbl_sIP" runat="server" /> 带宽：<asp:Label ID="lbl_daikuan" runat="server" /> 配置：<asp:Label ID="lbl_sPeizhi" runat="server" /></td>
  <td>VLAN：<%= Server.HtmlEncode(Vlan) %> <a href="UpdateVlan.aspx?cRoom=<%= CRoom %>&cID=<%= Server.UrlEncode(CID) %>&mID=<%= MID %>">修改VLAN</a></td>
</tr></table>
