<%@ Page Language="C#" AutoEventWireup="true" CodeFile="SearchProduct.aspx.cs" Inherits="ServerAdmin_ProductAdmin_SearchProduct" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>产品查询</title></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" />
<asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
  <p><asp:DropDownList ID="ddl_type" runat="server">
      <asp:ListItem>产品名称</asp:ListItem><asp:ListItem>产品编号</asp:ListItem><asp:ListItem>产品备注</asp:ListItem>
    </asp:DropDownList>
    <asp:TextBox ID="txt_value" runat="server" />
    <asp:DropDownList ID="ddl_fOperate" runat="server">
      <asp:ListItem>产品类型</asp:ListItem><asp:ListItem>租赁</asp:ListItem><asp:ListItem>托管</asp:ListItem><asp:ListItem>IP</asp:ListItem><asp:ListItem>域名</asp:ListItem>
    </asp:DropDownList>
    <asp:DropDownList ID="ddl_sPeizhi" runat="server" />
    <asp:DropDownList ID="ddl_cRoom" runat="server" />
    <asp:DropDownList ID="ddl_pState" runat="server">
      <asp:ListItem>产品状态</asp:ListItem><asp:ListItem>上架</asp:ListItem><asp:ListItem>下架</asp:ListItem>
    </asp:DropDownList>
    <asp:Button ID="btn_chaxun" runat="server" Text="查询" OnClick="btn_chaxun_Click" />
    <asp:Button ID="btn_quanxian" runat="server" Text="全部" OnClick="btn_quanxian_Click" />
    <a href="InsertProduct.aspx">添加产品</a></p>
  <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="False" EmptyDataText="没有符合条件的产品"
      OnRowDataBound="GridView1_RowDataBound" OnRowDeleting="GridView1_RowDeleting" OnSelectedIndexChanged="GridView1_SelectedIndexChanged">
    <Columns>
      <asp:BoundField DataField="productID" HeaderText="编号" />
      <asp:HyperLinkField DataTextField="pName" HeaderText="产品名称" DataNavigateUrlFields="productID" DataNavigateUrlFormatString="showProductDetails.aspx?pID={0}" />
      <asp:BoundField DataField="pPrice" HeaderText="价格" />
      <asp:BoundField DataField="pPriceAllot" HeaderText="周期" />
      <asp:BoundField DataField="pType" HeaderText="类型" />
      <asp:BoundField DataField="pCfg" HeaderText="配置" />
      <asp:BoundField DataField="pRoom" HeaderText="机房" />
      <asp:BoundField DataField="pTable" HeaderText="带宽" />
      <asp:BoundField DataField="pIP" HeaderText="IP" />
      <asp:BoundField DataField="pDomainName" HeaderText="域名" />
      <asp:TemplateField HeaderText="库存" />
      <asp:BoundField DataField="pState" HeaderText="状态" DataFormatString="已{0}" />
      <asp:TemplateField HeaderText="操作">
        <ItemTemplate>
          <asp:LinkButton ID="lbtn_updateState" runat="server" OnClick="lbtn_updateState_Click" CommandArgument='<%# Eval("productID") %>' />
          <asp:LinkButton ID="lbtn_delete" runat="server" CommandName="Delete" OnClientClick="return confirm('确定删除此产品？');">删除</asp:LinkButton>
        </ItemTemplate>
      </asp:TemplateField>
    </Columns>
  </asp:GridView>
  <webdiyer:AspNetPager ID="AspNetPager1" runat="server" OnPageChanged="AspNetPager1_PageChanged" />
</ContentTemplate></asp:UpdatePanel>
</form>
</body>
</html>
