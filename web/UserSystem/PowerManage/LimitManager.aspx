<%@ Page Language="C#" AutoEventWireup="true" CodeFile="limitManager.aspx.cs" Inherits="Question_LimitManager" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>权限管理</title></head>
<body>
<p>权限管理</p>
</body>
</html>
