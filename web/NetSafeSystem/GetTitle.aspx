<%@ Page Language="C#" AutoEventWireup="true" CodeFile="GetTitle.aspx.cs" Inherits="NetSafeSystem_GetTitle" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>网站标题</title></head>
<body>
<form id="form1" runat="server">
  <p>域名：<asp:TextBox ID="txtUrl" runat="server" />
    <asp:TextBox ID="txtDgurl" runat="server" TextMode="MultiLine" Rows="8" Columns="60" Visible="false" />
    <asp:Button ID="btnGetUrl" runat="server" Text="获取标题" OnClick="btnGetUrl_Click" />
    <asp:Button ID="btn_dg" runat="server" Text="多个添加" OnClick="btn_dg_Click" /></p>
  <p><asp:Label ID="lblTitle" runat="server" Text="标题：" /><asp:TextBox ID="txtTitle" runat="server" Columns="60" />
    <asp:Button ID="btnAddTitle" runat="server" Text="添加到数据库" OnClick="btnAddTitle_Click" />
    <asp:LinkButton ID="lbtn_delAll" runat="server" OnClick="lbtn_delAll_Click" OnClientClick="return confirm('确定清空全部标题？')">清空数据</asp:LinkButton></p>
  <asp:ObjectDataSource ID="ods_title" runat="server" TypeName="cylatro.Operation" SelectMethod="SearchTitleList" />
  <asp:GridView ID="gv_title" runat="server" DataSourceID="ods_title" AutoGenerateColumns="False" AllowPaging="True" PageSize="20" EnableViewState="False" EmptyDataText="没有保存的标题">
    <Columns>
      <asp:BoundField DataField="tUrl" HeaderText="网址" />
      <asp:BoundField DataField="tTitle" HeaderText="标题" />
      <asp:BoundField DataField="aID" HeaderText="操作人" />
      <asp:BoundField DataField="tDate" HeaderText="时间" />
      <asp:HyperLinkField Text="删除" HeaderText="操作" DataNavigateUrlFields="tID" DataNavigateUrlFormatString="deleteTitle.aspx?tID={0}" />
    </Columns>
  </asp:GridView>
</form>
</body>
</html>
