<%@ Page Language="C#" AutoEventWireup="true" CodeFile="InsertJF.aspx.cs" Inherits="cabinetAdmin_InsertJF" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>添加机房</title></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" />
<asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
  <p>机房名称：<asp:TextBox ID="txt_mRoom" runat="server" /></p>
  <p>机房编码：<asp:TextBox ID="txt_sIDhead" runat="server" /></p>
  <p>操作员：<asp:Label ID="lbl_aName" runat="server" /></p>
  <p><asp:Button ID="Button1" runat="server" Text="添加" OnClick="Button1_Click" /></p>
</ContentTemplate></asp:UpdatePanel>
</form>
</body>
</html>
