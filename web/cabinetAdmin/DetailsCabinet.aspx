<%@ Page Language="C#" AutoEventWireup="true" CodeFile="DetailsCabinet.aspx.cs" Inherits="cabinetAdmin_DetailsCabinet" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>机柜详细</title></head>
<body>
<form id="form1" runat="server">
  <p><asp:Button ID="btn_quanxian" runat="server" Text="刷新" OnClick="btn_quanxian_Click" /></p>
  <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="False" EmptyDataText="此机柜没有机位"
      OnSelectedIndexChanged="GridView1_SelectedIndexChanged" OnRowDataBound="GridView1_RowDataBound">
    <Columns>
      <asp:BoundField DataField="mID" HeaderText="机位" />
      <asp:BoundField DataField="dcState" HeaderText="状态" />
      <asp:CommandField ShowSelectButton="True" SelectText="服务器" />
    </Columns>
  </asp:GridView>
  <webdiyer:AspNetPager ID="AspNetPager1" runat="server" OnPageChanged="AspNetPager1_PageChanged" />
</form>
</body>
</html>
