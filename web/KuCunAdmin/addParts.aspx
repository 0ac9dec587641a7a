<%@ Page Language="C#" AutoEventWireup="true" CodeFile="addParts.aspx.cs" Inherits="KuCunAdmin_addParts" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>添加配件</title></head>
<body>
<form id="form1" runat="server">
  <asp:ScriptManager ID="ScriptManager1" runat="server" />
  <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
  <p>配件类型：<asp:DropDownList ID="ddl_pType0" runat="server" /></p>
  <p>配件型号：<asp:TextBox ID="txt_pXinghao" runat="server" /></p>
  <p>容量（内存、硬盘，如16G）：<asp:TextBox ID="txtDaxiao" runat="server" /></p>
  <p>操作人：<asp:Label ID="lbl_aName2" runat="server" /></p>
  <p><asp:Button ID="btn_add" runat="server" Text="添加" OnClick="btn_add_Click" /></p>
  </ContentTemplate></asp:UpdatePanel>
</form>
</body>
</html>
