<%@ Page Language="C#" AutoEventWireup="true" CodeFile="myApply.aspx.cs" Inherits="ServerAdmin_myApply" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>我的托管申请</title></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" />
<asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
  <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="False" DataKeyNames="sID" OnSelectedIndexChanged="GridView1_SelectedIndexChanged" OnPageIndexChanging="GridView1_PageIndexChanging" OnRowDataBound="GridView1_RowDataBound" OnRowDeleting="GridView1_RowDeleting">
    <Columns>
      <asp:BoundField DataField="sID" HeaderText="服务器编号" />
      <asp:BoundField DataField="uID" HeaderText="客户" />
      <asp:BoundField DataField="cRoom" HeaderText="机房" />
      <asp:BoundField DataField="cID" HeaderText="机柜" />
      <asp:BoundField DataField="mID" HeaderText="机位" />
      <asp:BoundField DataField="rUse" HeaderText="用途" />
      <asp:BoundField DataField="tDate" HeaderText="申请时间" />
      <asp:BoundField DataField="tState" HeaderText="审核状态" />
      <asp:BoundField DataField="pState" HeaderText="流程状态" />
      <asp:HyperLinkField Text="详细" DataNavigateUrlFields="sID" DataNavigateUrlFormatString="showMyApplyDetails.aspx?sID={0}" />
      <asp:CommandField ShowSelectButton="True" SelectText="配置" />
      <asp:TemplateField HeaderText="确认">
        <ItemTemplate><asp:LinkButton ID="LinkButton1" runat="server" CommandArgument='<%# Eval("sID") %>' OnClick="LinkButton1_Click">确认</asp:LinkButton></ItemTemplate>
      </asp:TemplateField>
      <asp:CommandField ShowDeleteButton="True" DeleteText="终止" />
    </Columns>
  </asp:GridView>
  <webdiyer:AspNetPager ID="AspNetPager1" runat="server" OnPageChanged="AspNetPager1_PageChanged" />
</ContentTemplate></asp:UpdatePanel>
</form>
</body>
</html>
