<%@ Page Language="C#" AutoEventWireup="true" CodeFile="TrustshipApply.aspx.cs" Inherits="ServerAdmin_TrustshipApply" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>托管申请处理</title></head>
<body>
<form id="form1" runat="server">
  <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="False" OnSelectedIndexChanged="GridView1_SelectedIndexChanged" OnRowDataBound="GridView1_RowDataBound">
    <Columns>
      <asp:BoundField DataField="sID" HeaderText="服务器编号" />
      <asp:BoundField DataField="uID" HeaderText="客户" />
      <asp:BoundField DataField="cRoom" HeaderText="机房" />
      <asp:BoundField DataField="cID" HeaderText="机柜" />
      <asp:BoundField DataField="mID" HeaderText="机位" />
      <asp:BoundField DataField="sDaikuan" HeaderText="带宽" />
      <asp:BoundField DataField="rUse" HeaderText="用途" />
      <asp:BoundField DataField="aName" HeaderText="申请人" />
      <asp:BoundField DataField="tState" HeaderText="状态" />
      <asp:BoundField DataField="tDate" HeaderText="申请时间" />
      <asp:CommandField ShowSelectButton="True" SelectText="配置" />
      <asp:HyperLinkField Text="拒绝" DataNavigateUrlFields="sID" DataNavigateUrlFormatString="Reason.aspx?sID={0}" />
    </Columns>
  </asp:GridView>
  <webdiyer:AspNetPager ID="AspNetPager1" runat="server" OnPageChanged="AspNetPager1_PageChanged" />
</form>
</body>
</html>
