<%@ Page Language="C#" AutoEventWireup="true" CodeFile="DataOutPut.aspx.cs" Inherits="SystemAdmin_DataOutPut" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>数据导出</title></head>
<body>
<form id="form1" runat="server">
  <p>数据库帐号：<asp:TextBox ID="txt_uID" runat="server" /></p>
  <p>数据库密码：<asp:TextBox ID="txt_pwd" runat="server" TextMode="Password" /></p>
  <p>数据表：<asp:DropDownList ID="ddl_table" runat="server">
      <asp:ListItem>tb_admin</asp:ListItem><asp:ListItem>tb_userDetails</asp:ListItem><asp:ListItem>tb_mRoom</asp:ListItem>
      <asp:ListItem>tb_cabinet</asp:ListItem><asp:ListItem>tb_IP</asp:ListItem><asp:ListItem>tb_server</asp:ListItem>
      <asp:ListItem>tb_serverRecord</asp:ListItem><asp:ListItem>tb_products</asp:ListItem><asp:ListItem>tb_productOrders</asp:ListItem>
      <asp:ListItem>tb_userProduct</asp:ListItem><asp:ListItem>tb_finance</asp:ListItem><asp:ListItem>tb_loginRecord</asp:ListItem>
      <asp:ListItem>tb_operate</asp:ListItem><asp:ListItem>tb_IPYM</asp:ListItem><asp:ListItem>tb_YMCL</asp:ListItem>
    </asp:DropDownList>
    <asp:Button ID="btn_daochu" runat="server" Text="导出" OnClick="btn_daochu_Click1" /></p>
</form>
</body>
</html>
