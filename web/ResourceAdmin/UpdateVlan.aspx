<%@ Page Language="C#" AutoEventWireup="true" CodeFile="UpdateVlan.aspx.cs" Inherits="ResourceAdmin_UpdateVlan" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>修改机位VLAN</title></head>
<body>
<form id="form1" runat="server">
  <p>机房：<asp:Literal ID="lbl_cRoom" runat="server" Mode="Encode" /> 机柜：<asp:Literal ID="lbl_cID" runat="server" Mode="Encode" /> 机位：<asp:Literal ID="lbl_mID" runat="server" Mode="Encode" /></p>
  <p>VLAN：<asp:DropDownList ID="ddl_vlan" runat="server" /></p>
  <p><asp:Button ID="btn_update" runat="server" Text="修改" OnClick="btn_update_Click" />
    <asp:Button ID="btn_fanhui" runat="server" Text="返回" OnClick="btn_fanhui_Click" /></p>
</form>
</body>
</html>
