<%@ Page Language="C#" AutoEventWireup="true" CodeFile="ConfigChange.aspx.cs" Inherits="ServerAdmin_ConfigChange" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>配置变更</title></head>
<body>
<form id="form1" runat="server">
  <p><a href="InsertPeizhi.aspx">添加、修改或删除标准配置</a></p>
  <asp:ObjectDataSource ID="ods_peizhi" runat="server" TypeName="cylatro.Operation" SelectMethod="SearchBZpeizhi" />
  <asp:GridView ID="gv_peizhi" runat="server" DataSourceID="ods_peizhi" AutoGenerateColumns="False" EmptyDataText="还没有标准配置">
    <Columns>
      <asp:BoundField DataField="bPeizhi" HeaderText="配置标准" />
      <asp:TemplateField HeaderText="机箱"><ItemTemplate><%# Eval("JXxh") %>(<%# Eval("JXsl") %>)</ItemTemplate></asp:TemplateField>
      <asp:TemplateField HeaderText="主板"><ItemTemplate><%# Eval("ZBxh") %>(<%# Eval("ZBsl") %>)</ItemTemplate></asp:TemplateField>
      <asp:TemplateField HeaderText="电源"><ItemTemplate><%# Eval("DYxh") %>(<%# Eval("DYsl") %>)</ItemTemplate></asp:TemplateField>
      <asp:TemplateField HeaderText="CPU"><ItemTemplate><%# Eval("CPUxh") %>(<%# Eval("CPUsl") %>)</ItemTemplate></asp:TemplateField>
      <asp:TemplateField HeaderText="CPU散热风扇"><ItemTemplate><%# Eval("FSxh") %>(<%# Eval("FSsl") %>)</ItemTemplate></asp:TemplateField>
      <asp:TemplateField HeaderText="内存"><ItemTemplate><%# Eval("NCxh") %>(<%# Eval("NCsl") %>)</ItemTemplate></asp:TemplateField>
      <asp:TemplateField HeaderText="硬盘"><ItemTemplate><%# Eval("YPxh") %>(<%# Eval("YPsl") %>)</ItemTemplate></asp:TemplateField>
      <asp:HyperLinkField Text="修改" NavigateUrl="InsertPeizhi.aspx" />
    </Columns>
  </asp:GridView>
</form>
</body>
</html>
