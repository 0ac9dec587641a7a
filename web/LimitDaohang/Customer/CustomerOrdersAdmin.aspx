<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="CustomerM.Master" CodeFile="CustomerOrdersAdmin.aspx.cs" Inherits="LimitDaohang_Customer_CustomerOrdersAdmin" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<table width="100%"><tr>
<td valign="top" width="160"><ul>
<li><a href="../../Question/Orders.aspx" target="mainFrame">我的订单</a></li>
<li><a href="../../Question/DealOrders.aspx" target="mainFrame">订单处理</a></li>
<li><a href="../../Question/UsersCw.aspx" target="mainFrame">财务记录</a></li>
</ul></td>
<td valign="top"><iframe id="mainFrame" name="mainFrame" src="about:blank" width="100%" height="600" frameborder="0"></iframe></td>
</tr></table>
</asp:Content>
