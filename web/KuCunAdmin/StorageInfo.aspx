<%@ Page Language="C#" AutoEventWireup="true" CodeFile="StorageInfo.aspx.cs" Inherits="KuCunAdmin_StorageInfo" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>库存信息</title></head>
<body>
<form id="form1" runat="server">
  <h3>库存信息</h3>
</form>
</body>
</html>
