<%@ Page Language="C#" AutoEventWireup="true" CodeFile="SearchIP.aspx.cs" Inherits="ipAdmin_SearchIP" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>IP查询</title></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" />
<asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
  <p>IP：<asp:TextBox ID="txt_Value" runat="server" />
    <asp:DropDownList ID="ddl_ipState" runat="server">
      <asp:ListItem>状态</asp:ListItem><asp:ListItem>未使用</asp:ListItem><asp:ListItem>已使用</asp:ListItem><asp:ListItem>禁用</asp:ListItem>
    </asp:DropDownList>
    <asp:DropDownList ID="ddl_cRoom" runat="server" />
    <asp:DropDownList ID="ddl_vlan" runat="server" />
    <asp:Button ID="btn_chaxun" runat="server" Text="查询" OnClick="btn_chaxun_Click" />
    <asp:Button ID="btn_quanxian" runat="server" Text="全部" OnClick="btn_quanxian_Click" /></p>
  <asp:GridView ID="gv_ip" runat="server" AutoGenerateColumns="False" EmptyDataText="没有符合条件的IP"
      OnRowDeleting="gv_ip_RowDeleting" OnPageIndexChanging="gv_ip_PageIndexChanging" OnSelectedIndexChanged="gv_ip_SelectedIndexChanged"
      OnRowDataBound="gv_ip_RowDataBound" OnRowCommand="gv_ip_RowCommand">
    <Columns>
      <asp:BoundField DataField="cRoom" HeaderText="机房" />
      <asp:BoundField DataField="ipVlan" HeaderText="VLAN" />
      <asp:BoundField DataField="ip" HeaderText="IP" />
      <asp:BoundField DataField="ipState" HeaderText="状态" />
      <asp:CommandField ShowSelectButton="True" SelectText="主机" />
      <asp:TemplateField HeaderText="更改">
        <ItemTemplate><asp:LinkButton ID="LinkButton1" runat="server" CommandName="genggai" CommandArgument='<%# Eval("ip") %>' /></ItemTemplate>
      </asp:TemplateField>
      <asp:CommandField ShowDeleteButton="True" DeleteText="删除" />
    </Columns>
  </asp:GridView>
  <webdiyer:AspNetPager ID="AspNetPager1" runat="server" OnPageChanged="AspNetPager1_PageChanged" />
</ContentTemplate></asp:UpdatePanel>
</form>
</body>
</html>
