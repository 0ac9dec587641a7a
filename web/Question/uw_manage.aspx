<%@ Page Language="C#" AutoEventWireup="true" CodeFile="uw_manage.aspx.cs" Inherits="Question_uw_manage" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>用户资料</title></head>
<body>
<form id="form1" runat="server">
  <h3>用户资料</h3>
</form>
</body>
</html>
