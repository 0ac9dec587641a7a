<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="CustomerM.Master" CodeFile="CustomerServerAdmin.aspx.cs" Inherits="LimitDaohang_Customer_CustomerServerAdmin" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<table width="100%"><tr>
<td valign="top" width="160"><ul>
<li><a href="../../Question/Servers.aspx" target="mainFrame">服务器</a></li>
<li><a href="../../Question/ServerList.aspx" target="mainFrame">服务器IP</a></li>
<li><a href="../../Question/Strusteeship.aspx" target="mainFrame">托管</a></li>
<li><a href="../../Question/websites.aspx" target="mainFrame">网站备案申请</a></li>
<li><a href="../../Question/ApplyBeiAnList.aspx" target="mainFrame">我的备案</a></li>
</ul></td>
<td valign="top"><iframe id="mainFrame" name="mainFrame" src="about:blank" width="100%" height="600" frameborder="0"></iframe></td>
</tr></table>
</asp:Content>
