<%@ Page Language="C#" AutoEventWireup="true" CodeFile="ShowFeedBack.aspx.cs" Inherits="ShowFeedBack" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>反馈问题</title></head>
<body>
<form id="form1" runat="server">
  <asp:GridView ID="gridView" runat="server" AutoGenerateColumns="False" OnRowCommand="gridView_RowCommand" EmptyDataText="没有此反馈问题">
    <Columns>
      <asp:BoundField DataField="id" HeaderText="编号" />
      <asp:BoundField DataField="feedBack_title" HeaderText="标题" />
      <asp:BoundField DataField="feedBack_type" HeaderText="类型" />
      <asp:BoundField DataField="feedBack_info" HeaderText="内容" />
      <asp:BoundField DataField="sID" HeaderText="服务器" />
      <asp:BoundField DataField="aID" HeaderText="用户" />
      <asp:BoundField DataField="ip" HeaderText="IP" />
      <asp:BoundField DataField="fbDate" HeaderText="时间" />
      <asp:TemplateField HeaderText="状态"><ItemTemplate><%# Eval("stat").ToString() == "1" ? "已处理" : "未处理" %></ItemTemplate></asp:TemplateField>
      <asp:TemplateField HeaderText="操作">
        <ItemTemplate>
          <asp:Button ID="btn_stat" runat="server" Text="标记已处理" CommandName="stat" CommandArgument='<%# Eval("id") %>' OnCommand="btns_Command" />
          <asp:Button ID="btn_del" runat="server" Text="删除" CommandName="del" CommandArgument='<%# Eval("id") %>' OnCommand="btns_Command" OnClientClick="return confirm('确定删除此反馈？')" />
          <a href='upDateFk.aspx?id=<%# Eval("id") %>&title=<%# Server.UrlEncode(Eval("feedBack_title").ToString()) %>&type=<%# Server.UrlEncode(Eval("feedBack_type").ToString()) %>&content=<%# Server.UrlEncode(Eval("feedBack_info").ToString()) %>&users=<%# Server.UrlEncode(Eval("aID").ToString()) %>'>邮件回复</a>
        </ItemTemplate>
      </asp:TemplateField>
    </Columns>
  </asp:GridView>
  <a href="OnlineServer.aspx">返回</a>
</form>
</body>
</html>
