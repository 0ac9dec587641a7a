<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProductAdmin_list_ApProduct" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>追加产品</title></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" />
<asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
  <p><asp:Label ID="lblProName" runat="server" Text="产品名称：" /><asp:TextBox ID="txt_proName" runat="server" />
    <asp:Button ID="btn_fined" runat="server" Text="查询" OnClick="btn_fined_Click" />
    <asp:Button ID="btn_all" runat="server" Text="全部" OnClick="btn_all_Click" />
    <asp:LinkButton ID="lbl_Insert" runat="server" OnClientClick="location='../Question/ApendProduct.aspx';return false;">添加追加产品</asp:LinkButton></p>
  <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="False" EmptyDataText="暂无追加产品"
      OnRowDeleting="GridView1_RowDeleting" OnRowDataBound="GridView1_RowDataBound">
    <Columns>
      <asp:BoundField DataField="proApName" HeaderText="产品名称" />
      <asp:BoundField DataField="proApPrice" HeaderText="价格" />
      <asp:BoundField DataField="proApPrimePrice" HeaderText="原价" />
      <asp:BoundField DataField="proTlimit" HeaderText="期限" />
      <asp:TemplateField>
        <ItemTemplate><asp:LinkButton ID="lbtn_delete" runat="server" CommandName="Delete" OnClientClick="return confirm('确定删除？');">删除</asp:LinkButton></ItemTemplate>
      </asp:TemplateField>
    </Columns>
  </asp:GridView>
  <webdiyer:AspNetPager ID="AspNetPager1" runat="server" OnPageChanged="AspNetPager1_PageChanged" />
</ContentTemplate></asp:UpdatePanel>
</form>
</body>
</html>
