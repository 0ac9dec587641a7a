<%@ Page Language="C#" AutoEventWireup="true" CodeFile="ShowBeiAn.aspx.cs" Inherits="NetSafeSystem_ShowBeiAn" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>查看备案信息</title>
<script type="text/javascript">function refresh() { location.reload(); }</script></head>
<body>
<form id="form1" runat="server">
  <asp:ObjectDataSource ID="ods_beiAn" runat="server" TypeName="cylatro.Operation" SelectMethod="SearchIPYM">
    <SelectParameters><asp:QueryStringParameter Name="iID" QueryStringField="iID" Type="Int32" /></SelectParameters>
  </asp:ObjectDataSource>
  <asp:DetailsView ID="dv_beiAn" runat="server" DataSourceID="ods_beiAn" AutoGenerateRows="False" EmptyDataText="没有此备案信息">
    <Fields>
      <asp:BoundField DataField="iIP" HeaderText="IP" />
      <asp:BoundField DataField="iYuming" HeaderText="域名" />
      <asp:BoundField DataField="iLYuming" HeaderText="来源域名" />
      <asp:BoundField DataField="wsShouye" HeaderText="网站首页" />
      <asp:BoundField DataField="iCompany" HeaderText="主办单位" />
      <asp:BoundField DataField="baState" HeaderText="备案结果" />
      <asp:BoundField DataField="bState" HeaderText="备案状态" />
      <asp:BoundField DataField="wsState" HeaderText="网站状况" />
      <asp:BoundField DataField="iUpdateDate" HeaderText="修改时间" />
      <asp:BoundField DataField="iUpdateMessage" HeaderText="修改记录" />
    </Fields>
  </asp:DetailsView>
  <iframe src="BeiAnAdmin.aspx?frame=true&amp;iID=<%= Server.UrlEncode(Request.QueryString["iID"]) %>" width="100%" height="500" frameborder="0"></iframe>
</form>
</body>
</html>
