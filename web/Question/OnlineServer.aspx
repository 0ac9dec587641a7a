<%@ Page Language="C#" AutoEventWireup="true" CodeFile="OnlineServer.aspx.cs" Inherits="OnlineServer" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>反馈问题</title></head>
<body>
<form id="form1" runat="server">
  <div id="dataRow" runat="server"></div>
  <asp:GridView ID="dataList" runat="server" AutoGenerateColumns="False" OnRowDeleting="dataList_RowDeleting" EmptyDataText="没有反馈问题">
    <Columns>
      <asp:BoundField DataField="id" HeaderText="编号" />
      <asp:TemplateField HeaderText="标题"><ItemTemplate><a href='ShowFeedBack.aspx?id=<%# Eval("id") %>'><%# Eval("feedBack_title") %></a></ItemTemplate></asp:TemplateField>
      <asp:BoundField DataField="feedBack_type" HeaderText="类型" />
      <asp:BoundField DataField="sID" HeaderText="服务器" />
      <asp:BoundField DataField="aID" HeaderText="用户" />
      <asp:BoundField DataField="fbDate" HeaderText="时间" />
      <asp:TemplateField HeaderText="状态"><ItemTemplate><%# Eval("stat").ToString() == "1" ? "已处理" : "未处理" %></ItemTemplate></asp:TemplateField>
      <asp:CommandField ShowDeleteButton="True" DeleteText="删除" />
    </Columns>
  </asp:GridView>
</form>
</body>
</html>
