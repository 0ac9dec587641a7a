<%@ Page Language="C#" AutoEventWireup="true" CodeFile="TrustshipApply.aspx.cs" Inherits="ServerAdmin_TrustshipApply" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>托管申请</title></head>
<body>
<form id="form1" runat="server">
  <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="13" OnSelectedIndexChanged="GridView1_SelectedIndexChanged" OnPageIndexChanging="GridView1_PageIndexChanging" OnRowDataBound="GridView1_RowDataBound" EmptyDataText="没有托管申请">
    <Columns>
      <asp:BoundField DataField="sID" HeaderText="服务器" />
      <asp:BoundField DataField="uID" HeaderText="客户" />
      <asp:BoundField DataField="cRoom" HeaderText="机房" />
      <asp:BoundField DataField="cID" HeaderText="机柜" />
      <asp:BoundField DataField="mID" HeaderText="机位" />
      <asp:BoundField DataField="sDaikuan" HeaderText="带宽" />
      <asp:BoundField DataField="rUse" HeaderText="用途" />
      <asp:BoundField DataField="tDate" HeaderText="申请时间" />
      <asp:BoundField DataField="tState" HeaderText="状态" />
      <asp:CommandField ShowSelectButton="True" SelectText="配置" />
    </Columns>
  </asp:GridView>
</form>
</body>
</html>
