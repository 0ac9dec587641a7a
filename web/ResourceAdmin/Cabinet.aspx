<%@ Page Language="C#" AutoEventWireup="true" CodeFile="Cabinet.aspx.cs" Inherits="Cabinet" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>机柜</title></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" />
  <p>机柜：<asp:Label ID="cRoomcID" runat="server" /></p>
  <asp:Table ID="tableCabinet" runat="server" />
<asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
  <p><asp:LinkButton ID="lbtn_addDC" runat="server" OnClick="lbtn_addDC_Click">添加机位</asp:LinkButton></p>
</ContentTemplate></asp:UpdatePanel>
</form>
</body>
</html>
