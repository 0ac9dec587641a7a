<%@ Page Language="C#" AutoEventWireup="true" CodeFile="FeiFaAdmin.aspx.cs" Inherits="ymclAdmin" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>非法信息处理</title></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" />
<asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
  <asp:Timer ID="Timer1" runat="server" Interval="300000" OnTick="Timer1_Tick" />
</ContentTemplate></asp:UpdatePanel>
<table>
  <tr><td>IP：</td><td><asp:TextBox ID="txt_cIP" runat="server" /></td></tr>
  <tr><td>域名：</td><td><asp:TextBox ID="txt_cYuming" runat="server" /></td></tr>
  <tr><td>Url：</td><td><asp:TextBox ID="txt_cUrl" runat="server" Columns="60" /></td></tr>
  <tr><td>关键词：</td><td><asp:TextBox ID="txt_cKeywords" runat="server" Columns="60" /></td></tr>
  <tr><td>处理要求：</td><td><asp:TextBox ID="txt_cRequest" runat="server" Columns="60" /></td></tr>
  <tr><td>处理结果：</td><td><asp:DropDownList ID="ddl_cResult" runat="server">
      <asp:ListItem>未处理</asp:ListItem><asp:ListItem>已处理</asp:ListItem>
    </asp:DropDownList></td></tr>
  <tr><td>操作人：</td><td><asp:Label ID="lbl_oID" runat="server" /></td></tr>
</table>
<p><asp:Button ID="btn_insert" runat="server" Text="添加" OnClick="btn_insert_Click" />
  <asp:Button ID="btn_update" runat="server" Text="修改" OnClick="btn_update_Click" />
  <asp:Button ID="btn_reset" runat="server" Text="重置" OnClick="btn_reset_Click" />
  <a href="SearchFeiFa.aspx">非法信息查询</a></p>
</form>
</body>
</html>
