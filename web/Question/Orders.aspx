<%@ Page Language="C#" AutoEventWireup="true" CodeFile="Orders.aspx.cs" Inherits="Question_Orders" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>我的订单</title></head>
<body>
<form id="form1" runat="server">
  <asp:ObjectDataSource ID="ods_order" runat="server" TypeName="cylatro.Operation" SelectMethod="SelectUserOrders">
    <SelectParameters><asp:SessionParameter Name="aID" SessionField="aID" Type="String" /></SelectParameters>
  </asp:ObjectDataSource>
  <asp:GridView ID="GridView1" runat="server" DataSourceID="ods_order" AutoGenerateColumns="False" OnRowDataBound="GridView1_RowDataBound" OnRowDeleting="GridView1_RowDeleting" OnRowCommand="GridView1_RowCommand" EmptyDataText="您还没有订单">
    <Columns>
      <asp:BoundField DataField="orderNum" HeaderText="订单号" />
      <asp:BoundField DataField="pType" HeaderText="类型" />
      <asp:BoundField DataField="pCfg" HeaderText="配置" />
      <asp:BoundField DataField="sID" HeaderText="服务器" />
      <asp:BoundField DataField="oPrice" HeaderText="价格" />
      <asp:BoundField DataField="orderState" HeaderText="状态" />
      <asp:BoundField DataField="orderDate" HeaderText="时间" />
      <asp:ButtonField CommandName="cancelOrder" Text="撤销" />
      <asp:ButtonField CommandName="deleteOrder" Text="删除" />
    </Columns>
  </asp:GridView>
</form>
</body>
</html>
