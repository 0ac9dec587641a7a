<%@ Page Language="C#" AutoEventWireup="true" CodeFile="DealOrders.aspx.cs" Inherits="Question_DealOrders" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>订单处理</title></head>
<body>
<form id="form1" runat="server">
  <h3>订单处理</h3>
</form>
</body>
</html>
