<%@ Page Language="C#" AutoEventWireup="true" CodeFile="ServerLockShenhe.aspx.cs" Inherits="serverAdmin_ServerLockShenhe" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>服务器领取审核</title></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" />
<asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
  <p><asp:Button ID="btn_quanxian" runat="server" Text="全部" OnClick="btn_quanxian_Click" /></p>
  <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="False" OnRowCommand="GridView1_RowCommand" OnRowDataBound="GridView1_RowDataBound" OnPageIndexChanging="GridView1_PageIndexChanging">
    <Columns>
      <asp:BoundField DataField="sID" HeaderText="服务器编号" />
      <asp:BoundField DataField="oID" HeaderText="领取人帐号" />
      <asp:BoundField DataField="oName" HeaderText="领取人" />
      <asp:BoundField DataField="slDate" HeaderText="领取时间" />
      <asp:BoundField DataField="sState" HeaderText="服务器状态" />
      <asp:BoundField DataField="sLockState" HeaderText="领取状态" />
      <asp:TemplateField HeaderText="操作">
        <ItemTemplate>
          <asp:LinkButton ID="lbtn_xuanzhe" runat="server" CommandName="xuanzhe" CommandArgument='<%# Eval("sID") %>'>查看</asp:LinkButton>
          <asp:LinkButton ID="lbtn_shenhe" runat="server" CommandName="shenhe" CommandArgument='<%# Eval("sID") %>'>审核</asp:LinkButton>
        </ItemTemplate>
      </asp:TemplateField>
    </Columns>
  </asp:GridView>
  <webdiyer:AspNetPager ID="AspNetPager1" runat="server" OnPageChanged="AspNetPager1_PageChanged" />
</ContentTemplate></asp:UpdatePanel>
</form>
</body>
</html>
