<%@ Page Language="C#" AutoEventWireup="true" CodeFile="Blank.aspx.cs" Inherits="Question_Blank" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
  <p>消息（发送者;接收者;内容）：<input type="text" name="p" /> <input type="submit" value="发送" /></p>
</form>
</body>
</html>
