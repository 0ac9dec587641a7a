<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="CustomerM.Master" CodeFile="Customer.aspx.cs" Inherits="LimitDaohang_Customer_Customer" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<table width="100%"><tr>
<td valign="top" width="160"><ul>
<li><a href="CustomerServerAdmin.aspx">服务器管理</a></li>
<li><a href="CustomerProductAdmin.aspx">产品管理</a></li>
<li><a href="CustomerOrdersAdmin.aspx">订单管理</a></li>
<li><a href="CustomerQuestionAdmin.aspx">问题反馈</a></li>
<li><a href="CustomerUserInfo.aspx" target="mainFrame">用户信息</a></li>
</ul></td>
<td valign="top"><iframe id="mainFrame" name="mainFrame" src="CustomerUserInfo.aspx" width="100%" height="600" frameborder="0"></iframe></td>
</tr></table>
</asp:Content>
