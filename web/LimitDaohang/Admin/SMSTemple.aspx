<%@ Page Language="C#" AutoEventWireup="true" Inherits="LimitDaohang_Admin_SMSTemple" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>短信模板</title></head>
<body>
<form id="form1" runat="server">
</form>
</body>
</html>
