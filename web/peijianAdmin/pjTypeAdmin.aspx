<%@ Page Language="C#" AutoEventWireup="true" CodeFile="pjTypeAdmin.aspx.cs" Inherits="peijianAdmin_pjTypeAdmin" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>配件型号管理</title></head>
<body>
<form id="form1" runat="server">
  <asp:ScriptManager ID="ScriptManager1" runat="server" />
  <asp:UpdatePanel ID="UpdatePanel2" runat="server"><ContentTemplate>
  <p>配件类型：<asp:DropDownList ID="ddl_pType" runat="server" />
    <asp:Button ID="btn_searchType" runat="server" Text="查询" OnClick="btn_searchType_Click" />
    <asp:Button ID="btn_quanxian" runat="server" Text="全部" OnClick="btn_quanxian_Click" /></p>
  <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="False" EmptyDataText="没有配件型号"
      OnRowDataBound="GridView1_RowDataBound" OnSelectedIndexChanged="GridView1_SelectedIndexChanged" OnRowDeleting="GridView1_RowDeleting">
    <Columns>
      <asp:BoundField DataField="pType" HeaderText="配件类型" />
      <asp:BoundField DataField="pXinghao" HeaderText="配件型号" />
      <asp:BoundField DataField="pDaxiao" HeaderText="容量" />
      <asp:BoundField DataField="aName" HeaderText="添加人" />
      <asp:BoundField DataField="pDate" HeaderText="添加时间" DataFormatString="{0:yyyy-MM-dd HH:mm}" />
      <asp:CommandField ShowSelectButton="True" SelectText="库存" />
      <asp:CommandField ShowDeleteButton="True" DeleteText="删除" />
    </Columns>
  </asp:GridView>
  <webdiyer:AspNetPager ID="AspNetPager1" runat="server" OnPageChanged="AspNetPager1_PageChanged" />
  </ContentTemplate></asp:UpdatePanel>
</form>
</body>
</html>
