<%@ Page Language="C#" AutoEventWireup="true" CodeFile="pjKCRecord.aspx.cs" Inherits="peijianAdmin_pjKCRecord" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>配件入出库记录</title></head>
<body>
<form id="form1" runat="server">
  <p>机房：<asp:DropDownList ID="ddl_cRoom" runat="server" />
    类型：<asp:DropDownList ID="ddl_pType" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddl_pType_SelectedIndexChanged" />
    型号：<asp:DropDownList ID="ddl_pXinghao" runat="server" />
    <asp:DropDownList ID="ddl_pCaozuo" runat="server"><asp:ListItem>操作</asp:ListItem><asp:ListItem>入库</asp:ListItem><asp:ListItem>出库</asp:ListItem></asp:DropDownList>
    <asp:Button ID="btn_chaxun" runat="server" Text="查询" OnClick="btn_chaxun_Click1" />
    <asp:Button ID="btn_quanxian" runat="server" Text="全部" OnClick="btn_quanxian_Click" /></p>
  <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="False" EmptyDataText="没有入出库记录" OnRowDataBound="GridView1_RowDataBound">
    <Columns>
      <asp:BoundField DataField="cRoom" HeaderText="机房" />
      <asp:BoundField DataField="pType" HeaderText="配件类型" />
      <asp:BoundField DataField="pXinghao" HeaderText="配件型号" />
      <asp:BoundField DataField="pCaozuo" HeaderText="操作" />
      <asp:BoundField DataField="pNum" HeaderText="数量" />
      <asp:BoundField DataField="pReason" HeaderText="原因" />
      <asp:BoundField DataField="aName" HeaderText="操作人" />
      <asp:BoundField DataField="pDate" HeaderText="时间" DataFormatString="{0:yyyy-MM-dd HH:mm}" />
    </Columns>
  </asp:GridView>
  <webdiyer:AspNetPager ID="AspNetPager1" runat="server" OnPageChanged="AspNetPager1_PageChanged" />
</form>
</body>
</html>
