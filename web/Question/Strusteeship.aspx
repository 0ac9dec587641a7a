<%@ Page Language="C#" AutoEventWireup="true" CodeFile="Strusteeship.aspx.cs" Inherits="Question_Strusteeship" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>托管</title></head>
<body>
<form id="form1" runat="server">
  <h3>托管</h3>
</form>
</body>
</html>
