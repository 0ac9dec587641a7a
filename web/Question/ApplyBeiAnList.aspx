<%@ Page Language="C#" AutoEventWireup="true" CodeFile="ApplyBeiAnList.aspx.cs" Inherits="Question_ApplyBeiAnList" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>我的备案</title></head>
<body>
<form id="form1" runat="server">
  <asp:ObjectDataSource ID="ods_beian" runat="server" TypeName="cylatro.Operation" SelectMethod="SelectUserBeiAn">
    <SelectParameters><asp:SessionParameter Name="aID" SessionField="aID" Type="String" /></SelectParameters>
  </asp:ObjectDataSource>
  <asp:GridView ID="gv_beian" runat="server" DataSourceID="ods_beian" AutoGenerateColumns="False" EmptyDataText="您还没有备案申请">
    <Columns>
      <asp:BoundField DataField="iYuming" HeaderText="域名" />
      <asp:BoundField DataField="iIP" HeaderText="IP" />
      <asp:BoundField DataField="iLYuming" HeaderText="来源域名" />
      <asp:BoundField DataField="wsShouye" HeaderText="首页" />
      <asp:BoundField DataField="iCompany" HeaderText="主办单位" />
      <asp:BoundField DataField="bState" HeaderText="备案状态" />
      <asp:BoundField DataField="iDate" HeaderText="申请时间" />
    </Columns>
  </asp:GridView>
</form>
</body>
</html>
