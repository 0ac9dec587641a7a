<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="CustomerM.Master" CodeFile="CustomerProductAdmin.aspx.cs" Inherits="LimitDaohang_Customer_CustomerProductAdmin" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<table width="100%"><tr>
<td valign="top" width="160"><ul>
<li><a href="../../Question/ProductList.aspx" target="mainFrame">产品列表</a></li>
<li><a href="../../Question/SelectProduct.aspx" target="mainFrame">选购产品</a></li>
<li><a href="../../Question/BuyProduct.aspx" target="mainFrame">搜索产品</a></li>
<li><a href="../../Question/MyProduct.aspx" target="mainFrame">我的产品</a></li>
</ul></td>
<td valign="top"><iframe id="mainFrame" name="mainFrame" src="about:blank" width="100%" height="600" frameborder="0"></iframe></td>
</tr></table>
</asp:Content>
