<%@ Page Language="C#" AutoEventWireup="true" CodeFile="manageParts.aspx.cs" Inherits="KuCunAdmin_manageParts" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>配件管理</title></head>
<body>
<form id="form1" runat="server">
  <h3>配件管理</h3>
</form>
</body>
</html>
