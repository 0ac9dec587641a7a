<%@ Page Language="C#" AutoEventWireup="true" CodeFile="productList.aspx.cs" Inherits="ProductAdmin_productList" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>产品列表</title></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" />
<asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
  <asp:HiddenField ID="HD_pageIndex" runat="server" Value="0" />
  <asp:HiddenField ID="HD_pagesize" runat="server" Value="10" />
  <asp:HiddenField ID="HD_Count" runat="server" />
  <p><asp:DropDownList ID="DropDownList1" runat="server" AutoPostBack="True" OnSelectedIndexChanged="DropDownList1_SelectedIndexChanged">
      <asp:ListItem Value="">全部类型</asp:ListItem><asp:ListItem>租赁</asp:ListItem><asp:ListItem>托管</asp:ListItem><asp:ListItem>IP</asp:ListItem>
    </asp:DropDownList></p>
  <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="False" EmptyDataText="暂无产品">
    <Columns>
      <asp:HyperLinkField DataTextField="pName" HeaderText="产品名称" DataNavigateUrlFields="productID" DataNavigateUrlFormatString="viewProduct.aspx?pID={0}" />
      <asp:BoundField DataField="pType" HeaderText="类型" />
      <asp:BoundField DataField="pPrice" HeaderText="价格" />
      <asp:BoundField DataField="pPriceAllot" HeaderText="周期" />
      <asp:BoundField DataField="pRoom" HeaderText="机房" />
    </Columns>
  </asp:GridView>
  <p><asp:LinkButton ID="LB_FirstPage" runat="server" OnClick="LB_FirstPage_Click">首页</asp:LinkButton>
    <asp:LinkButton ID="LB_PreviousPage" runat="server" OnClick="LB_PreviousPage_Click">上一页</asp:LinkButton>
    <asp:LinkButton ID="LB_NextPage" runat="server" OnClick="LB_NextPage_Click">下一页</asp:LinkButton>
    <asp:LinkButton ID="LB_LastPage" runat="server" OnClick="LB_LastPage_Click">末页</asp:LinkButton></p>
</ContentTemplate></asp:UpdatePanel>
</form>
</body>
</html>
