<%@ Page Language="C#" AutoEventWireup="true" CodeFile="Continuation.aspx.cs" Inherits="ProductAdmin_Continuation" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>产品续费价格</title>
<script type="text/javascript">
// The price of the days typed, at the daily price the page gives.
function changValue(box, priceDay) {
  document.getElementById("total").innerHTML = (parseInt(box.value, 10) || 0) * priceDay;
}
</script>
</head>
<body>
<form id="form1" runat="server">
<p>计费周期：<asp:Label ID="LabelpPriceAllot" runat="server" /></p>
<p>到期日：<asp:Label ID="LabelExpiryDay" runat="server" /></p>
<p>价格：<asp:Label ID="LabelPrice" runat="server" /></p>
<p>续租时长：<asp:TextBox ID="TextBoxDate" runat="server" /> 费用：<span id="total"></span></p>
</form>
</body>
</html>
