<%@ Page Language="C#" AutoEventWireup="true" CodeFile="MyProduct.aspx.cs" Inherits="ProductAdmin_MyProduct" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>我的产品</title></head>
<body>
<form id="form1" runat="server">
<p>我的产品</p>
</form>
</body>
</html>
