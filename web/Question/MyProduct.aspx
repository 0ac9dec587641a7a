<%@ Page Language="C#" AutoEventWireup="true" CodeFile="MyProduct.aspx.cs" Inherits="Question_MyProduct" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>我的产品</title></head>
<body>
<form id="form1" runat="server">
  <asp:ObjectDataSource ID="ods_product" runat="server" TypeName="cylatro.Operation" SelectMethod="SelectUserProducts">
    <SelectParameters><asp:SessionParameter Name="aID" SessionField="aID" Type="String" /></SelectParameters>
  </asp:ObjectDataSource>
  <asp:GridView ID="GridView1" runat="server" DataSourceID="ods_product" AutoGenerateColumns="False" OnRowDataBound="GridView1_RowDataBound" EmptyDataText="您还没有产品">
    <Columns>
      <asp:BoundField DataField="uProductID" HeaderText="编号" />
      <asp:BoundField DataField="pName" HeaderText="产品" />
      <asp:BoundField DataField="pType" HeaderText="类型" />
      <asp:BoundField DataField="sID" HeaderText="服务器" />
      <asp:BoundField DataField="uTradePrice" HeaderText="价格" />
      <asp:BoundField DataField="buyDate" HeaderText="购买时间" />
      <asp:BoundField DataField="expiryDay" HeaderText="到期时间" />
      <asp:TemplateField HeaderText="IP"><ItemTemplate><%# getState(Eval("pType").ToString(), Eval("state").ToString()) %></ItemTemplate></asp:TemplateField>
      <asp:BoundField DataField="state" HeaderText="状态" />
      <asp:TemplateField HeaderText="操作"><ItemTemplate><a id="a" runat="server" href='<%# "ConfigProduct.aspx?uProductID=" + Eval("uProductID") + "&sID=" + Server.UrlEncode(Eval("sID").ToString()) + "&pType=" + Server.UrlEncode(Eval("pType").ToString()) %>'>配置</a>
        <a href='<%# "../ProductAdmin/showReceivePro.aspx?uProductID=" + Eval("uProductID") %>'>续费</a> <a href='<%# "../ProductAdmin/Continuation.aspx?uProductID=" + Eval("uProductID") %>'>续费价格</a></ItemTemplate></asp:TemplateField>
    </Columns>
  </asp:GridView>
</form>
</body>
</html>
