<%@ Control Language="C#" AutoEventWireup="true" CodeFile="myCustomer.ascx.cs" Inherits="UserControls_myCustomer" %>
<asp:GridView ID="gv_myCustomer" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="13"
  OnPageIndexChanging="gv_myCustomer_PageIndexChanging" OnRowDataBound="gv_myCustomer_RowDataBound" EmptyDataText="暂无客户">
  <Columns>
    <asp:BoundField DataField="aID" HeaderText="帐号" />
    <asp:BoundField DataField="aName" HeaderText="姓名" />
    <asp:BoundField DataField="uCompany" HeaderText="公司" />
    <asp:BoundField DataField="uTelephone" HeaderText="手机" />
    <asp:BoundField DataField="uEmail" HeaderText="邮箱" />
    <asp:BoundField DataField="aState" HeaderText="状态" />
    <asp:BoundField DataField="aDate" HeaderText="注册时间" />
  </Columns>
</asp:GridView>
