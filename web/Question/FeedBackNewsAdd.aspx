<%@ Page Language="C#" AutoEventWireup="true" CodeFile="FeedBackNewsAdd.aspx.cs" Inherits="_Default" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>提交反馈问题</title></head>
<body>
<form method="post" action="../AddFeedBack.aspx">
  <input type="hidden" name="sID" value="<%= getSID() %>" />
  <p>标题：<input type="text" name="feedBack_title" /></p>
  <p>类型：<input type="text" name="feedBack_type" /></p>
  <p>内容：<textarea name="feedBack_info" rows="6" cols="50"></textarea></p>
  <p><input type="submit" value="提交" /></p>
</form>
</body>
</html>
