<%@ Page Language="C#" AutoEventWireup="true" CodeFile="SearchFinance.aspx.cs" Inherits="FinanceSystem_SearchFinance" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>财务查询</title></head>
<body>
<form id="form1" runat="server">
  <asp:ScriptManager ID="ScriptManager1" runat="server" />
  <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
  <p><asp:DropDownList ID="ddl_type" runat="server">
      <asp:ListItem>客户帐号</asp:ListItem><asp:ListItem>服务器编号</asp:ListItem><asp:ListItem>经办人</asp:ListItem><asp:ListItem>原因</asp:ListItem>
    </asp:DropDownList>
    <asp:TextBox ID="txt_value" runat="server" />
    <asp:DropDownList ID="ddl_fOperate" runat="server">
      <asp:ListItem>操作</asp:ListItem><asp:ListItem>入款</asp:ListItem><asp:ListItem>出款</asp:ListItem>
    </asp:DropDownList>
    <asp:DropDownList ID="ddl_fState" runat="server">
      <asp:ListItem>审核状态</asp:ListItem><asp:ListItem>未审核</asp:ListItem><asp:ListItem>已审核</asp:ListItem>
    </asp:DropDownList>
    <asp:Button ID="btn_chaxun" runat="server" Text="查询" OnClick="btn_chaxun_Click" />
    <asp:Button ID="btn_quanxian" runat="server" Text="全部" OnClick="btn_quanxian_Click" />
    <a href="AdminFinance.aspx">财务出入登记</a></p>
  <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="False" EmptyDataText="没有财务记录"
      OnSelectedIndexChanged="GridView1_SelectedIndexChanged" OnRowDataBound="GridView1_RowDataBound">
    <Columns>
      <asp:BoundField DataField="uID" HeaderText="客户" />
      <asp:BoundField DataField="fOperate" HeaderText="操作" />
      <asp:BoundField DataField="fMoney" HeaderText="金额" />
      <asp:BoundField DataField="fBalance" HeaderText="余额" />
      <asp:BoundField DataField="fReason" HeaderText="原因" />
      <asp:BoundField DataField="sID" HeaderText="服务器编号" />
      <asp:BoundField DataField="fOutDate" HeaderText="到期时间" />
      <asp:BoundField DataField="fMinMoney" HeaderText="最低消费" />
      <asp:BoundField DataField="aName" HeaderText="经办人" />
      <asp:BoundField DataField="fDate" HeaderText="时间" DataFormatString="{0:yyyy-MM-dd HH:mm}" />
      <asp:BoundField DataField="fState" HeaderText="审核状态" />
      <asp:CommandField ShowSelectButton="True" SelectText="审核" />
    </Columns>
  </asp:GridView>
  <webdiyer:AspNetPager ID="AspNetPager1" runat="server" OnPageChanged="AspNetPager1_PageChanged" />
  </ContentTemplate></asp:UpdatePanel>
</form>
</body>
</html>
