<%@ Page Language="C#" AutoEventWireup="true" CodeFile="ViewInfoHelp.aspx.cs" Inherits="Question_ViewInfoHelp" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>代客户购买</title></head>
<body>
<form id="form1" runat="server">
  <asp:ScriptManager ID="ScriptManager1" runat="server" />
  <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
  <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="False" OnDataBound="GridView1_DataBound">
    <Columns>
      <asp:TemplateField HeaderText="价格"><ItemTemplate>价格：<asp:Label ID="Label13" runat="server" Text='<%# Eval("pPrice") %>' /> <asp:LinkButton ID="LinkButtonBuy" runat="server" CommandName="buy" CommandArgument='<%# Eval("productID") %>' OnCommand="LinkButtonBuy_Command">购买</asp:LinkButton> <asp:LinkButton ID="LinkButtonOrder" runat="server" CommandName="Orderbuy" CommandArgument='<%# Eval("productID") %>' OnCommand="LinkButtonBuy_Command">预定</asp:LinkButton></ItemTemplate></asp:TemplateField>
      <asp:BoundField DataField="pName" HeaderText="产品" />
      <asp:BoundField DataField="pType" HeaderText="类型" />
      <asp:BoundField DataField="pCfg" HeaderText="配置" />
      <asp:BoundField DataField="pRoom" HeaderText="机房" />
      <asp:BoundField DataField="pTable" HeaderText="带宽" />
      <asp:BoundField DataField="pIP" HeaderText="IP数" />
      <asp:BoundField DataField="pPriceAllot" HeaderText="期限" />
      <asp:TemplateField HeaderText="库存"><ItemTemplate><%# leaveProduct(Eval("productID").ToString()) %></ItemTemplate></asp:TemplateField>
      <asp:BoundField DataField="pRemarks" HeaderText="说明" />
    </Columns>
  </asp:GridView>
  </ContentTemplate></asp:UpdatePanel>
</form>
</body>
</html>
