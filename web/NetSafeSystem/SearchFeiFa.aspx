<%@ Page Language="C#" AutoEventWireup="true" CodeFile="SearchFeiFa.aspx.cs" Inherits="NetSafeSystem_SearchFeiFaExt" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>非法信息查询</title></head>
<body>
<form id="form1" runat="server">
  <p><asp:CheckBox ID="cBox_IP" runat="server" />
    <asp:DropDownList ID="ddl_search" runat="server">
      <asp:ListItem>IP</asp:ListItem><asp:ListItem>域名</asp:ListItem><asp:ListItem>Url</asp:ListItem><asp:ListItem>关键词</asp:ListItem>
    </asp:DropDownList>
    <asp:TextBox ID="txt_search" runat="server" />
    <asp:CheckBox ID="cBox_cResult" runat="server" Text="处理结果" />
    <asp:DropDownList ID="ddl_cResult" runat="server">
      <asp:ListItem>未处理</asp:ListItem><asp:ListItem>已处理</asp:ListItem>
    </asp:DropDownList>
    <asp:CheckBox ID="cBoxDate" runat="server" Text="添加日期" />
    <input type="text" id="sDate" runat="server" /> 至 <input type="text" id="eDate" runat="server" />
    <asp:HiddenField ID="hfSearch" runat="server" /><asp:HiddenField ID="hfResult" runat="server" /><asp:HiddenField ID="hfDate" runat="server" />
    <asp:Button ID="btn_search" runat="server" Text="查询" OnClick="btn_search_Click" />
    <asp:Button ID="btn_quanxian" runat="server" Text="清空" OnClick="btn_quanxian_Click" />
    <asp:LinkButton ID="lbtn_goto" runat="server" OnClick="lbtn_goto_Click">非法信息导入</asp:LinkButton>
    <a href="FeiFaAdmin.aspx">添加非法信息</a>
    <asp:LinkButton ID="lbtn_daochu" runat="server" OnClick="lbtn_daochu_Click">数据导出</asp:LinkButton></p>
  <asp:ObjectDataSource ID="ods_feiFa" runat="server" TypeName="cylatro.Operation" SelectMethod="SearchFeiFaList">
    <SelectParameters>
      <asp:SessionParameter Name="b_cIP" SessionField="b_cIP" Type="String" />
      <asp:SessionParameter Name="b_cResult" SessionField="b_cResult" Type="String" />
      <asp:SessionParameter Name="b_cDate" SessionField="b_cDate" Type="String" />
      <asp:SessionParameter Name="CsearchType" SessionField="CsearchType" Type="String" />
      <asp:SessionParameter Name="Csearch" SessionField="Csearch" Type="String" />
      <asp:SessionParameter Name="cResult" SessionField="cResult" Type="String" />
      <asp:SessionParameter Name="startDate" SessionField="startDate" Type="String" />
      <asp:SessionParameter Name="endDate" SessionField="endDate" Type="String" />
    </SelectParameters>
  </asp:ObjectDataSource>
  <asp:GridView ID="gv_feiFa" runat="server" DataSourceID="ods_feiFa" AutoGenerateColumns="False" AllowPaging="True" PageSize="20" EnableViewState="False" EmptyDataText="没有符合条件的非法信息">
    <Columns>
      <asp:BoundField DataField="cIP" HeaderText="IP" />
      <asp:BoundField DataField="cYuming" HeaderText="域名" />
      <asp:BoundField DataField="cUrl" HeaderText="Url" />
      <asp:BoundField DataField="cKeywords" HeaderText="关键词" />
      <asp:BoundField DataField="cRequest" HeaderText="处理要求" />
      <asp:BoundField DataField="cResult" HeaderText="处理结果" />
      <asp:BoundField DataField="cDate" HeaderText="添加时间" />
      <asp:TemplateField HeaderText="操作">
        <ItemTemplate>
          <a href='FeiFaAdmin.aspx?cID=<%# Eval("cID") %>'>修改</a>
          <a href='deleteFeiFa.aspx?cID=<%# Eval("cID") %>&amp;cUrl=<%# Server.UrlEncode(Eval("cUrl").ToString()) %>' onclick="return confirm('确定删除此非法信息？')">删除</a>
        </ItemTemplate>
      </asp:TemplateField>
    </Columns>
  </asp:GridView>
</form>
</body>
</html>
