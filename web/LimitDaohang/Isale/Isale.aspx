<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="IsaleMPage.master" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<table width="100%"><tr>
<td valign="top" width="160"><ul>
<li><a href="../../UserSystem/UserRg.aspx" target="mainFrame">注册客户</a></li>
<li><a href="../../UserSystem/changePwd.aspx" target="mainFrame">修改密码</a></li>
<li><a href="myKehu.aspx" target="mainFrame">我的客户</a></li>
<li><a href="../../Question/BuyProduct.aspx" target="mainFrame">代客户购买</a></li>
<li><a href="../../RecordAdmin/orderRecord.aspx" target="mainFrame">订单记录</a></li>
</ul></td>
<td valign="top"><iframe id="mainFrame" name="mainFrame" src="myKehu.aspx" width="100%" height="600" frameborder="0"></iframe></td>
</tr></table>
</asp:Content>
