<%@ Page Language="C#" AutoEventWireup="true" CodeFile="UsersCw.aspx.cs" Inherits="Question_UsersCw" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>财务记录</title></head>
<body>
<form id="form1" runat="server">
  <h3>财务记录</h3>
</form>
</body>
</html>
