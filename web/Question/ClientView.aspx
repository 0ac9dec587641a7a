<%@ Page Language="C#" AutoEventWireup="true" CodeFile="ClientView.aspx.cs" Inherits="ClientView" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>反馈问题</title></head>
<body>
  <asp:GridView ID="gridView" runat="server" AutoGenerateColumns="False" OnDataBinding="gridView_DataBinding" EmptyDataText="没有此反馈问题">
    <Columns>
      <asp:BoundField DataField="feedBack_title" HeaderText="标题" />
      <asp:BoundField DataField="feedBack_type" HeaderText="类型" />
      <asp:BoundField DataField="feedBack_info" HeaderText="内容" />
      <asp:BoundField DataField="sID" HeaderText="服务器" />
      <asp:BoundField DataField="fbDate" HeaderText="时间" />
      <asp:TemplateField HeaderText="状态"><ItemTemplate><%# Eval("stat").ToString() == "1" ? "已处理" : "未处理" %></ItemTemplate></asp:TemplateField>
      <asp:TemplateField HeaderText="回复"><ItemTemplate><%# CountMsg() %></ItemTemplate></asp:TemplateField>
    </Columns>
  </asp:GridView>
  <a href="Client.aspx">返回</a>
</body>
</html>
