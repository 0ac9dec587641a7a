<%@ Page Language="C#" AutoEventWireup="true" CodeFile="Buy_OrderManage.aspx.cs" Inherits="Question_manage_Buy_OrderManage" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>购买</title></head>
<body>
</body>
</html>
