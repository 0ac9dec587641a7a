<%@ Page Language="C#" AutoEventWireup="true" CodeFile="Configs.aspx.cs" Inherits="ProductAdmin_Configs" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>配置管理</title></head>
<body>
<form id="form1" runat="server">
<p>配置管理</p>
</form>
</body>
</html>
