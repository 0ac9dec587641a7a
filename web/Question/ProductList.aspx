<%@ Page Language="C#" AutoEventWireup="true" CodeFile="ProductList.aspx.cs" Inherits="Question_ProductList" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>产品列表</title></head>
<body>
<form id="form1" runat="server">
  <asp:GridView ID="GridViewIP" runat="server" AutoGenerateColumns="False" EmptyDataText="没有IP产品">
    <Columns>
      <asp:HyperLinkField DataTextField="pName" HeaderText="产品" DataNavigateUrlFields="productID" DataNavigateUrlFormatString="ViewInfo.aspx?pID={0}" />
      <asp:BoundField DataField="pIP" HeaderText="IP数" />
      <asp:BoundField DataField="pPrice" HeaderText="价格" />
      <asp:BoundField DataField="pPriceAllot" HeaderText="期限" />
      <asp:BoundField DataField="pRoom" HeaderText="机房" />
      <asp:BoundField DataField="pRemarks" HeaderText="说明" />
    </Columns>
  </asp:GridView>
</form>
</body>
</html>
