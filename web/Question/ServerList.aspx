<%@ Page Language="C#" AutoEventWireup="true" CodeFile="ServerList.aspx.cs" Inherits="ServerList" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>服务器IP</title></head>
<body>
<form id="form1" runat="server">
  <asp:ObjectDataSource ID="ods_ip" runat="server" TypeName="cylatro.Operation" SelectMethod="selectUserServerIP">
    <SelectParameters><asp:SessionParameter Name="aID" SessionField="aID" Type="String" /></SelectParameters>
  </asp:ObjectDataSource>
  <asp:GridView ID="gv_ip" runat="server" DataSourceID="ods_ip" AutoGenerateColumns="False" EmptyDataText="您的服务器还没有IP">
    <Columns>
      <asp:BoundField DataField="sID" HeaderText="服务器" />
      <asp:BoundField DataField="sIP" HeaderText="IP" />
      <asp:BoundField DataField="siDate" HeaderText="配置时间" />
    </Columns>
  </asp:GridView>
</form>
</body>
</html>
