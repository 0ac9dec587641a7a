<%@ Page Language="C#" AutoEventWireup="true" CodeFile="StorageRecord.aspx.cs" Inherits="KuCunAdmin_StorageRecord" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>库存记录</title></head>
<body>
<form id="form1" runat="server">
  <h3>库存记录</h3>
</form>
</body>
</html>
