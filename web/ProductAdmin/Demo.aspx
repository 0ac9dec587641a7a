<%@ Page Language="C#" AutoEventWireup="true" CodeFile="Demo.aspx.cs" Inherits="ProductAdmin_Demo" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>演示</title></head>
<body>
<form id="form1" runat="server">
<p>演示</p>
</form>
</body>
</html>
