<%@ Page Language="C#" AutoEventWireup="true" CodeFile="ServerConfig.aspx.cs" Inherits="ServerAdmin_ServerConfig" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>服务器配置记录</title></head>
<body>
<form id="form1" runat="server">
  <asp:ObjectDataSource ID="ods_config" runat="server" TypeName="cylatro.Operation" SelectMethod="SearchServerConfig" />
  <asp:GridView ID="gv_config" runat="server" DataSourceID="ods_config" AutoGenerateColumns="False" AllowPaging="True" PageSize="13" EmptyDataText="还没有配置记录">
    <Columns>
      <asp:BoundField DataField="bPeizhi" HeaderText="配置标准" />
      <asp:BoundField DataField="basePeizhi" HeaderText="参照配置" />
      <asp:TemplateField HeaderText="机箱"><ItemTemplate><%# Eval("JXxh") %>(<%# Eval("JXsl") %>)</ItemTemplate></asp:TemplateField>
      <asp:TemplateField HeaderText="主板"><ItemTemplate><%# Eval("ZBxh") %>(<%# Eval("ZBsl") %>)</ItemTemplate></asp:TemplateField>
      <asp:TemplateField HeaderText="电源"><ItemTemplate><%# Eval("DYxh") %>(<%# Eval("DYsl") %>)</ItemTemplate></asp:TemplateField>
      <asp:TemplateField HeaderText="CPU"><ItemTemplate><%# Eval("CPUxh") %>(<%# Eval("CPUsl") %>)</ItemTemplate></asp:TemplateField>
      <asp:TemplateField HeaderText="CPU散热风扇"><ItemTemplate><%# Eval("FSxh") %>(<%# Eval("FSsl") %>)</ItemTemplate></asp:TemplateField>
      <asp:TemplateField HeaderText="内存"><ItemTemplate><%# Eval("NCxh") %>(<%# Eval("NCsl") %>)</ItemTemplate></asp:TemplateField>
      <asp:TemplateField HeaderText="硬盘"><ItemTemplate><%# Eval("YPxh") %>(<%# Eval("YPsl") %>)</ItemTemplate></asp:TemplateField>
      <asp:BoundField DataField="scDate" HeaderText="日期" />
    </Columns>
  </asp:GridView>
</form>
</body>
</html>
