<%@ Page Language="C#" AutoEventWireup="true" CodeFile="CabinetList.aspx.cs" Inherits="cabinetAdmin_CabinetList" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>机柜列表</title></head>
<body>
<form id="form1" runat="server">
  <p><asp:LinkButton ID="LinkButton1" runat="server" OnClick="LinkButton1_Click">机柜查询</asp:LinkButton></p>
  <asp:Table ID="Table1" runat="server" />
</form>
</body>
</html>
