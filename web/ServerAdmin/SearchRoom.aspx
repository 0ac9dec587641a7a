<%@ Page Language="C#" AutoEventWireup="true" CodeFile="SearchRoom.aspx.cs" Inherits="ServerAdmin_SearchRoom" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>机房查询</title></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" />
<asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
  <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="False" OnRowDataBound="GridView1_RowDataBound" OnRowDeleting="GridView1_RowDeleting">
    <Columns>
      <asp:BoundField DataField="cRoom" HeaderText="机房" />
      <asp:TemplateField HeaderText="已用机柜" />
      <asp:TemplateField HeaderText="空闲机柜" />
      <asp:TemplateField HeaderText="使用服务器" />
      <asp:TemplateField HeaderText="空闲服务器" />
      <asp:CommandField ShowDeleteButton="True" DeleteText="删除" />
    </Columns>
  </asp:GridView>
  <webdiyer:AspNetPager ID="AspNetPager1" runat="server" OnPageChanged="AspNetPager1_PageChanged" />
</ContentTemplate></asp:UpdatePanel>
</form>
</body>
</html>
