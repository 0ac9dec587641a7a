<%@ Page Language="C#" AutoEventWireup="true" CodeFile="phUseCondition.aspx.cs" Inherits="peijianAdmin_phUseCondition" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>配件使用情况</title></head>
<body>
<form id="form1" runat="server">
  <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="False" EmptyDataText="没有服务器使用此配件"
      OnRowDataBound="GridView1_RowDataBound" OnSelectedIndexChanged="GridView1_SelectedIndexChanged">
    <Columns>
      <asp:BoundField DataField="cRoom" HeaderText="机房" />
      <asp:BoundField DataField="pType" HeaderText="配件类型" />
      <asp:BoundField DataField="pXinghao" HeaderText="配件型号" />
      <asp:BoundField DataField="sID" HeaderText="服务器编号" />
      <asp:BoundField DataField="cNum" HeaderText="数量" />
      <asp:CommandField ShowSelectButton="True" SelectText="详细" />
    </Columns>
  </asp:GridView>
  <webdiyer:AspNetPager ID="AspNetPager1" runat="server" OnPageChanged="AspNetPager1_PageChanged" />
</form>
</body>
</html>
