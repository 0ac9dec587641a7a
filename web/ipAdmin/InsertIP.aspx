<%@ Page Language="C#" AutoEventWireup="true" CodeFile="InsertIP.aspx.cs" Inherits="ipAdmin_InsertIP" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>添加IP</title></head>
<body>
<form id="form1" runat="server">
  <p><asp:Button ID="Button1" runat="server" Text="单个添加" OnClick="Button1_Click" />
    <asp:Button ID="btn_more" runat="server" Text="批量添加" OnClick="btn_more_Click" />
    <asp:LinkButton ID="lbtn_xiugai" runat="server" OnClick="lbtn_xiugai_Click">我要修改</asp:LinkButton></p>
  <p>机房：<asp:DropDownList ID="ddl_cRoom" runat="server" /> VLAN：<asp:DropDownList ID="ddl_vlan" runat="server" /></p>
  <asp:Panel ID="single" runat="server">
    <p>IP：<asp:TextBox ID="txt_ip" runat="server" /> 操作员：<asp:Label ID="lbl_aName1" runat="server" /></p>
    <p><asp:Button ID="btn_insert" runat="server" Text="添加" OnClick="btn_insert_Click" />
      <asp:Button ID="btn_xiugai1" runat="server" Text="修改" Visible="False" OnClick="btn_xiugai1_Click" /></p>
  </asp:Panel>
  <asp:Panel ID="multi" runat="server" Visible="False">
    <p>IP（每行一个）：<br /><asp:TextBox ID="txt_ipMut" runat="server" TextMode="MultiLine" Rows="8" /> 操作员：<asp:Label ID="lbl_aName2" runat="server" /></p>
    <p><asp:Button ID="btn_addMulti" runat="server" Text="添加" OnClick="btn_addMulti_Click" />
      <asp:Button ID="btn_xiugai2" runat="server" Text="修改" Visible="False" OnClick="btn_xiugai2_Click" /></p>
    <p>IP段：<asp:TextBox ID="txt_1" runat="server" Width="40" />.<asp:TextBox ID="txt_2" runat="server" Width="40" />.<asp:TextBox ID="txt_3" runat="server" Width="40" />.<asp:TextBox ID="txt_4" runat="server" Width="40" />
      至 <asp:TextBox ID="txt_04" runat="server" Width="40" /> 操作员：<asp:Label ID="lbl_aName3" runat="server" /></p>
    <p><asp:Button ID="btn_add" runat="server" Text="添加" OnClick="btn_add_Click" />
      <asp:Button ID="btn_xiugai3" runat="server" Text="修改" Visible="False" OnClick="btn_xiugai3_Click" /></p>
  </asp:Panel>
</form>
</body>
</html>
