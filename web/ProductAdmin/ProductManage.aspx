<%@ Page Language="C#" AutoEventWireup="true" CodeFile="ProductManage.aspx.cs" Inherits="ProductAdmin_ProductManage" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>产品管理</title></head>
<body>
<form id="form1" runat="server">
<p>产品管理</p>
</form>
</body>
</html>
