<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProductAdmin_showApProduct" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>追加产品</title></head>
<body>
<form id="form1" runat="server">
<p>产品名称：<asp:Label ID="lbl_pName" runat="server" /></p>
<p>价格：<asp:Label ID="lbl_pPrice" runat="server" /></p>
<p>原价：<asp:Label ID="lbl_pPrimePrice" runat="server" /></p>
<p>期限：<asp:Label ID="lbl_pTime" runat="server" /></p>
</form>
</body>
</html>
