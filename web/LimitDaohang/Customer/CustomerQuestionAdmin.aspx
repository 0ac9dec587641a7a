<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="CustomerM.Master" CodeFile="CustomerQuestionAdmin.aspx.cs" Inherits="LimitDaohang_Customer_CustomerQuestionAdmin" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<table width="100%"><tr>
<td valign="top" width="160"><ul>
<li><a href="../../Question/Client.aspx" target="mainFrame">问题反馈</a></li>
<li><a href="../../Question/Messages.aspx" target="mainFrame">消息</a></li>
</ul></td>
<td valign="top"><iframe id="mainFrame" name="mainFrame" src="about:blank" width="100%" height="600" frameborder="0"></iframe></td>
</tr></table>
</asp:Content>
