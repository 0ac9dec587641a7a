<%@ Page Language="C#" AutoEventWireup="true" CodeFile="ServerRecord.aspx.cs" Inherits="SystemAdmin_ServerRecord" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>服务器记录</title></head>
<body>
<form id="form1" runat="server">
  <asp:ScriptManager ID="ScriptManager1" runat="server" />
  <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
  <p><asp:DropDownList ID="ddl_type" runat="server">
      <asp:ListItem>IP地址</asp:ListItem><asp:ListItem>MAC地址</asp:ListItem><asp:ListItem>服务器编号</asp:ListItem>
    </asp:DropDownList>
    <asp:TextBox ID="txt_value" runat="server" />
    <asp:Button ID="btn_search" runat="server" Text="查询" OnClick="btn_search_Click" />
    <asp:Button ID="btn_quanxian" runat="server" Text="全部" OnClick="btn_quanxian_Click" />
    共 <asp:Label ID="lbl_total" runat="server" /> 条</p>
  <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="False" EmptyDataText="没有服务器记录"
      OnRowDataBound="GridView1_RowDataBound" OnSelectedIndexChanged="GridView1_SelectedIndexChanged" OnRowDeleting="GridView1_RowDeleting">
    <Columns>
      <asp:BoundField DataField="sID" HeaderText="服务器编号" />
      <asp:BoundField DataField="sXingzhi" HeaderText="性质" />
      <asp:BoundField DataField="sPeizhi" HeaderText="配置" />
      <asp:BoundField DataField="sIP" HeaderText="IP地址" />
      <asp:BoundField DataField="sMac" HeaderText="MAC地址" />
      <asp:BoundField DataField="cRoom" HeaderText="机房" />
      <asp:BoundField DataField="cID" HeaderText="机柜" />
      <asp:BoundField DataField="mID" HeaderText="机位" />
      <asp:BoundField DataField="aName" HeaderText="操作人" />
      <asp:BoundField DataField="srDate" HeaderText="删除时间" DataFormatString="{0:yyyy-MM-dd HH:mm}" />
      <asp:CommandField ShowSelectButton="True" SelectText="详细" />
      <asp:CommandField ShowDeleteButton="True" DeleteText="删除" />
    </Columns>
  </asp:GridView>
  <webdiyer:AspNetPager ID="AspNetPager1" runat="server" OnPageChanged="AspNetPager1_PageChanged" />
  </ContentTemplate></asp:UpdatePanel>
</form>
</body>
</html>
