<%@ Page Language="C#" AutoEventWireup="true" CodeFile="upDateFk.aspx.cs" Inherits="Question_upDateFk" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>反馈处理</title></head>
<body>
<form id="form1" runat="server">
  <table>
    <tr><td>标题：</td><td><asp:Label ID="lblTitile" runat="server" /></td></tr>
    <tr><td>类型：</td><td><asp:Label ID="lblType" runat="server" /></td></tr>
    <tr><td>用户：</td><td><asp:Label ID="lblUser" runat="server" /></td></tr>
    <tr><td>内容：</td><td><asp:TextBox ID="txtContent" runat="server" TextMode="MultiLine" Rows="6" Columns="50" /></td></tr>
    <tr><td></td><td><asp:Button ID="btnEmail" runat="server" Text="邮件回复" OnClick="btnEmail_Click" /></td></tr>
    <tr id="yjT" runat="server" visible="false"><td>邮件标题：</td><td><asp:TextBox ID="txtYjTitile" runat="server" /></td></tr>
    <tr id="yjN" runat="server" visible="false"><td>邮件内容：</td><td><asp:TextBox ID="txtYjContent" runat="server" TextMode="MultiLine" Rows="6" Columns="50" /></td></tr>
    <tr id="yjF" runat="server" visible="false"><td></td><td><asp:Button ID="btnFs" runat="server" Text="发送" OnClick="btnFs_Click" /></td></tr>
  </table>
</form>
</body>
</html>
