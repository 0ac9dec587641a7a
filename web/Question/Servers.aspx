<%@ Page Language="C#" AutoEventWireup="true" CodeFile="Servers.aspx.cs" Inherits="Servers" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>我的服务器</title></head>
<body>
<form id="form1" runat="server">
  <asp:ObjectDataSource ID="ods_server" runat="server" TypeName="cylatro.Operation" SelectMethod="SelectServerByUserID">
    <SelectParameters><asp:SessionParameter Name="aID" SessionField="aID" Type="String" /></SelectParameters>
  </asp:ObjectDataSource>
  <asp:GridView ID="gv_server" runat="server" DataSourceID="ods_server" AutoGenerateColumns="False" EmptyDataText="您还没有服务器">
    <Columns>
      <asp:BoundField DataField="sID" HeaderText="服务器" />
      <asp:BoundField DataField="sXingzhi" HeaderText="性质" />
      <asp:BoundField DataField="sPeizhi" HeaderText="配置" />
      <asp:BoundField DataField="cRoom" HeaderText="机房" />
      <asp:BoundField DataField="cID" HeaderText="机柜" />
      <asp:BoundField DataField="mID" HeaderText="机位" />
      <asp:BoundField DataField="sDaikuan" HeaderText="带宽" />
      <asp:BoundField DataField="sState" HeaderText="状态" />
      <asp:HyperLinkField Text="提交问题" DataNavigateUrlFields="sID" DataNavigateUrlFormatString="FeedBackNewsAdd.aspx?sID={0}" />
    </Columns>
  </asp:GridView>
</form>
</body>
</html>
