<%@ Page Language="C#" AutoEventWireup="true" CodeFile="InsertCabinet.aspx.cs" Inherits="cabinetAdmin_InsertCabinet" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>添加机柜</title></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" />
<asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
  <p>机房：<asp:DropDownList ID="ddl_cRoom" runat="server" />
    <asp:Button ID="btn_InsertJifang" runat="server" Text="添加机房" OnClick="btn_InsertJifang_Click" /></p>
  <p>机柜编号：<asp:TextBox ID="txt_cID" runat="server" /></p>
  <p>机位数：<asp:TextBox ID="txt_mNum" runat="server" /></p>
  <p>VLAN：<asp:DropDownList ID="ddl_vlan" runat="server" /></p>
  <p>操作员：<asp:Label ID="lbl_aName" runat="server" /></p>
  <p><asp:Button ID="btn_InsertOrUpdate" runat="server" Text="添加" OnClick="btn_InsertOrUpdate_Click" /></p>
</ContentTemplate></asp:UpdatePanel>
</form>
</body>
</html>
