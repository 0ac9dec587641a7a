<%@ Page Language="C#" AutoEventWireup="true" CodeFile="ServerReceive.aspx.cs" Inherits="ServerAdmin_ServerReceive" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>服务器领取</title></head>
<body>
<form id="form1" runat="server">
  <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="False" OnRowEditing="GridView1_RowEditing" OnRowDataBound="GridView1_RowDataBound">
    <Columns>
      <asp:TemplateField HeaderText="服务器编号">
        <ItemTemplate><asp:LinkButton ID="lbtn_sID" runat="server" CommandArgument='<%# Eval("sID") %>' OnClick="lbtn_sID_Click"><%# Eval("sID") %></asp:LinkButton></ItemTemplate>
      </asp:TemplateField>
      <asp:BoundField DataField="sPeizhi" HeaderText="配置" />
      <asp:BoundField DataField="cRoom" HeaderText="机房" />
      <asp:BoundField DataField="cID" HeaderText="机柜" />
      <asp:BoundField DataField="mID" HeaderText="机位" />
      <asp:BoundField DataField="sState" HeaderText="状态" />
      <asp:BoundField DataField="sRemark" HeaderText="备注" />
      <asp:CommandField ShowEditButton="True" EditText="领取" />
    </Columns>
  </asp:GridView>
  <webdiyer:AspNetPager ID="AspNetPager1" runat="server" OnPageChanged="AspNetPager1_PageChanged" />
</form>
</body>
</html>
