<%@ Page Language="C#" AutoEventWireup="true" CodeFile="UserProductManage.aspx.cs" Inherits="ProductAdmin_UserProductManage" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>客户产品</title></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" />
<asp:UpdatePanel ID="UpdatePanel2" runat="server"><ContentTemplate>
  <p><asp:DropDownList ID="DropDownList1" runat="server">
      <asp:ListItem>客户</asp:ListItem><asp:ListItem>产品编号</asp:ListItem><asp:ListItem>服务器</asp:ListItem><asp:ListItem>产品名称</asp:ListItem><asp:ListItem>产品类型</asp:ListItem>
    </asp:DropDownList>
    <asp:TextBox ID="TextBox2" runat="server" />
    <asp:Button ID="Button1" runat="server" Text="查询" OnClick="Button1_Click" />
    <asp:Button ID="Button2" runat="server" Text="全部" OnClick="Button2_Click" /></p>
</ContentTemplate></asp:UpdatePanel>
<asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
  <asp:GridView ID="GridViewP" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="13" EmptyDataText="暂无客户产品"
      OnRowDeleting="GridViewP_RowDeleting" OnRowDataBound="GridViewP_RowDataBound1" OnPageIndexChanging="GridViewP_PageIndexChanging">
    <Columns>
      <asp:BoundField DataField="uProductID" HeaderText="编号" />
      <asp:BoundField DataField="pName" HeaderText="产品名称" />
      <asp:BoundField DataField="uName" HeaderText="客户" />
      <asp:BoundField DataField="pRoom" HeaderText="机房" />
      <asp:BoundField DataField="pType" HeaderText="类型" />
      <asp:BoundField DataField="uTradePrice" HeaderText="价格" />
      <asp:BoundField DataField="buyDate" HeaderText="购买日期" DataFormatString="{0:yyyy-MM-dd}" />
      <asp:BoundField DataField="state" HeaderText="状态" />
      <asp:TemplateField HeaderText="到期日/客户帐号">
        <ItemTemplate><asp:Label ID="Label1" runat="server" Text='<%# Eval("expiryDay", "{0:yyyy-MM-dd}") %>' /> <asp:Label ID="lbl_kehu" runat="server" Text='<%# Eval("aID") %>' /></ItemTemplate>
      </asp:TemplateField>
      <asp:TemplateField HeaderText="服务器">
        <ItemTemplate><asp:LinkButton ID="lbtn_sID" runat="server" OnClick="lbtn_sID_Click" CommandArgument='<%# Eval("sID") %>' Text='<%# Eval("sID") %>' /></ItemTemplate>
      </asp:TemplateField>
      <asp:TemplateField>
        <ItemTemplate><asp:LinkButton ID="LinkButton1" runat="server" CommandName="Delete" OnClientClick="return confirm('确定回收此产品？');">回收</asp:LinkButton></ItemTemplate>
      </asp:TemplateField>
    </Columns>
  </asp:GridView>
</ContentTemplate></asp:UpdatePanel>
</form>
</body>
</html>
