<%@ Page Language="C#" AutoEventWireup="true" CodeFile="Reason.aspx.cs" Inherits="ServerAdmin_Reason" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>拒绝托管申请</title></head>
<body>
<form id="form1" runat="server">
  <p>拒绝原因：<asp:TextBox ID="txt_reason" runat="server" TextMode="MultiLine" /></p>
  <p><asp:Button ID="btn_queding" runat="server" Text="确定" OnClick="btn_queding_Click" /></p>
</form>
</body>
</html>
