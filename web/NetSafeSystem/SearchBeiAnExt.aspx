<%@ Page Language="C#" AutoEventWireup="true" CodeFile="SearchBeiAnExt.aspx.cs" Inherits="NetSafeSystem_SearchBeiAnExt" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>备案信息查询</title></head>
<body>
<form id="form1" runat="server">
  <p><asp:DropDownList ID="ddl_search" runat="server">
      <asp:ListItem>不限</asp:ListItem><asp:ListItem>IP</asp:ListItem><asp:ListItem>域名</asp:ListItem><asp:ListItem>主办单位</asp:ListItem><asp:ListItem>备案结果</asp:ListItem>
    </asp:DropDownList>
    <asp:TextBox ID="txt_search" runat="server" />
    <asp:DropDownList ID="ddl_bState" runat="server">
      <asp:ListItem>备案状态</asp:ListItem><asp:ListItem>已备案</asp:ListItem><asp:ListItem>未备案</asp:ListItem>
    </asp:DropDownList>
    <asp:DropDownList ID="ddl_wsState" runat="server">
      <asp:ListItem>网站状态</asp:ListItem><asp:ListItem>正常</asp:ListItem><asp:ListItem>关闭</asp:ListItem>
    </asp:DropDownList>
    添加日期：<input type="text" id="sDate" runat="server" /> 至 <input type="text" id="eDate" runat="server" />
    <input type="submit" name="btn_search" value="查询" />
    <asp:Button ID="btn_quanxian" runat="server" Text="清空" OnClick="btn_quanxian_Click" />
    <asp:LinkButton ID="lbtn_goto" runat="server" OnClick="lbtn_goto_Click">备案信息导入</asp:LinkButton>
    <a href="BeiAnAdmin.aspx">添加备案信息</a>
    <asp:LinkButton ID="lbtn_daochu" runat="server" OnClick="lbtn_daochu_Click">数据导出</asp:LinkButton></p>
  <asp:ObjectDataSource ID="ods_beiAn" runat="server" TypeName="cylatro.Operation" SelectMethod="SearchBeiAnList">
    <SelectParameters>
      <asp:ControlParameter Name="searchType" ControlID="ddl_search" PropertyName="Text" Type="String" />
      <asp:ControlParameter Name="search" ControlID="txt_search" PropertyName="Text" Type="String" />
      <asp:ControlParameter Name="bState" ControlID="ddl_bState" PropertyName="Text" Type="String" />
      <asp:ControlParameter Name="wsState" ControlID="ddl_wsState" PropertyName="Text" Type="String" />
      <asp:ControlParameter Name="sDate" ControlID="sDate" PropertyName="Value" Type="String" />
      <asp:ControlParameter Name="eDate" ControlID="eDate" PropertyName="Value" Type="String" />
    </SelectParameters>
  </asp:ObjectDataSource>
  <asp:GridView ID="gv_beiAn" runat="server" DataSourceID="ods_beiAn" AutoGenerateColumns="False" AllowPaging="True" PageSize="20" EnableViewState="False" EmptyDataText="没有符合条件的备案信息">
    <Columns>
      <asp:BoundField DataField="iIP" HeaderText="IP" />
      <asp:HyperLinkField DataTextField="iYuming" HeaderText="域名" DataNavigateUrlFields="iID" DataNavigateUrlFormatString="baDetails.aspx?iID={0}" />
      <asp:BoundField DataField="iCompany" HeaderText="主办单位" />
      <asp:BoundField DataField="baState" HeaderText="备案结果" />
      <asp:BoundField DataField="bState" HeaderText="备案状态" />
      <asp:BoundField DataField="wsState" HeaderText="网站状况" />
      <asp:BoundField DataField="iDate" HeaderText="添加时间" />
      <asp:TemplateField HeaderText="操作">
        <ItemTemplate>
          <a href='ShowBeiAn.aspx?iID=<%# Eval("iID") %>'>查看</a>
          <a href='BeiAnAdmin.aspx?iID=<%# Eval("iID") %>'>修改</a>
          <a href='DeleteBeiAn.aspx?iID=<%# Eval("iID") %>&amp;iYuming=<%# Server.UrlEncode(Eval("iYuming").ToString()) %>' onclick="return confirm('确定删除此备案信息？')">删除</a>
        </ItemTemplate>
      </asp:TemplateField>
    </Columns>
  </asp:GridView>
</form>
</body>
</html>
