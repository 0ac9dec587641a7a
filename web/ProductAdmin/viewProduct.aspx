<%@ Page Language="C#" AutoEventWireup="true" CodeFile="viewProduct.aspx.cs" Inherits="ProductAdmin_viewProduct" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>产品信息</title></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" />
<asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
  <asp:HiddenField ID="HD_pID" runat="server" />
  <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="False">
    <Columns>
      <asp:BoundField DataField="pName" HeaderText="产品名称" />
      <asp:BoundField DataField="pType" HeaderText="类型" />
      <asp:BoundField DataField="pPrice" HeaderText="价格" />
      <asp:BoundField DataField="pPriceAllot" HeaderText="周期" />
      <asp:BoundField DataField="pRemarks" HeaderText="说明" />
      <asp:TemplateField HeaderText="配置">
        <ItemTemplate><%# Eval("cfID") is DBNull ? "" : loadConfig((int)Eval("cfID")) %><%# loadInfo(Eval("pType").ToString(), Eval("productID").ToString()) %></ItemTemplate>
      </asp:TemplateField>
    </Columns>
  </asp:GridView>
  <asp:GridView ID="GridViewRent" runat="server" AutoGenerateColumns="False">
    <Columns>
      <asp:BoundField DataField="pRoom" HeaderText="机房" />
      <asp:BoundField DataField="pTable" HeaderText="带宽" />
      <asp:BoundField DataField="pTableHeight" HeaderText="机位" />
      <asp:BoundField DataField="pIP" HeaderText="IP" />
    </Columns>
  </asp:GridView>
  <asp:GridView ID="GridViewT" runat="server" AutoGenerateColumns="False">
    <Columns>
      <asp:BoundField DataField="pRoom" HeaderText="机房" />
      <asp:BoundField DataField="pTable" HeaderText="带宽" />
      <asp:BoundField DataField="pTableHeight" HeaderText="机位" />
      <asp:BoundField DataField="pIP" HeaderText="IP" />
    </Columns>
  </asp:GridView>
  <asp:GridView ID="GridViewIP" runat="server" AutoGenerateColumns="False">
    <Columns>
      <asp:BoundField DataField="pRoom" HeaderText="机房" />
      <asp:BoundField DataField="pIP" HeaderText="IP个数" />
    </Columns>
  </asp:GridView>
  <asp:GridView ID="GridViewUserInfo" runat="server" AutoGenerateColumns="False">
    <Columns>
      <asp:BoundField DataField="aID" HeaderText="帐号" />
      <asp:BoundField DataField="aName" HeaderText="姓名" />
      <asp:BoundField DataField="uCompany" HeaderText="公司" />
      <asp:BoundField DataField="uMoney" HeaderText="余额" />
    </Columns>
  </asp:GridView>
  <p><asp:Button ID="Button1" runat="server" Text="购买" OnClick="Button1_Click" />
    <asp:Button ID="Button2" runat="server" Text="返回" OnClick="Button2_Click" /></p>
</ContentTemplate></asp:UpdatePanel>
</form>
</body>
</html>
