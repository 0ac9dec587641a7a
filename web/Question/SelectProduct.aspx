<%@ Page Language="C#" AutoEventWireup="true" CodeFile="SelectProduct.aspx.cs" Inherits="Question_SelectProduct" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>选购产品</title></head>
<body>
<form id="form1" runat="server">
  <ul>
    <li><a href="ProductList.aspx">IP产品</a></li>
    <li><a href="BuyProduct.aspx">搜索产品</a></li>
  </ul>
</form>
</body>
</html>
