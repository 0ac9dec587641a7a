<%@ Page Language="C#" AutoEventWireup="true" CodeFile="VlanAdmin.aspx.cs" Inherits="ResourceAdmin_VlanAdmin" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>VLAN管理</title></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" />
<asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
  <p><asp:ListBox ID="lBoxVlan" runat="server" Rows="10" AutoPostBack="True" OnSelectedIndexChanged="lBoxVlan_SelectedIndexChanged" /></p>
  <p>VLAN：<asp:TextBox ID="txt_vlan" runat="server" /></p>
  <p>操作员：<asp:Label ID="lbl_oName" runat="server" /></p>
  <p><asp:Button ID="btn_insertVlan" runat="server" Text="添加" OnClick="btn_insertVlan_Click" />
    <asp:Button ID="btn_deleteVlan" runat="server" Text="删除" OnClick="btn_deleteVlan_Click" /></p>
</ContentTemplate></asp:UpdatePanel>
</form>
</body>
</html>
