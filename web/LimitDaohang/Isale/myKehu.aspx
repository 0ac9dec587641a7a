<%@ Page Language="C#" AutoEventWireup="true" CodeFile="myKehu.aspx.cs" Inherits="LimitDaohang_Isale_myKehu" %>
<%@ Register Src="~/UserControls/myCustomer.ascx" TagName="myCustomer" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>我的客户</title></head>
<body>
<form id="form1" runat="server">
  <p>客户注册链接：<input type="text" id="txt_registerUrl" runat="server" size="80" readonly="readonly" /></p>
  <uc:myCustomer ID="myCustomer1" runat="server" />
</form>
</body>
</html>
