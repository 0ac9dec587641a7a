<%@ Page Language="C#" AutoEventWireup="true" CodeFile="CustomerUserInfo.aspx.cs" Inherits="LimitDaohang_Customer_CustomerUserInfo" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>用户信息</title></head>
<body>
<ul>
  <li><a href="../../UserSystem/changePwd.aspx">修改密码</a></li>
  <li><a href="../../Question/uw_manage.aspx">用户资料</a></li>
</ul>
</body>
</html>
