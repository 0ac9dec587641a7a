<%@ Page Language="C#" AutoEventWireup="true" CodeFile="SearchCabinet.aspx.cs" Inherits="cabinetAdmin_SearchCabinet" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>机柜查询</title></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" />
<asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
  <p><asp:DropDownList ID="ddl_cRoom" runat="server" AutoPostBack="True" OnSelectedIndexChanged="ddl_cRoom_SelectedIndexChanged" />
    <asp:DropDownList ID="ddl_cID" runat="server" />
    <asp:DropDownList ID="ddl_cState" runat="server">
      <asp:ListItem>状态</asp:ListItem><asp:ListItem>未使用</asp:ListItem><asp:ListItem>已使用</asp:ListItem>
    </asp:DropDownList>
    <asp:Button ID="btn_search" runat="server" Text="查询" OnClick="btn_search_Click" />
    <asp:Button ID="btn_QuanXian" runat="server" Text="全部" OnClick="btn_QuanXian_Click" />
    <asp:LinkButton ID="LinkButton1" runat="server" OnClick="LinkButton1_Click">机柜列表</asp:LinkButton></p>
  <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="False" EmptyDataText="没有符合条件的机柜"
      OnRowDeleting="GridView1_RowDeleting" OnSelectedIndexChanged="GridView1_SelectedIndexChanged" OnRowDataBound="GridView1_RowDataBound">
    <Columns>
      <asp:BoundField DataField="cRoom" HeaderText="机房" />
      <asp:BoundField DataField="cID" HeaderText="机柜" />
      <asp:BoundField DataField="mNum" HeaderText="机位数" />
      <asp:BoundField DataField="cState" HeaderText="状态" />
      <asp:CommandField ShowSelectButton="True" SelectText="详细" />
      <asp:CommandField ShowDeleteButton="True" DeleteText="删除" />
    </Columns>
  </asp:GridView>
  <webdiyer:AspNetPager ID="AspNetPager1" runat="server" OnPageChanged="AspNetPager1_PageChanged" />
</ContentTemplate></asp:UpdatePanel>
</form>
</body>
</html>
