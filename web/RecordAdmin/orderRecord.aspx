<%@ Page Language="C#" AutoEventWireup="true" CodeFile="orderRecord.aspx.cs" Inherits="RecordAdmin_orderRecord" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>订单记录</title></head>
<body>
<form id="form1" runat="server">
  <asp:ScriptManager ID="ScriptManager1" runat="server" />
  <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
  <p><asp:DropDownList ID="ddl_searchType" runat="server">
      <asp:ListItem>查询方式</asp:ListItem><asp:ListItem>订单编号</asp:ListItem><asp:ListItem>服务器编号</asp:ListItem><asp:ListItem>客户帐号</asp:ListItem><asp:ListItem>下单人</asp:ListItem>
    </asp:DropDownList>
    <asp:TextBox ID="txt_searchValue" runat="server" />
    <asp:DropDownList ID="ddl_orderState" runat="server">
      <asp:ListItem>订单状态</asp:ListItem><asp:ListItem>待处理</asp:ListItem><asp:ListItem>已购买</asp:ListItem><asp:ListItem>已撤销</asp:ListItem>
    </asp:DropDownList>
    <asp:Button ID="btn_search" runat="server" Text="查询" OnClick="btn_search_Click" />
    <asp:Button ID="btn_quanxian" runat="server" Text="全部" OnClick="btn_quanxian_Click" /></p>
  <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="False" EmptyDataText="没有订单"
      OnPageIndexChanging="GridView1_PageIndexChanging" OnRowDataBound="GridView1_RowDataBound" OnSelectedIndexChanged="GridView1_SelectedIndexChanged"
      OnRowEditing="GridView1_RowEditing" OnRowCancelingEdit="GridView1_RowCancelingEdit">
    <Columns>
      <asp:BoundField DataField="orderNum" HeaderText="订单编号" ReadOnly="True" />
      <asp:BoundField DataField="productID" HeaderText="产品编号" ReadOnly="True" />
      <asp:BoundField DataField="sID" HeaderText="服务器编号" ReadOnly="True" />
      <asp:BoundField DataField="pType" HeaderText="产品类型" ReadOnly="True" />
      <asp:TemplateField HeaderText="客户帐号">
        <ItemTemplate><%# Eval("uID") %></ItemTemplate>
        <EditItemTemplate><asp:TextBox ID="txt_userId" runat="server" Text='<%# Eval("uID") %>' /></EditItemTemplate>
      </asp:TemplateField>
      <asp:BoundField DataField="oPrice" HeaderText="价格" ReadOnly="True" />
      <asp:TemplateField HeaderText="状态">
        <ItemTemplate><asp:Label ID="Label7" runat="server" Text='<%# Eval("orderState") %>' /></ItemTemplate>
      </asp:TemplateField>
      <asp:TemplateField HeaderText="交易价格">
        <ItemTemplate><%# Eval("tPrice") %></ItemTemplate>
        <EditItemTemplate><asp:TextBox ID="txt_zyPrice" runat="server" Text='<%# getTrue(Eval("tPrice")) ? Eval("tPrice") : Eval("oPrice") %>' /></EditItemTemplate>
      </asp:TemplateField>
      <asp:TemplateField HeaderText="期限">
        <ItemTemplate><%# Eval("sDate") %></ItemTemplate>
        <EditItemTemplate><asp:TextBox ID="txt_sDate" runat="server" Text='<%# Eval("sDate") %>' /></EditItemTemplate>
      </asp:TemplateField>
      <asp:BoundField DataField="aName" HeaderText="下单人" ReadOnly="True" />
      <asp:TemplateField HeaderText="交易">
        <ItemTemplate><asp:LinkButton ID="lbtn_edit" runat="server" CommandName="Edit" Text="编辑" /></ItemTemplate>
        <EditItemTemplate>
          <asp:LinkButton ID="lbtn_select" runat="server" CommandName="Select" Text="提交" />
          <asp:LinkButton ID="lbtn_cancel" runat="server" CommandName="Cancel" Text="取消" />
        </EditItemTemplate>
      </asp:TemplateField>
      <asp:HyperLinkField Text="撤销" DataNavigateUrlFields="orderID,sID" DataNavigateUrlFormatString="edit_order.aspx?orderID={0}&amp;sID={1}" />
    </Columns>
  </asp:GridView>
  <webdiyer:AspNetPager ID="AspNetPager1" runat="server" OnPageChanged="AspNetPager1_PageChanged" />
  </ContentTemplate></asp:UpdatePanel>
</form>
</body>
</html>
