<%@ Page Language="C#" AutoEventWireup="true" CodeFile="Messages.aspx.cs" Inherits="Question_Messages" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>消息</title></head>
<body>
<form id="form1" runat="server">
  <h3>消息</h3>
</form>
</body>
</html>
