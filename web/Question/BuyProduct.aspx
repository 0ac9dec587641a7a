<%@ Page Language="C#" AutoEventWireup="true" CodeFile="BuyProduct.aspx.cs" Inherits="Question_BuyProductExt" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>搜索产品</title></head>
<body>
<form id="form1" runat="server">
  <p><asp:CheckBox ID="cbox_type" runat="server" Text="机房" /> <asp:TextBox ID="txtType" runat="server" />
    <asp:CheckBox ID="cbox_dk" runat="server" Text="带宽" /> <asp:TextBox ID="txtDk" runat="server" />
    <asp:CheckBox ID="cbox_name" runat="server" Text="产品名" /> <asp:TextBox ID="txtName" runat="server" />
    <asp:Button ID="btnSearch" runat="server" Text="搜索" OnClick="btnSearch_Click" />
    <asp:Button ID="btnQx" runat="server" Text="取消" OnClick="btnQx_Click" /></p>
  <asp:ObjectDataSource ID="ods_product" runat="server" TypeName="cylatro.Operation" SelectMethod="SearchBuyProduct">
    <SelectParameters>
      <asp:SessionParameter Name="room" SessionField="bpType" Type="String" />
      <asp:SessionParameter Name="bandwidth" SessionField="bpDk" Type="String" />
      <asp:SessionParameter Name="name" SessionField="bpName" Type="String" />
    </SelectParameters>
  </asp:ObjectDataSource>
  <asp:GridView ID="gv_product" runat="server" DataSourceID="ods_product" AutoGenerateColumns="False" AllowPaging="True" PageSize="13" EmptyDataText="没有符合条件的产品">
    <Columns>
      <asp:HyperLinkField DataTextField="pName" HeaderText="产品" DataNavigateUrlFields="productID" DataNavigateUrlFormatString="ViewInfo.aspx?pID={0}" />
      <asp:BoundField DataField="pType" HeaderText="类型" />
      <asp:BoundField DataField="pRoom" HeaderText="机房" />
      <asp:BoundField DataField="pTable" HeaderText="带宽" />
      <asp:BoundField DataField="pIP" HeaderText="IP数" />
      <asp:BoundField DataField="pPrice" HeaderText="价格" />
      <asp:BoundField DataField="pPriceAllot" HeaderText="期限" />
    </Columns>
  </asp:GridView>
</form>
</body>
</html>
