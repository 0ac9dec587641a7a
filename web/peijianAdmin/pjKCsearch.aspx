<%@ Page Language="C#" AutoEventWireup="true" CodeFile="pjKCsearch.aspx.cs" Inherits="peijianAdmin_pjKCsearch" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>配件库存查询</title></head>
<body>
<form id="form1" runat="server">
  <p>机房：<asp:DropDownList ID="ddl_cRoom" runat="server" />
    类型：<asp:DropDownList ID="ddl_pType" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddl_pType_SelectedIndexChanged" />
    型号：<asp:DropDownList ID="ddl_pXinghao" runat="server" />
    <asp:Button ID="btn_chaxun" runat="server" Text="查询" OnClick="btn_chaxun_Click" />
    <asp:Button ID="btn_quanxian" runat="server" Text="全部" OnClick="btn_quanxian_Click" /></p>
  <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="False" EmptyDataText="没有配件库存"
      OnRowDataBound="GridView1_RowDataBound" OnSelectedIndexChanged="GridView1_SelectedIndexChanged">
    <Columns>
      <asp:BoundField DataField="cRoom" HeaderText="机房" />
      <asp:BoundField DataField="pType" HeaderText="配件类型" />
      <asp:BoundField DataField="pXinghao" HeaderText="配件型号" />
      <asp:BoundField DataField="pTotal" HeaderText="总数" />
      <asp:BoundField DataField="pNotUse" HeaderText="未使用" />
      <asp:BoundField DataField="pUse" HeaderText="已使用" />
      <asp:CommandField ShowSelectButton="True" SelectText="使用情况" />
    </Columns>
  </asp:GridView>
  <webdiyer:AspNetPager ID="AspNetPager1" runat="server" OnPageChanged="AspNetPager1_PageChanged" />
</form>
</body>
</html>
